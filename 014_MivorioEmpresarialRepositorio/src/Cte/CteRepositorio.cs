/*
 * Reads and updates CT-e data: disagreement events, freight-note records and observations, layout
 * versions, web service URLs, transmission environment and freight installments. Each method
 * builds one SQL statement or filter string and hands it to the inherited bcd helper, so no state
 * is kept between calls. Text inputs pass through EscaparTexto before going inside quoted
 * literals, while integer parameters are formatted straight into the statement.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Cte;
using Mivorio.Empresarial.Entities.Cte.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Cte
{
    public class CteRepositorio : RepositorioBasico
    {
        public CteRepositorio(IRepositorioBase repositorioBase)
            : base(repositorioBase)
        {
        }

        public EventoDesacordoCte ObterEventoDesacordoCte(int codigoEvento)
        {
            return base.ObterEntidade<EventoDesacordoCte>(codigoEvento);
        }

        public TransporteConhecimentoFreteNotasFiscais ObterNotaFiscalCte(int codigoCte)
        {
            // Passes a filter condition on CD_CONHECIMENTO rather than a key, unlike
            // ObterEventoDesacordoCte.
            return base.ObterEntidade<TransporteConhecimentoFreteNotasFiscais>(string.Format("CD_CONHECIMENTO = {0}", codigoCte));
        }

        public string BuscarVersaoLeyout(string descricaoLayout)
        {
            StringBuilder builder = new StringBuilder();
            // MAX over the text column DS_VERSAO compares by characters, so among the versions
            // linked to the layout '3.00' ranks above '10.00'.
            builder.AppendLine("SELECT MAX(TBL_CTE_VERSAO.DS_VERSAO)");
            builder.AppendLine("FROM dbo.TBL_CTE_LAYOUT");
            builder.AppendLine("INNER JOIN dbo.TBL_CTE_VERSAO ON dbo.TBL_CTE_LAYOUT.CD_LAYOUT = dbo.TBL_CTE_VERSAO.CD_LAYOUT");
            // The layout description goes inside a quoted literal, so its quotes are doubled
            // first.
            builder.AppendLine("WHERE (dbo.TBL_CTE_LAYOUT.DS_LAYOUT = '" + EscaparTexto(descricaoLayout) + "')");

            return bcd.BuscarPorQuery<string>(builder.ToString());
        }

        public string ObterUrl(string uf, string servico, int ambiente)
        {
            var builder = new StringBuilder();

            builder.AppendLine("SELECT DS_URL");
            builder.AppendLine("FROM TBL_CTE_WEBSERVICE");
            // The URL is picked by state, service name and environment number together; all three
            // conditions must match.
            builder.AppendLine("WHERE DS_UF = '" + EscaparTexto(uf) + "'");
            builder.AppendLine("  AND DS_SERVICO = '" + EscaparTexto(servico) + "'");
            builder.AppendLine(string.Format("  AND NR_AMBIENTE = {0}", ambiente));

            return bcd.BuscarPorQuery<string>(builder.ToString());
        }

        public int BuscarQuantidadeEventosChave(string chave)
        {
            var builder = new StringBuilder();

            // Counts every disagreement event row stored for the key, so zero means none has been
            // recorded.
            builder.AppendLine("SELECT COUNT(*)");
            builder.AppendLine("FROM TBL_CTE_EVENTO_DESACORDO");
            builder.AppendLine("WHERE DS_CHAVE_CTE = '" + EscaparTexto(chave) + "'");

            return bcd.BuscarPorQuery<int>(builder.ToString());
        }

        public void AtualizarProtocoloStatus(StatusCte status, string protocolo, int codigoEvento)
        {
            var builder = new StringBuilder();

            builder.AppendLine("UPDATE TBL_CTE_EVENTO_DESACORDO");
            // GetHashCode on an int-backed enum yields its numeric value, which is what CD_STATUS
            // stores. A null protocol becomes an empty string here, because string.Format writes
            // null arguments as empty text.
            builder.AppendLine(string.Format("SET DS_PROTOCOLO_CTE = '{0}', CD_STATUS = {1}", EscaparTexto(protocolo), status.GetHashCode()));
            // Restricts the update to the single event identified by codigoEvento.
            builder.AppendLine(string.Format("WHERE CD_EVENTO = {0}", codigoEvento));

            bcd.ExecutarComando(builder.ToString());
        }

        public int RetornarAmbienteTransmissao(int codigoFilial)
        {
            var builder = new StringBuilder();

            builder.AppendLine("SELECT NR_AMBIENTE");
            // The environment number comes from the branch's NF-e configuration, the same
            // NR_AMBIENTE kind of value ObterUrl filters on.
            builder.AppendLine("FROM DBO.TBL_NFE_CONFIGURACOES");
            builder.AppendLine(string.Format("WHERE CD_FILIAL = {0}", codigoFilial));

            return bcd.BuscarPorQuery<int>(builder.ToString()); ;
        }

        public List<ObservacoesContribuinteCte> RetornarObservacoesCte(int codigoConhecimento)
        {
            var builder = new StringBuilder();

            // Column aliases rename each field to the property names of
            // ObservacoesContribuinteCte.
            builder.AppendLine("SELECT CD_ID as Codigo,");
            builder.AppendLine("       CD_CONHECIMENTO_FRETE_ID AS CodigoConhecimentoFrete,");
            builder.AppendLine("       DS_CAMPO AS DescricaoCampo,");
            builder.AppendLine("       DS_DESCRICAO AS Descricao");
            builder.AppendLine("FROM TBL_TRANSPORTES_CONHECIMENTO_FRETE_OBSERVACOES_CONTRIBUINTE");
            builder.AppendLine(string.Format("WHERE CD_CONHECIMENTO_FRETE_ID = {0}", codigoConhecimento));

            return bcd.BuscarTodosPorQuery<ObservacoesContribuinteCte>(builder.ToString()).ToList();
        }

        public TransporteConhecimentoFrete ObterTransporteConhecimentoFrete(int codigoConhecimento)
        {
            return bcd.BuscarPorQueryGerador<TransporteConhecimentoFrete>(string.Format("CD_CONHECIMENTO = {0}", codigoConhecimento));
        }

        public int NumeroParcelasTransporteConhecimentoFrete(int codigoConhecimento)
        {
            // Loads all installment rows for the note and counts them in memory, so three stored
            // installments give 3.
            return bcd.BuscarTodosPorQueryGerador<TransportesConhecimentoFreteParcelas>(string.Format("CD_CONHECIMENTO = {0}", codigoConhecimento)).Count();
        }

        public void DeletarParcelasTransporteConhecimentoFrete(int codigoConhecimento)
        {
            // Deletes every installment of the note in one statement;
            // NumeroParcelasTransporteConhecimentoFrete returns 0 afterwards.
            bcd.ExecutarComando(string.Format("DELETE FROM dbo.TBL_TRANSPORTES_CONHECIMENTO_FRETE_PARCELAS WHERE CD_CONHECIMENTO = {0}", codigoConhecimento));
        }

        private static string EscaparTexto(string valor)
        {
            // Doubles each single quote, so a'b becomes a''b and stays one literal in the SQL;
            // null is passed through unchanged.
            return valor == null ? null : valor.Replace("'", "''");
        }
    }
}
