/*
 * Reads reduction Z data for a tax export. It returns ICMS rate rows and raw item rows by launch
 * code, item and CFOP aggregates filtered by reduction, status and ICMS rate, and ICMS value and
 * base sums over items. Each public method builds SQL text and hands it to the inherited bcd query
 * helpers, then turns the result into a list or single value. That text is either a bare condition
 * for the generator-style lookup or a full query from a private builder. The class keeps no state
 * of its own. The rate arrives as a string and goes into the SQL either as an escaped quoted
 * literal or, in the export queries, as an invariant-culture number when it parses.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Tributario;
using Mivorio.Empresarial.Entities.PDV;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Tributario
{
    /// <summary>
    /// Adds only query builders; all data access goes through the bcd member, which is not declared
    /// here and so comes from RepositorioBasico.
    /// </summary>
    public class TributarioRepositorio : RepositorioBasico
    {
        public TributarioRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {

        }

        #region PdvReducaoZ
        /// <summary>
        /// Passes only a filter condition, not a full query, so the helper supplies the source and
        /// columns for ReducaoZAliquotasIcms; the reduction code is matched against CD_LANCAMENTO.
        /// </summary>
        public List<ReducaoZAliquotasIcms> ObterAliquotasReducaoZ(int codigoReducao)
        {
            return bcd.BuscarTodosPorQueryGerador<ReducaoZAliquotasIcms>($"CD_LANCAMENTO = {codigoReducao}").ToList();
        }

        /// <summary>
        /// Returns one row per distinct combination of the grouped descriptive columns, with money
        /// and quantity columns summed and rows ordered by material; see
        /// ObterConsultaExportarSaidaPdvItens.
        /// </summary>
        public List<ExportarSaidasPdvItens> ObterExportacoesSaidaPdvItensRegra(int codigoReducao, int status, string aliquota)
        {
            return bcd.BuscarTodosPorQuery<ExportarSaidasPdvItens>(ObterConsultaExportarSaidaPdvItens(codigoReducao, status, aliquota)).ToList();
        }

        /// <summary>
        /// Uses the same reduction, status and rate filter as the item export but groups by
        /// CFOP-level columns only, so rows are coarser and come back in no order fixed by the
        /// query.
        /// </summary>
        public List<ExportarSaidasPdvCfop> ObterExportacoesSaidaPdvCfop(int codigoReducao, int status, string aliquota)
        {
            return bcd.BuscarTodosPorQuery<ExportarSaidasPdvCfop>(ObterConsultaExportarSaidaPdvCfop(codigoReducao, status, aliquota)).ToList();
        }

        /// <summary>
        /// Unlike the Regra variant, applies no status or rate filter and no grouping: every row
        /// whose CD_LANCAMENTO equals the reduction code comes back as stored.
        /// </summary>
        public List<ExportarSaidasPdvItens> ObterExportacoesSaidaPdvItens(int codigoReducao)
        {
            return bcd.BuscarTodosPorQueryGerador<ExportarSaidasPdvItens>($"CD_LANCAMENTO = {codigoReducao}").ToList();
        }

        /// <summary>
        /// The return type is nullable because SQL SUM yields NULL when no non-cancelled item
        /// matches the reduction, status and rate.
        /// </summary>
        public decimal? ObterSomaIcmsPdvItens(int codigoReducao, int status, string aliquota)
        {
            return bcd.BuscarPorQuery<decimal?>(ObterConsultaIcmsPdvItens(codigoReducao, status, aliquota));
        }

        /// <summary>
        /// Same filter as ObterSomaIcmsPdvItens, summing VL_BASE_ICMS instead of VL_ICMS; the two
        /// builders' WHERE clauses must stay alike for value and base to describe the same items.
        /// </summary>
        public decimal? ObterSomaBaseIcmsPdvItens(int codigoReducao, int status, string aliquota)
        {
            return bcd.BuscarPorQuery<decimal?>(ObterConsultaBaseIcmsPdvItens(codigoReducao, status, aliquota));
        }

        /// <summary>
        /// Doubles each apostrophe so the value stays inside a single-quoted SQL literal, e.g. 12'5
        /// becomes 12''5; null passes through as null.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            return valor?.Replace("'", "''");
        }

        /// <summary>
        /// Turns the rate into SQL text for comparison with AL_ICMS. Under invariant culture it
        /// accepts an optional sign, a dot as decimal separator and surrounding spaces, but no
        /// thousands separator. So ' 18.00 ' becomes 18.00 and keeps its two decimals, while
        /// '18,00' fails to parse.
        /// </summary>
        private static string FormatarAliquotaNumerica(string aliquota)
        {
            decimal valor;
            if (decimal.TryParse(aliquota, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out valor))
                return valor.ToString(CultureInfo.InvariantCulture);

            // Anything that does not parse, such as 18,00, is emitted as an escaped quoted
            // literal, '18,00'.
            return "'" + EscaparTexto(aliquota) + "'";
        }

        /// <summary>
        /// Sums VL_BASE_ICMS over the items of every PDV in the reduction with the given status;
        /// here the rate is always quoted, even when numeric, unlike in the export queries.
        /// </summary>
        private string ObterConsultaBaseIcmsPdvItens(int codigoReducao, int status, string aliquota)
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine("SELECT SUM(VL_BASE_ICMS) AS VL_BASE_ICMS ");
            str.AppendLine("FROM TBL_PDV_ITENS");
            str.AppendLine("WHERE CD_PDV IN ");
            // The subquery picks the PDV codes of this reduction and status; the outer query then
            // limits items to those PDVs.
            str.AppendLine("(SELECT CD_PDV FROM TBL_PDV ");
            str.AppendLine($"WHERE CD_REDUCAO_Z = {codigoReducao}");
            str.AppendLine($"AND CD_STATUS = {status}) ");
            // Drops cancelled items; this test sits outside the subquery, so it applies to
            // TBL_PDV_ITENS, not TBL_PDV.
            str.AppendLine("AND X_CANCELADO = 0 ");
            str.AppendLine("AND AL_ICMS = '" + EscaparTexto(aliquota) + "'");

            return str.ToString();
        }

        /// <summary>
        /// Identical to the base builder except that it sums VL_ICMS; with no matching items the
        /// single result row holds NULL.
        /// </summary>
        private string ObterConsultaIcmsPdvItens(int codigoReducao, int status, string aliquota)
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine("SELECT SUM(VL_ICMS) AS VL_ICMS ");
            str.AppendLine("FROM TBL_PDV_ITENS");
            str.AppendLine("WHERE CD_PDV IN ");
            str.AppendLine("(SELECT CD_PDV FROM TBL_PDV ");
            str.AppendLine($"WHERE CD_REDUCAO_Z = {codigoReducao}");
            str.AppendLine($"AND CD_STATUS = {status}) ");
            str.AppendLine("AND X_CANCELADO = 0 ");
            str.AppendLine("AND AL_ICMS = '" + EscaparTexto(aliquota) + "'");

            return str.ToString();
        }

        /// <summary>
        /// Builds the grouped item export over SEL_EXPORTAR_MIVORIO_SAIDAS_PDV_ITENS; the AS
        /// aliases, not the source names, become the result column names.
        /// </summary>
        private string ObterConsultaExportarSaidaPdvItens(int codigoReducao, int status, string aliquota)
        {
            StringBuilder str = new StringBuilder();

            str.AppendLine("SELECT");
            str.AppendLine("   CD_FILIAL_MIVORIO AS CodigoFilial,");
            str.AppendLine("   CD_MATERIAL AS CodigoMaterial,");
            str.AppendLine("   DS_CFOP AS DescricaoCfop,");
            str.AppendLine("   CD_TIPO_PAGAMENTO AS CodigoTipoPagamento,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL_AVISTA AS DescricaoExtensaoContabilAVista,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL AS DescricaoExtensaoContabil,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL_FR_PGTO AS DescricaoExtensaoContabilFormaPagamento,");
            str.AppendLine("   DS_SITTRIBUTARIA AS DescricaoSituacaoTributaria,");
            str.AppendLine("   DS_UNIDADE AS DescricaoUnidade,");
            str.AppendLine("   AL_ICMS AS AliquotaIcms,");
            str.AppendLine("   AL_IPI AS AliquotaIpi,");
            str.AppendLine("   Al_ICMS_SUBST AS AliquotaIcmsSubstituicao,");
            str.AppendLine("   CD_TIPO_ESTOQUE AS CodigoTipoEstoque,");
            str.AppendLine("   CD_SITTRIBUTARIA_IPI_SAIDA AS CodigoSituacaoTributariaIpiSaida,");
            str.AppendLine("   CD_INTF_BASE_ICMS AS CodigoIntfBaseIcms,");
            str.AppendLine("   X_ESTOQUE AS Estoque,");
            // Summed columns collapse all source rows that share the grouped values; VL_UNITARIO
            // is summed too, so ValorUnitario is a total of unit values across the grouped rows
            // rather than one price.
            str.AppendLine("   SUM(VL_SEGURO) AS ValorSeguro,");
            str.AppendLine("   SUM(VL_FRETE) AS ValorFrete,");
            str.AppendLine("   SUM(VL_OUTRAS) AS OutrosValores,");
            str.AppendLine("   SUM(VL_ICMS_SUBST) AS ValorIcmsSubstituicao,");
            str.AppendLine("   SUM(VL_BASE_ICMS_SUBST) AS ValorBaseIcmsSubstituicao,");
            str.AppendLine("   SUM(VL_IPI) AS ValorIpi,");
            // Rounds after summing: two rows of 1.004 sum to 2.008 and give 2.01, whereas rounding
            // each row first would give 2.00.
            str.AppendLine("   ROUND(SUM(VL_ICMS), 2) AS ValorIcms,");
            str.AppendLine("   SUM(VL_UNITARIO) AS ValorUnitario,");
            str.AppendLine("   SUM(NR_QUANTIDADE) AS NumeroQuantidade,");
            str.AppendLine("   SUM(VL_BASE_IPI) AS ValorBaseIpi,");
            str.AppendLine("   SUM(VL_BASE_ICMS) AS ValorBaseIcms,");
            str.AppendLine("   SUM(VL_DESCONTO) AS ValorDesconto,");
            str.AppendLine("   SUM(VL_TOTAL) AS ValorTotal,");
            str.AppendLine("   SUM(VL_CONTABIL) AS ValorContabil,");
            str.AppendLine("   DT_MOVIMENTO AS DataMovimento,");
            str.AppendLine("   CD_REFERENCIA AS CodigoReferencia,");
            str.AppendLine("   AL_ISS AS AliquotaIss,");
            str.AppendLine("   SUM(VL_BASE_ISS) AS ValorBaseIss,");
            str.AppendLine("   SUM(VL_ISS) AS ValorIss,");
            str.AppendLine("   X_SERVICO AS Servico,");
            str.AppendLine("   CD_SITTRIBUTARIA_ISS AS CodigoSituacaoTributariaIss");
            str.AppendLine("FROM");
            str.AppendLine("   SEL_EXPORTAR_MIVORIO_SAIDAS_PDV_ITENS as ExportarSaidasPdvItens");
            str.AppendLine("WHERE");
            str.AppendLine($"   CD_REDUCAO_Z = {codigoReducao}");
            str.AppendLine($"   AND CD_STATUS = {status}");
            // The rate goes through FormatarAliquotaNumerica, so 18 is compared as a bare number
            // and unparseable text as a quoted literal.
            str.AppendLine("   AND AL_ICMS = " + FormatarAliquotaNumerica(aliquota));
            // Every non-aggregated SELECT column must appear here, DS_EXTENSAO_CONTABIL_FR_PGTO
            // included at the end. A plain column added above but not listed here makes the query
            // invalid in standard SQL.
            str.AppendLine("GROUP BY");
            str.AppendLine("   CD_FILIAL_MIVORIO,");
            str.AppendLine("   CD_MATERIAL,");
            str.AppendLine("   DS_CFOP,");
            str.AppendLine("   CD_TIPO_PAGAMENTO,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL_AVISTA,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL,");
            str.AppendLine("   DS_SITTRIBUTARIA,");
            str.AppendLine("   DS_UNIDADE,");
            str.AppendLine("   AL_IPI,");
            str.AppendLine("   AL_ICMS,");
            str.AppendLine("   Al_ICMS_SUBST,");
            str.AppendLine("   CD_TIPO_ESTOQUE,");
            str.AppendLine("   CD_SITTRIBUTARIA_IPI_SAIDA,");
            str.AppendLine("   CD_INTF_BASE_ICMS,");
            str.AppendLine("   X_ESTOQUE,");
            str.AppendLine("   DT_MOVIMENTO,");
            str.AppendLine("   CD_REFERENCIA,");
            str.AppendLine("   AL_ISS,");
            str.AppendLine("   X_SERVICO,");
            str.AppendLine("   CD_SITTRIBUTARIA_ISS,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL_FR_PGTO");
            // Only material is ordered; rows sharing a material come back in an order the query
            // does not fix.
            str.AppendLine("ORDER BY");
            str.AppendLine("   CD_MATERIAL");

            return str.ToString();
        }

        /// <summary>
        /// Builds the CFOP-level export over SEL_EXPORTAR_MIVORIO_SAIDAS_PDV_CFOP with the item
        /// export's filter. It adds CD_TABELA_CONTABIL and drops material, unit, IPI and
        /// substitution columns, so fewer and larger groups result.
        /// </summary>
        private string ObterConsultaExportarSaidaPdvCfop(int codigoReducao, int status, string aliquota)
        {
            StringBuilder str = new StringBuilder();

            str.AppendLine("SELECT");
            str.AppendLine("   CD_INTF_BASE_ICMS AS CodigoIntfBaseIcms,");
            str.AppendLine("   CD_FILIAL_MIVORIO AS CodigoFilial,");
            str.AppendLine("   CD_TIPO_PAGAMENTO AS CodigoTipoPagamento,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL_AVISTA AS DescricaoExtensaoContabilAVista,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL AS DescricaoExtensaoContabil,");
            str.AppendLine("   AL_ICMS AS AliquotaIcms,");
            str.AppendLine("   CD_TABELA_CONTABIL AS CodigoTabelaContabil,");
            str.AppendLine("   DS_CFOP AS DescricaoCfop,");
            // ICMS is rounded to two places after summing, so a CFOP total can differ by cents
            // from adding up rounded per-group values.
            str.AppendLine("   ROUND(SUM(VL_ICMS), 2) AS ValorIcms,");
            str.AppendLine("   SUM(VL_BASE_ICMS) AS ValorBaseIcms,");
            str.AppendLine("   SUM(VL_CONTABIL) AS ValorContabil,");
            str.AppendLine("   SUM(VL_ISS) AS ValorIss,");
            str.AppendLine("   SUM(VL_BASE_ISS) AS ValorBaseIss,");
            str.AppendLine("   AL_ISS AS AliquotaIss,");
            str.AppendLine("   DT_MOVIMENTO AS DataMovimento,");
            str.AppendLine("   X_SERVICO AS Servico,");
            str.AppendLine("   CD_SITTRIBUTARIA_ISS AS CodigoSituacaoTributariaIss,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL_FR_PGTO AS DescricaoExtensaoContabilFormaPagamento");
            str.AppendLine("FROM");
            str.AppendLine("   SEL_EXPORTAR_MIVORIO_SAIDAS_PDV_CFOP");
            str.AppendLine("WHERE");
            str.AppendLine($"  CD_REDUCAO_Z = {codigoReducao}");
            str.AppendLine($"  AND CD_STATUS = {status}");
            str.AppendLine("  AND AL_ICMS = " + FormatarAliquotaNumerica(aliquota));
            // Lists the same non-aggregated columns as the SELECT in a different order; there is
            // no ORDER BY.
            str.AppendLine("GROUP BY");
            str.AppendLine("   CD_INTF_BASE_ICMS,");
            str.AppendLine("   CD_FILIAL_MIVORIO,");
            str.AppendLine("   CD_TIPO_PAGAMENTO,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL_AVISTA,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL,");
            str.AppendLine("   AL_ICMS,");
            str.AppendLine("   CD_TABELA_CONTABIL,");
            str.AppendLine("   DS_CFOP,");
            str.AppendLine("   DT_MOVIMENTO,");
            str.AppendLine("   X_SERVICO,");
            str.AppendLine("   CD_SITTRIBUTARIA_ISS,");
            str.AppendLine("   AL_ISS,");
            str.AppendLine("   DS_EXTENSAO_CONTABIL_FR_PGTO");

            return str.ToString();
        }
        #endregion
    }
}
