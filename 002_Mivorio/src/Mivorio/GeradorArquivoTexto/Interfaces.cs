/*
 * Builds delimited text by reflection: a ConteudoLinha subclass marks members with Valor
 * attributes, and each attribute turns one member's value into text. ConteudoLinha.Gerar sorts the
 * marked members by Indice, formats each one and joins them with the separator it is given.
 * GeradorArquivo reads its own subclass's properties and appends each line, or list of lines, in
 * turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Mivorio.GeradorArquivoTexto
{
    /// <summary>
    /// The Separador given to the constructor is put in front of every value. The separator used to
    /// join the values is the one passed to Gerar.
    /// </summary>
    public class ConteudoLinha : IConteudo
    {
        public readonly string Separador;
        public readonly bool UsarSeparadorInicio;
        public readonly bool UsarSeparadorFim;
        public ConteudoLinha(string separador = "", bool usarSeparadorInicio = false, bool usarSeparadorFim = false)
        {
            Separador = separador;
            UsarSeparadorInicio = usarSeparadorInicio;
            UsarSeparadorFim = usarSeparadorFim;
        }
        private IEnumerable<FieldInfo> ObterCampos()
        {
            return GetType().GetFields().Where(x => x.GetCustomAttributes(typeof(Valor), true).Any());
        }
        private IEnumerable<PropertyInfo> ObterPropriedades()
        {
            return GetType().GetProperties().Where(x => x.GetCustomAttributes(typeof(Valor), true).Any());
        }

        private IEnumerable<MemberInfo> ObterAtributos()
        {
            var retorno = new List<MemberInfo>();
            retorno.AddRange(ObterCampos().Select(x => (MemberInfo)x));
            retorno.AddRange(ObterPropriedades().Select(x => (MemberInfo)x));
            return retorno;

        }


        public virtual string Gerar(string marcador = "", string separador = null, bool? usarSeparadorInicio = null, bool? usarSeparadorFim = null, bool gerarAspas = false)
        {
            var parametros = new List<string>();
            separador = separador ?? string.Empty;

            // Sorting by Indice makes declaration order irrelevant, and OrderBy keeps ties in
            // fields-then-properties order. OfType then keeps only properties, so marked fields
            // produce no output.
            var atributos = ObterAtributos()?.OrderBy(x => ((Valor)x.GetCustomAttributes(typeof(Valor), true).First()).Indice)?.OfType<PropertyInfo>();
            foreach (var x in atributos)
            {
                var parametroValor = Separador + ((Valor)x.GetCustomAttributes(typeof(Valor), true).First()).Gerar(x.GetValue(this));
                // Quoting needs gerarAspas, a string property with a setter, non-empty text and no
                // IgnorarFormatoString. Semicolons and double quotes are removed and CRLF becomes
                // a space, so the quoted value carries no delimiter-like characters or line
                // breaks.
                if (x.PropertyType.Name == "String" && gerarAspas && parametroValor != "" && x.SetMethod != null && !((Valor)x.GetCustomAttributes(typeof(Valor), true).First()).IgnorarFormatoString)
                    parametroValor = "\"" + parametroValor.Replace(";", "").Replace("\"", "").Replace("\r\n", " ").Trim() + "\"";
                parametros.Add(parametroValor);
            }

            // Example: with separador ";", values "A" and "B", a true start flag and a null end
            // flag, the result is ";A;B". A null flag counts as false.
            return (usarSeparadorInicio.GetValueOrDefault() ? separador : "") + string.Join(separador, parametros) +
                (usarSeparadorFim.GetValueOrDefault() ? separador : "");

        }

        /// <summary>
        /// The name the layouts' callers use for Gerar.
        /// </summary>
        public string Generate(string marcador = "", string separador = null, bool? usarSeparadorInicio = null, bool? usarSeparadorFim = null, bool gerarAspas = false)
        {
            return Gerar(marcador, separador, usarSeparadorInicio, usarSeparadorFim, gerarAspas);
        }
    }


    
    
    public class GeradorArquivo : IGerador
    {


        protected string _separador;
        protected bool _quebrarLinha;
        protected bool _usarSeparadorNoInicio;
        protected bool _usarSeparadorNoFim;
        public GeradorArquivo(string separador = null, bool? quebrarLinha = null, bool? usarSeparadorInicio = null, bool? usarSeparadorFim = null)
        {

            _separador = separador;
            _quebrarLinha = quebrarLinha.GetValueOrDefault();
            _usarSeparadorNoInicio = usarSeparadorInicio.GetValueOrDefault();
            _usarSeparadorNoFim = usarSeparadorFim.GetValueOrDefault();
        }


        /// <summary>
        /// Values are called through dynamic, so each runtime type's Gerar overload is bound. Null
        /// property values fail both type tests and are skipped.
        /// </summary>
        public string Gerar()
        {
            var arquivo = new StringBuilder();

            // The values of the properties, in their order: single lines and lists of lines.
            var obj = new List<dynamic>();
            obj.AddRange(GetType().GetProperties().Select(x => x.GetValue(this)).Where(x => x is IConteudo || x is IEnumerable<IConteudo>));

            foreach (dynamic x in obj)
            {
                if (x is IConteudo)
                {
                    // Only four arguments are passed, so for a ConteudoLinha gerarAspas stays
                    // false and nothing is quoted. A null _separador becomes empty inside that
                    // Gerar.
                    arquivo.Append(x.Gerar("", _separador, _usarSeparadorNoInicio, _usarSeparadorNoFim) + (_quebrarLinha ? "\n" : ""));
                }
                else
                {
                    // Lists of lines receive the line-break flag and handle breaks themselves.
                    arquivo.Append(x.Gerar("", _separador, _quebrarLinha, _usarSeparadorNoInicio, _usarSeparadorNoFim));
                }
                
            }
            
            return arquivo.ToString();

        }
    }
}
