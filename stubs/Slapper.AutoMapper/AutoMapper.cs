// Stands in for Slapper.AutoMapper (not served): maps flat rows (column name -> value, as Dapper's
// dynamic rows are) onto objects. A column "Itens_Codigo" fills property Codigo of the object (or of
// each element of the list) in property Itens; rows that carry the same identifier values are merged
// into one instance, so a parent-child join comes back as parents holding their children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Slapper
{
    public static class AutoMapper
    {
        public static class Configuration
        {
            internal static readonly Dictionary<Type, HashSet<string>> Identificadores = new Dictionary<Type, HashSet<string>>();

            /// <summary>Names the property whose value tells instances of the type apart.</summary>
            public static void AddIdentifier(Type type, string identifier)
            {
                if (!Identificadores.TryGetValue(type, out var nomes))
                    Identificadores[type] = nomes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                nomes.Add(identifier);
            }

            /// <summary>The configured identifiers, else the conventions "Id" and type name + "Id".</summary>
            internal static IEnumerable<string> ObterIdentificadores(Type type)
            {
                // Only "Id" and type name + "Id" are the defaults here; Slapper also takes type
                // name + "Nbr" as an identifier by convention.
                return Identificadores.TryGetValue(type, out var nomes) ? nomes : new HashSet<string> { "Id", type.Name + "Id" };
            }
        }

        public static class Cache
        {
            internal static readonly Dictionary<string, object> Instancias = new Dictionary<string, object>();

            public static void ClearAllCaches()
            {
                Instancias.Clear();
                Configuration.Identificadores.Clear();
            }
        }

        public static IEnumerable<T> MapDynamic<T>(IEnumerable<object> dynamicListOfProperties, bool keepCache = true)
        {
            var resultado = new List<T>();

            foreach (IDictionary<string, object> linha in dynamicListOfProperties)
            {
                var instancia = Mapear(typeof(T), new Dictionary<string, object>(linha, StringComparer.OrdinalIgnoreCase), null);

                if (instancia != null && !resultado.Contains((T)instancia))
                    resultado.Add((T)instancia);
            }

            if (!keepCache)
                Cache.Instancias.Clear();

            return resultado;
        }

        private static object Mapear(Type tipo, IDictionary<string, object> linha, object pai)
        {
            var identificadores = Configuration.ObterIdentificadores(tipo).Where(linha.ContainsKey).ToList();

            // A row whose identifiers are all null (an outer join with no child) makes no instance.
            if (identificadores.Count > 0 && identificadores.All(n => linha[n] == null))
                return null;

            string chave = identificadores.Count == 0 ? null
                : tipo.FullName + "|" + (pai == null ? 0 : pai.GetHashCode()) + "|" + string.Join("|", identificadores.Select(n => linha[n]));

            if (chave == null || !Cache.Instancias.TryGetValue(chave, out object instancia))
            {
                instancia = Activator.CreateInstance(tipo);
                if (chave != null) Cache.Instancias[chave] = instancia;
            }

            foreach (PropertyInfo propriedade in tipo.GetProperties().Where(p => p.CanWrite))
            {
                if (linha.TryGetValue(propriedade.Name, out object valor))
                {
                    if (valor != null) propriedade.SetValue(instancia, Converter(valor, propriedade.PropertyType));
                    continue;
                }

                string prefixo = propriedade.Name + "_";
                var filhos = linha.Where(c => c.Key.StartsWith(prefixo, StringComparison.OrdinalIgnoreCase))
                    .ToDictionary(c => c.Key.Substring(prefixo.Length), c => c.Value, StringComparer.OrdinalIgnoreCase);

                if (filhos.Count > 0)
                    MapearFilho(instancia, propriedade, filhos);
            }

            return instancia;
        }

        private static void MapearFilho(object instancia, PropertyInfo propriedade, IDictionary<string, object> filhos)
        {
            Type tipo = propriedade.PropertyType;
            Type tipoElemento = tipo.IsGenericType ? tipo.GetGenericArguments()[0] : tipo.GetElementType();

            if (tipo == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(tipo) || tipoElemento == null || tipo.IsArray)
            {
                object filho = Mapear(tipo, filhos, instancia);
                if (filho != null) propriedade.SetValue(instancia, filho);
                return;
            }

            var lista = (IList)propriedade.GetValue(instancia);
            if (lista == null)
            {
                lista = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(tipoElemento));
                propriedade.SetValue(instancia, lista);
            }

            object elemento = Mapear(tipoElemento, filhos, instancia);
            if (elemento != null && !lista.Contains(elemento))
                lista.Add(elemento);
        }

        private static object Converter(object valor, Type tipo)
        {
            Type destino = Nullable.GetUnderlyingType(tipo) ?? tipo;

            if (destino.IsInstanceOfType(valor)) return valor;
            if (destino.IsEnum) return Enum.ToObject(destino, valor);
            if (destino == typeof(Guid)) return new Guid(valor.ToString());

            return Convert.ChangeType(valor, destino, CultureInfo.InvariantCulture);
        }
    }
}
