using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Mivorio.Empresarial.Negocios.Empresas.AdequacaoRamoAtividade.OrgaoPublico
{
    /// <summary>
    /// Adapts forms, messages and report names to public-body terms, for example purchase orders to
    /// commitment notes and entries to settlement notes. The base class receives a pattern-to-label
    /// list and an exception list through the overridden properties. The two static helpers each
    /// apply the first matching pattern from their own table, trying the longest pattern first.
    /// </summary>
    internal sealed class AdequacaoRamoAtividadeOrgaoPublicoServico : AdequacaoRamoAtividadeServicoBase
    {
        private readonly List<Tuple<string, string>> _listaAdequacao = new List<Tuple<string, string>>();
        protected override List<Tuple<string, string>> ListaAdequacao { get { return this._listaAdequacao; } }

        private readonly List<string> _listaExcessoes = new List<string>();
        protected override List<string> ListaExcessoes { get { return this._listaExcessoes; } }

        public AdequacaoRamoAtividadeOrgaoPublicoServico(Boolean isFormPrincipalOuRelatorio) : base(isFormPrincipalOuRelatorio)
        {
            // Each pair is a pattern and the label that replaces it.
            _listaAdequacao.Add(new Tuple<string, string>("Ordem*.*Compras*", "Nota de Empenho"));
            _listaAdequacao.Add(new Tuple<string, string>("Notas*.*Entradas*", "Nota de Liquidação"));
            // Sorting by pattern length puts the longer pattern first. The reassignment is allowed
            // because it happens inside the constructor, and the property returns the sorted list.
            _listaAdequacao = _listaAdequacao.OrderByDescending(x => x.Item1.Length).ToList();

            _listaExcessoes.Add("Data de Entrada");
            _listaExcessoes.Add("Comprador");
            _listaExcessoes.Add("Data Entrada/Produto");
            _listaExcessoes.Add("Clientes - Periodicidade de Compra");

            //Exceções caso seja editada a Linq p/ caso não seja usado o nivel de filho, remover aqui:
            _listaExcessoes.Add("mnu_Compras");
            _listaExcessoes.Add("mnu_Compras_Relatorios_Compras");
        }

        internal void Adequar(Form form)
        {
            base.Adequar(form);
        }

        /// <summary>
        /// Patterns are tried from longest to shortest. Equal lengths keep insertion order. Only
        /// the first match is applied, replacing all of its occurrences regardless of case. For
        /// example, "Ordens de Compras" matches "Ordens.*Compras*" and becomes "Notas de Empenho".
        /// "Total de Compras" matches only "Compras" and becomes "Total de Empenhos". The .* is
        /// greedy, so it spans from the first keyword to the last one.
        /// </summary>
        internal static string FormatarTextoRamoAtividade(string mensagem)
        {
            List<Tuple<string, string>> listaMensagens = new List<Tuple<string, string>>();
            listaMensagens.Add(new Tuple<string, string>("Ordem.*Compra", "Nota de Empenho"));
            listaMensagens.Add(new Tuple<string, string>("Ordens.*Compras*", "Notas de Empenho"));
            listaMensagens.Add(new Tuple<string, string>("Nota.*Entradas*", "Nota de Liquidação"));
            listaMensagens.Add(new Tuple<string, string>("Notas.*Entradas*", "Notas de Liquidação"));
            listaMensagens.Add(new Tuple<string, string>("Compras", "Empenhos"));
            listaMensagens.Add(new Tuple<string, string>("Entradas", "Liquidações"));
            listaMensagens.Add(new Tuple<string, string>("Recibo", "Ordem de Pagamento"));
            listaMensagens = listaMensagens.OrderByDescending(x => x.Item1.Length).ToList();

            foreach (Tuple<string, string> item in listaMensagens)
                if (Regex.IsMatch(mensagem, item.Item1, RegexOptions.IgnoreCase))
                    return Regex.Replace(mensagem, item.Item1, item.Item2, RegexOptions.IgnoreCase);

            return mensagem;
        }

        /// <summary>
        /// Underscores are literal in these patterns. "_Ordem_Compra_" is tried before "_Compras_"
        /// and "_Recibo", so "rpt_Ordem_Compra_Lista" becomes "rpt_NotaEmpenho_Lista". A null name
        /// throws in Regex.IsMatch.
        /// </summary>
        internal static string FormatarNomeRelatorio(string mensagem)
        {
            List<Tuple<string, string>> listaMensagens = new List<Tuple<string, string>>();
            listaMensagens.Add(new Tuple<string, string>("_Compras_", "_NotaLiquidacao_"));
            listaMensagens.Add(new Tuple<string, string>("_Ordem_Compra_", "_NotaEmpenho_"));
            listaMensagens.Add(new Tuple<string, string>("_Recibo", "_OrdemPagamento"));
            listaMensagens = listaMensagens.OrderByDescending(x => x.Item1.Length).ToList();

            foreach (Tuple<string, string> item in listaMensagens)
                if (Regex.IsMatch(mensagem, item.Item1, RegexOptions.IgnoreCase))
                    return Regex.Replace(mensagem, item.Item1, item.Item2, RegexOptions.IgnoreCase);

            return mensagem;
        }
    }
}
