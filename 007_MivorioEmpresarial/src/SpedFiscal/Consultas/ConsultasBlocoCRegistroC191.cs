/*
 * Builds and runs SQL that totals FCP amounts for one invoice, choosing the source tables by
 * invoice kind. ConsultarInformacoesFCPRegistroC191 maps the TipoNota value to one of four query
 * builders. It hands the resulting text to the shared RepositorioBaseEmpresarial instance, which
 * maps each result row onto RegistroC191. The sales, entry and other-invoice builders sum item
 * values grouped by tax situation, CFOP and ICMS rate, while the PDV builder returns fixed zeros.
 * Caller-supplied filter text is pasted straight into the WHERE clause, so its shape must match
 * what each builder expects.
 */
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoC;
using Mivorio.Empresarial.DBO;
using System.Collections.Generic;
using System.Text;
using Dapper;
using Mivorio.Empresarial.Enumerador;

namespace Mivorio.Empresarial.SpedFiscal.Consultas
{
    public class ConsultasBlocoCRegistroC191
    {
        public ConsultasBlocoCRegistroC191()
        {

        }

        /// <summary>
        /// Each if is tested in turn and at most one can match. A TipoNota outside the four handled
        /// values leaves the result null rather than empty. filtros is not passed to the PDV query.
        /// </summary>
        public IEnumerable<RegistroC191> ConsultarInformacoesFCPRegistroC191(int codigoLancamento, TipoNota tipoNota, string filtros)
        {
            IEnumerable<RegistroC191> registroC191Empresaial = null;

            if (tipoNota == TipoNota.Faturamento)
            {
                registroC191Empresaial = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroC191>(BuscarInformacoesFCPNotasFaturamentoRegistroC191(codigoLancamento, filtros));
            }
            if (tipoNota == TipoNota.Entrada)
            {
                registroC191Empresaial = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroC191>(BuscarInformacoesFCPNotasEntradaRegistroC191(codigoLancamento, filtros));
            }
            if (tipoNota == TipoNota.OutrasNotas)
            {
                registroC191Empresaial = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroC191>(BuscarInformacoesFCPOutrasNotasRegistroC191(codigoLancamento, filtros));
            }
            if (tipoNota == TipoNota.PDV)
            {
                registroC191Empresaial = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroC191>(BuscarInformacoesFCPPDVRegistroC191(codigoLancamento));
            }

            return registroC191Empresaial;
        }

        /// <summary>
        /// Yields one row per DS_SITTRIBUTARIA, DS_CFOP and Al_ICMS combination among the items of
        /// the sales invoice whose CD_LANCAMENTO equals codigoLancamento. If no items match, there
        /// are no rows.
        /// </summary>
        public string BuscarInformacoesFCPNotasFaturamentoRegistroC191(int codigoLancamento, string filtros)
        {
            var sqlInformacoesFCP = new StringBuilder();
            sqlInformacoesFCP.AppendLine("SELECT  ");
            // ISNULL makes a group whose items all hold NULL sum to 0 instead of NULL.
            sqlInformacoesFCP.AppendLine("	SUM(ISNULL(TBL_NOTAS_FATURAMENTO_ITENS.VL_FCP_ST, 0)) AS VL_FCP_ST, ");
            sqlInformacoesFCP.AppendLine("	SUM(ISNULL(TBL_NOTAS_FATURAMENTO_ITENS.VL_FCP_ICMS, 0)) AS VL_FCP_OP, ");
            // VL_FCP_RET is the literal 0 on every sales row, not a summed column.
            sqlInformacoesFCP.AppendLine("	0 AS VL_FCP_RET ");
            sqlInformacoesFCP.AppendLine("	FROM ");
            sqlInformacoesFCP.AppendLine("	TBL_NOTAS_FATURAMENTO_ITENS INNER JOIN ");
            sqlInformacoesFCP.AppendLine("	TBL_NOTAS_FATURAMENTO ON ");
            sqlInformacoesFCP.AppendLine("TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO ");
            sqlInformacoesFCP.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL ");
            // filtros follows an AND, so it must be a complete SQL condition. An empty string
            // leaves a dangling AND and the query fails.
            sqlInformacoesFCP.AppendLine(string.Format("WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {0} AND {1} ", codigoLancamento, filtros));
            sqlInformacoesFCP.AppendLine("GROUP BY DS_SITTRIBUTARIA,	DS_CFOP, Al_ICMS");

            return sqlInformacoesFCP.ToString();
        }

        /// <summary>
        /// Same shape as the sales query, but over entry-invoice items. codigoLancamento is matched
        /// against CD_ENTRADA, and grouping uses CD_SITTRIBUTARIA.
        /// </summary>
        public string BuscarInformacoesFCPNotasEntradaRegistroC191(int codigoLancamento, string filtros)
        {
            var sqlInformacoesFCP = new StringBuilder();
            sqlInformacoesFCP.AppendLine("SELECT  ");
            sqlInformacoesFCP.AppendLine("	SUM(ISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_FCP_ST, 0)) AS VL_FCP_ST, ");
            sqlInformacoesFCP.AppendLine("	SUM(ISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_FCP_ICMS, 0)) AS VL_FCP_OP, ");
            // Without ISNULL, SUM yields NULL for a group in which every item's VL_FCP_ST_RET is
            // NULL.
            sqlInformacoesFCP.AppendLine("	SUM(TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_FCP_ST_RET) AS VL_FCP_RET ");
            sqlInformacoesFCP.AppendLine("	FROM ");
            sqlInformacoesFCP.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS INNER JOIN ");
            sqlInformacoesFCP.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA ON ");
            sqlInformacoesFCP.AppendLine("TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA ");
            sqlInformacoesFCP.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL ");
            // Nothing joins the code test to filtros, so filtros must be empty or begin with its
            // own AND.
            sqlInformacoesFCP.AppendLine(string.Format("WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = {0} {1} ", codigoLancamento, filtros));
            sqlInformacoesFCP.AppendLine("GROUP BY CD_SITTRIBUTARIA,	DS_CFOP, Al_ICMS");

            return sqlInformacoesFCP.ToString();
        }

        /// <summary>
        /// Same totals over other issued invoices, with codigoLancamento matched against CD_NOTA.
        /// filtros is again appended directly, so it must be empty or begin with AND.
        /// </summary>
        public string BuscarInformacoesFCPOutrasNotasRegistroC191(int codigoLancamento, string filtros)
        {
            var sqlInformacoesFCP = new StringBuilder();
            sqlInformacoesFCP.AppendLine("SELECT  ");
            sqlInformacoesFCP.AppendLine("	SUM(ISNULL(TBL_NOTAS_EMITIDAS_ITENS.VL_FCP_ST, 0)) AS VL_FCP_ST, ");
            sqlInformacoesFCP.AppendLine("	SUM(ISNULL(TBL_NOTAS_EMITIDAS_ITENS.VL_FCP_ICMS, 0)) AS VL_FCP_OP, ");
            sqlInformacoesFCP.AppendLine("	SUM(TBL_NOTAS_EMITIDAS_ITENS.VL_FCP_ST_RET) AS VL_FCP_RET ");
            sqlInformacoesFCP.AppendLine("	FROM ");
            sqlInformacoesFCP.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS INNER JOIN ");
            sqlInformacoesFCP.AppendLine("	TBL_NOTAS_EMITIDAS ON ");
            sqlInformacoesFCP.AppendLine("TBL_NOTAS_EMITIDAS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA ");
            sqlInformacoesFCP.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL ");
            sqlInformacoesFCP.AppendLine(string.Format("WHERE TBL_NOTAS_EMITIDAS.CD_NOTA = {0} {1}", codigoLancamento, filtros));
            sqlInformacoesFCP.AppendLine("GROUP BY DS_SITTRIBUTARIA,	DS_CFOP, Al_ICMS");

            return sqlInformacoesFCP.ToString();
        }

        /// <summary>
        /// With no SUM or GROUP BY, the query returns one all-zero row for each item of the PDV
        /// sale whose CD_PDV equals codigoLancamento. A sale with no items gives no rows.
        /// </summary>
        private string BuscarInformacoesFCPPDVRegistroC191(int codigoLancamento)
        {
            var sqlInformacoesFCP = new StringBuilder();
            sqlInformacoesFCP.AppendLine("SELECT  ");
            sqlInformacoesFCP.AppendLine("	0 AS VL_FCP_ST, ");
            sqlInformacoesFCP.AppendLine("	0 AS VL_FCP_OP, ");
            sqlInformacoesFCP.AppendLine("	0 AS VL_FCP_RET ");
            sqlInformacoesFCP.AppendLine("	FROM ");
            sqlInformacoesFCP.AppendLine("	TBL_PDV_ITENS INNER JOIN ");
            sqlInformacoesFCP.AppendLine("	TBL_PDV ON ");
            sqlInformacoesFCP.AppendLine("TBL_PDV.CD_PDV = TBL_PDV_ITENS.CD_PDV ");
            sqlInformacoesFCP.AppendLine(string.Format("WHERE TBL_PDV.CD_PDV = {0} ", codigoLancamento));

            return sqlInformacoesFCP.ToString();
        }

    }
}
