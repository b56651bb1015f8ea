using Mivorio.Empresarial.Utilitarios.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Mivorio.Empresarial.Utilitarios
{
    public static class UtilitarioEnumerador
    {
        /// <summary>
        /// Metodo que busca a "Description" de um enumerador.
        /// </summary>
        /// <typeparam name="FiltroData"></typeparam>
        /// <param name="enumerador"></param>
        /// <returns></returns>
        public static string BuscarDescricaoEnumerador<FiltroData>(FiltroData enumerador)
        {
            // Unknown or combined flag values have no matching field, so GetField returns null and
            // the name is returned instead.
            var attributes =
                (DescriptionAttribute[])
                    enumerador.GetType().GetField(enumerador.ToString())?.GetCustomAttributes(
                        typeof(DescriptionAttribute), false);

            // If there is no Description, the member name is returned instead.
            return (attributes != null && attributes.Length > 0) ? attributes[0].Description : enumerador.ToString();
        }

        public static int ObterInteiro<T>(T enumerador)
            where T : Enum
        {
            return Convert.ToInt32(enumerador);
        }

        /// <summary>
        /// A member that has a Description is matched only by that text, never by its name. Throws
        /// when nothing matches, so it never returns a default.
        /// </summary>
        public static T BuscarValorEnumDescricao<T>(string descricao) where T : Enum
        {
            foreach (var field in typeof(T).GetFields())
            {
                if (Attribute.GetCustomAttribute(field,
                typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == descricao)
                        return (T)field.GetValue(null);
                }
                else
                {
                    // Members without a Description match by exact, case-sensitive name.
                    if (field.Name == descricao)
                        return (T)field.GetValue(null);
                }
            }

            throw new ArgumentException("Não encontrado.", nameof(descricao));
        }

        /// <summary>
        /// A ValorEnumerado match returns its Description. Otherwise the code falls back to
        /// comparing the enum's own numeric value with the name, which only works for int-backed
        /// enums.
        /// </summary>
        public static string ObterDescricaoDeValorEnum<T>(int valor) where T : Enum
        {
            foreach (var field in typeof(T).GetFields())
            {
                // value__ is the compiler's backing field of every enum, not a member, so it is
                // skipped.
                if (field.Name == "value__")
                    continue;

                var valorAttribute = field.GetCustomAttribute<ValorEnumeradoAttribute>();

                if (valorAttribute != null && valorAttribute.Valor == valor)
                {
                    // Se possuir [Description], retorna ela
                    var descricaoAttribute = field.GetCustomAttribute<DescriptionAttribute>();
                    if (descricaoAttribute != null)
                        return descricaoAttribute.Description;
                    return field.Name;
                }

                // Caso não tenha [Description], tenta converter o valor para o nome do enum
                if ((int)Enum.Parse(typeof(T), field.Name) == valor)
                    return field.Name; // Se o valor for igual a algum nome do enum, retorna o nome do enum
            }

            // Null, not an exception, when neither the attribute value nor the numeric value
            // matches.
            return null; // Se não encontrar nada, retorna null
        }

        public static bool ExisteNoEnum<T>(int valor) where T : Enum
        {
            return Enum.IsDefined(typeof(T), valor);
        }

        /// <summary>
        /// The code is the enum's numeric value, not its ValorEnumerado, so it can differ from what
        /// PopularComboBoxComEnum puts in Valor.
        /// </summary>
        public static List<CodigoDescricaoGenerico> ObterTodos<TEnum>() where TEnum : struct, Enum
        {
            return Enum
                .GetValues(typeof(TEnum))
                .Cast<TEnum>()
                .ToList()
                .ConvertAll(x => ConverterEnum(x));
        }

        public static CodigoDescricaoGenerico ConverterEnum<TEnum>(TEnum x) where TEnum : struct, Enum
        {
            return new CodigoDescricaoGenerico(ObterInteiro(x), BuscarDescricaoEnumerador(x));
        }

        public static TEnum? ToEnum<TEnum>(int valorEntrada, TEnum? valorPadrao = null) where TEnum : struct
        {
            return valorEntrada.ToEnumNew(valorPadrao);
        }
    }
}
