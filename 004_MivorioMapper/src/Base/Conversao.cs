/*
 * An attribute for properties or fields that holds one conversion rule and applies it to a value
 * through Executar. The constructor used decides the rule. The one-argument form stores a
 * TipoConversao, which ConverterDadosSemRestricao handles. The three-argument form stores a
 * TipoConversaoRestricao, a restriction string and a Regex built from it, which
 * ConverterDadoRestricao handles. On the way in, restriction helpers strip the restriction text or
 * keep the first regex capture group; on the way out they put the text back as a prefix. Enum
 * values with no case give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Mapper.Base
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class Conversao : Attribute
    {
        /// <summary>
        /// Has two roles: the literal text removed when the restriction type is Normal, and the
        /// regex pattern otherwise. The int, long and list-to-string helpers also prepend it as a
        /// prefix, whatever the restriction type.
        /// </summary>
        private readonly string _restricao;
        private TipoRestricao? _tipoRestricao;
        private readonly Regex _restricaoFuncional;
        private TipoConversaoRestricao? _tipoConversaoRestricao;
        private TipoConversao? _tipoConversao;
        public Conversao(TipoConversao tipoConversao)
        {
            _restricao = null;
            _tipoRestricao = null;
            _restricaoFuncional = null;
            _tipoConversaoRestricao = null;
            _tipoConversao = tipoConversao;
        }
        public Conversao(TipoConversaoRestricao tipoConversao, TipoRestricao tipoRestricao, string restricao)
        {
            _restricao = restricao;
            _tipoRestricao = tipoRestricao;
            // The Regex is built even for a Normal restriction, so the string must always be a
            // valid pattern. Otherwise the constructor throws ArgumentException, or
            // ArgumentNullException for null.
            _restricaoFuncional = new Regex(restricao);
            _tipoConversaoRestricao = tipoConversao;
            _tipoConversao = null;
        }

        #region Metodos Privados
        private dynamic ExtrarValorComRestricao(string dado)
        {
            // With a regex restriction, only capture group 1 of the first match is kept, and no
            // match gives an empty value. With Normal, every occurrence is removed, not just a
            // prefix: restriction "ID-" turns "ID-42" into "42".
            if (_tipoRestricao != TipoRestricao.Normal)
            {
                var correspondencia = _restricaoFuncional.Match(dado);
                return correspondencia.Groups[1].Value;
            }
            return dado.Replace(_restricao, "");
        }
        #endregion


        #region MetodoPrivateStrict
        /// <summary>
        /// Every failure, including null input or an unmatched pattern, is swallowed and returns 0.
        /// Callers cannot tell it apart from a real zero.
        /// </summary>
        protected int CoverterStringParaInt(string dadoAtual)
        {
            try
            {
                return Convert.ToInt32(ExtrarValorComRestricao(dadoAtual));
            }
            catch
            {
                return 0;
            }
        }

        protected long CoverterStringParaLong(string dadoAtual)
        {
            try
            {
                return Convert.ToInt64(ExtrarValorComRestricao(dadoAtual));
            }
            catch
            {
                return 0L;
            }
            
        }

        protected List<int> ConverterListaStringParaListaInt(List<string> dadoAtual)
        {
            // Unlike the scalar version there is no try/catch, so one bad element throws
            // FormatException for the whole list. A null list gives an empty list rather than
            // null.
            return dadoAtual == null ? new List<int>() : 
                dadoAtual.Select(x => Convert.ToInt32(_tipoRestricao == TipoRestricao.Normal ? 
                x.Replace(_restricao, "") : _restricaoFuncional.Match(x).Groups[1].Value))
                .ToList();
        }

        protected string ConverterStringParaString(string dadoAtual)
        {
            // With a Normal restriction the text is returned untouched; nothing is stripped,
            // unlike the numeric paths.
            if (_tipoRestricao != TipoRestricao.Normal)
                return dadoAtual == null ? null : _restricaoFuncional.Match(dadoAtual).Groups[1].Value;
            return dadoAtual;
        }

        protected string ConverterIntParaString(int? dadoAtual)
        {
            // Reverses the Normal strip: prefix "ID-" and 42 give "ID-42". With a regex
            // restriction the pattern text itself becomes the prefix.
            return dadoAtual == null ? null : $"{_restricao}{dadoAtual.Value}";
        }

        protected string ConverterLongParaString(long? dadoAtual)
        {
            return dadoAtual == null ? null : $"{_restricao}{dadoAtual.Value}";
        }

        protected int ConverterStringParaInt(string dadoAtual)
        {
            // Throws NullReferenceException on null and FormatException on non-numeric text. Only
            // blank or whitespace-only text maps to 0.
            if (dadoAtual.Trim() != "")
                return Convert.ToInt32(dadoAtual);
            else
                return 0;
        }

        protected List<string> ConverterListaIntParaListaString(List<int> dadoAtual)
        {
            return dadoAtual?.Select(x => $"{_restricao}{x}").ToList();
        }

        protected string ConverterListaStringParaStringSemRestricao(List<string> dadoAtual)
        {
            return dadoAtual == null ? null : string.Join(",", dadoAtual);
        }

        protected List<int> ConverterDadoStringParaListaIntSemRestricao(string dadoAtual)
        {
            // There is no null guard. Elements are trimmed, so "1, 2,3" gives [1,2,3], but an
            // empty element, such as one left by a trailing comma, throws FormatException.
            return dadoAtual.Split(',').AsEnumerable().Select(x => Convert.ToInt32(x.Trim())).ToList();
        }

        protected List<string> ConverterDadoStringParaListaStringSemRestricao(string dadoAtual)
        {
            // Null-safe. Empty elements are kept as empty strings rather than dropped.
            return dadoAtual == null ? null : dadoAtual.Split(',').AsEnumerable().Select(x => x.Trim()).ToList();
        }

        protected dynamic ConverterDadoRestricao(dynamic dadoAtual)
        {
            if (_tipoConversaoRestricao != null)
                switch (_tipoConversaoRestricao)
                {
                    case TipoConversaoRestricao.StringParaInt:
                        // Only this case turns the value into a string first. The other cases bind
                        // the dynamic value at runtime and throw RuntimeBinderException when its
                        // type does not fit the helper's parameter.
                        return this.CoverterStringParaInt(dadoAtual?.ToString());
                    case TipoConversaoRestricao.ListaStringParaListaInt:
                        return this.ConverterListaStringParaListaInt(dadoAtual);
                    case TipoConversaoRestricao.StringParaString:
                        return this.ConverterStringParaString(dadoAtual);
                    case TipoConversaoRestricao.IntParaString:
                        return this.ConverterIntParaString(dadoAtual);
                    case TipoConversaoRestricao.ListaIntParaListaString:
                        return this.ConverterListaIntParaListaString(dadoAtual);
                    case TipoConversaoRestricao.StringParaLong:
                        return this.CoverterStringParaLong(dadoAtual);
                    case TipoConversaoRestricao.LongParaString:
                        return this.ConverterLongParaString(dadoAtual);
                    default:
                        return null;
                }
            return null;
        }

        /// <summary>
        /// The resource of the url is the entity's Origem (Categoria, Produto, Marca) in lower
        /// case, so Produto and 12 give "/api/v1/produto/12", which the get conversion reads back.
        /// </summary>
        protected string GerarUrlPeloCodigo(dynamic codigo, dynamic entidade)
        {
            return $"/api/v1/{entidade.Origem.ToString().ToLower()}/{codigo}";
        }

        protected dynamic ConverterDadosSemRestricao(dynamic dadoAtual, dynamic entidade)
        {
            if (_tipoConversao != null)
                switch (_tipoConversao)
                {
                    case TipoConversao.StringParaListaInt:
                        return this.ConverterDadoStringParaListaIntSemRestricao(dadoAtual);
                    case TipoConversao.StringParaListaString:
                        return this.ConverterDadoStringParaListaStringSemRestricao(dadoAtual);
                    case TipoConversao.IntParaString:
                        // A null value throws RuntimeBinderException here, because ToString is
                        // bound at runtime on a null reference.
                        return dadoAtual.ToString();
                    case TipoConversao.ListaStringParaString:
                        return this.ConverterListaStringParaStringSemRestricao(dadoAtual);
                    case TipoConversao.StringParaInt:
                        return this.ConverterStringParaInt(dadoAtual);
                    case TipoConversao.GerarUrlPeloCodigo:
                        // The entity passed to Executar must expose Origem, or runtime binding
                        // fails inside GerarUrlPeloCodigo.
                        return this.GerarUrlPeloCodigo(dadoAtual, entidade);
                    default:
                        return null;
                }
            return null;
        }

        #endregion
        /// <summary>
        /// The dispatch hinges on _tipoRestricao, which only the constructor taking a restriction
        /// sets, so each instance follows exactly one of the two conversion paths. The entity is the
        /// object the value comes from.
        /// </summary>
        public dynamic Executar(dynamic dadoAtual, object entidade = null)
        {
            if(this._tipoRestricao == null)
                return this.ConverterDadosSemRestricao(dadoAtual, entidade);
            return this.ConverterDadoRestricao(dadoAtual);
        }
    }
}
