/*
 * Builds the SQL that totals a purchase entry note's item values per material, for one side of the
 * accounting entry. The material account column is chosen from the entry side and the payment
 * type. ObterSqlLancamentoOrigem picks that column and joins the items to materials, to the note
 * header and to the stock-nature join text from ObterSqlJoinNaturezaEstoque. It then stores the
 * column in _nomeCampoCME and runs a COUNT query built by sqlCME over the same joins. Only when
 * that count is above zero is the main query narrowed to rows whose CME matches
 * CME_CONTABILIZACAO, so the field must be set before BuscaQuantidadeCME runs.
 */
using Mivorio.Empresarial.Enumerador;
using System;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Classe responsável por fazer o select para lançamento do débito de entrada de compras de itens de estoque ou despesas
    /// </summary>
    internal sealed class ContabilizacaoValorOrigemNotaCompraProdutoServico : ContabilizacaoValorOrigem
    {

        /// <summary>
        /// Account column last chosen by ObterSqlLancamentoOrigem. It stays null until that method
        /// runs, and sqlCME then falls back to its own choice.
        /// </summary>
        private string _nomeCampoCME;

        public ContabilizacaoValorOrigemNotaCompraProdutoServico(TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, ContabilizacaoRegra contabilizacaoRegra) : base(tipoContaContabil, codigoLancamento, codigoTabelaContabil, contabilizacaoRegra)
        {
        }

        /// <summary>
        /// Usado para obter o SQL para pegar o débito e quantidade dos valores de origem
        /// </summary>
        /// <returns>String SQL de débido, crédido e hitórico</returns>

        protected override string ObterSqlLancamentoOrigem(int codigoMaterial = 0, int codigoTipoPagamento = 1)
        {
            string nomeCampo = "";

            // Payment types 1 and 2 send the debit side to the deferred-payment column
            // CD_CONTA_CTB_APRAZO, and any other type, e.g. 3, uses CD_CONTA_CTB. The credit side
            // takes CD_CONTA_CONTABIL_DESPESA whatever the payment type.
            if (codigoTipoPagamento == 1 || codigoTipoPagamento == 2)
            {
                nomeCampo = _tipoContaContabil == TipoContaContabil.Debito ? "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DESPESA";

            }
            else
            {
                nomeCampo = _tipoContaContabil == TipoContaContabil.Debito ? "CD_CONTA_CTB" : "CD_CONTA_CONTABIL_DESPESA";

            }

            // Append adds no line break, so each fragment keeps a leading or trailing space to
            // keep SQL tokens apart; keep those spaces when editing.
            var sql = new StringBuilder();

            sql.Append($"SELECT MATERIAIS.{nomeCampo} AS CD_CONTA_CONTABIL, ");
            // Values this note type does not carry are returned as constant zeros, so the row
            // still has the full set of value columns that the other origin queries return.
            sql.Append("        0 AS VL_ADUANEIRO,");
            sql.Append("        SUM(ITENS.VL_BASE_ICMS) AS VL_BASE_ICMS, ");
            sql.Append("        SUM(ITENS.VL_BASE_ICMS_SUBST) AS VL_BASE_ICMS_SUBST, ");
            sql.Append("        0 AS VL_BASE_II, ");
            sql.Append("        SUM(ITENS.VL_BASE_IPI) AS VL_BASE_IPI, ");
            sql.Append("        SUM(ITENS.VL_ICMS) AS VL_ICMS, ");
            sql.Append("        SUM(ITENS.VL_ICMS_SUBST) AS VL_ICMS_SUBST, ");
            sql.Append("        SUM(ITENS.VL_IPI) AS VL_IPI, ");
            // The invoice freight VL_FRETENF feeds both VL_FRETE and VL_FRETENF.
            sql.Append("        sum(ITENS.VL_FRETENF) AS VL_FRETE, ");
            sql.Append("        sum(ITENS.VL_FRETENF) AS VL_FRETENF, ");
            sql.Append("        SUM(ITENS.VL_FRETEAP) AS VL_FRETEAP, ");
            sql.Append("        0 AS VL_FRETE_FOB, ");
            sql.Append("        SUM(ITENS.VL_SEGURO) AS VL_SEGURO, ");
            sql.Append("        SUM(ITENS.VL_DESCONTO) AS VL_DESCONTO_RATEADO, ");
            sql.Append("        SUM(ITENS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM, ");
            sql.Append("        SUM(ITENS.VL_COFINS) AS VL_COFINS, ");
            sql.Append("        0 AS VL_CSLL, ");
            sql.Append("        0 AS VL_ICMS_DESONERADO, ");
            sql.Append("        0 AS VL_INSS, ");
            sql.Append("        0 AS VL_IRRF, ");
            sql.Append("        0 AS VL_ISS, ");
            sql.Append("        0 AS VL_IOF,");
            sql.Append("        SUM(ITENS.VL_PIS) AS VL_PIS, ");
            sql.Append("        0 AS VL_II, ");
            sql.Append("        0 AS VL_COFINS_RETIDO, ");
            sql.Append("        0 AS VL_CSLL_RETIDO, ");
            sql.Append("        0 AS VL_INSS_RETIDO, ");
            sql.Append("        0 AS VL_IRRF_RETIDO, ");
            sql.Append("        0 AS VL_ISS_RETIDO, ");
            sql.Append("        0 AS VL_PIS_RETIDO, ");
            // X_SERVICO belongs to the material and rows are grouped by material, so in each row
            // only one of VL_PRODUTOS or VL_SERVICOS can be non-zero. A material with any other
            // flag value counts only in VL_TOTAL.
            sql.Append("        SUM(CASE WHEN MATERIAIS.X_SERVICO = 0 THEN ITENS.VL_TOTAL ELSE 0 END) AS VL_PRODUTOS,");
            sql.Append("        SUM(CASE WHEN MATERIAIS.X_SERVICO = 1 THEN ITENS.VL_TOTAL ELSE 0 END) AS VL_SERVICOS,");
            sql.Append("        SUM(ITENS.VL_TOTAL) AS VL_TOTAL, ");
            sql.Append("        SUM(ITENS.VL_FCP_ICMS) AS VL_FCP_ICMS, ");
            sql.Append("        SUM(ITENS.VL_FCP_ST) AS VL_FCP_ST, ");
            sql.Append("        SUM(ITENS.VL_DESPESAS_ACESSORIAS) AS VL_DESPESAS_ACESSORIAS, ");
            sql.Append("        SUM(ITENS.VL_ISENTAS_ICMS) AS VL_ISENTAS_ICMS, ");
            sql.Append("        0 AS VL_CUSTO_MEDIO, ");
            sql.Append("        SUM(ITENS.VL_OUTROS) AS VL_OUTRAS");
            sql.Append("   FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS ITENS WITH (NOLOCK) ");
            sql.Append("   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sql.Append("     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            // Items whose material has no account in the chosen column fall out of the join and
            // add nothing to any total.
            sql.Append($"   AND MATERIAIS.{nomeCampo} IS NOT NULL ");
            sql.Append("   JOIN dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA NOTA WITH (NOLOCK) ");
            sql.Append("   ON NOTA.CD_ENTRADA = ITENS.CD_ENTRADA ");
            
            sql.Append(ObterSqlJoinNaturezaEstoque("ITENS", "NOTA"));
            // The WHERE clause is written before the optional CME filter, so that filter can begin
            // with "and".
            sql.Append($" WHERE ITENS.CD_ENTRADA = {_codigoLancamento}");

            // Set before BuscaQuantidadeCME because sqlCME reads it. Without it, a debit with
            // payment type 3 would be counted on the fallback CD_CONTA_CTB_APRAZO while the main
            // query uses CD_CONTA_CTB.
            _nomeCampoCME = nomeCampo;
            // The extra condition uses the aliases CME and CME_CONTABILIZACAO, which the natureza
            // join text has to provide. It is added only when the count finds at least one
            // non-null CME_CONTABILIZACAO.CD_CME for this entry.
            if (BuscaQuantidadeCME() > 0)
            {
                sql.Append($" and CME.CD_CME = CME_CONTABILIZACAO.CD_CME ");
            }

            // Produces one row per material and account. For example, two items of the same
            // material at 100 and 40 give one row with VL_TOTAL 140, while two materials sharing
            // an account stay as two rows.
            sql.Append("  GROUP BY MATERIAIS.CD_MATERIAL, ");
            sql.Append($"       MATERIAIS.{nomeCampo} ");

            return sql.ToString();
        }


        /// <summary>
        /// Runs the count text from sqlCME through a new RepositorioBase and returns the single
        /// value as an int.
        /// </summary>
        private int BuscaQuantidadeCME()
        {

            var Remote = new RepositorioBase();
            var sql = sqlCME();

            return Remote.BuscarPorQuery<int>(sql);
        }

        /// <summary>
        /// Repeats the main query's joins and entry filter but without grouping, so one count
        /// covers all joined item lines of the note.
        /// </summary>
        private string sqlCME()
        {
            // This count filters on the same account column that the main query chose from the
            // payment type.
            var nomeCampo = _nomeCampoCME ?? (_tipoContaContabil == TipoContaContabil.Debito ? "CD_CONTA_CTB_APRAZO" : "CD_CONTA_CONTABIL_DESPESA");

            var sql = new StringBuilder();

            sql.Append("   SELECT COUNT(CME_CONTABILIZACAO.CD_CME) ");
            sql.Append("   FROM dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS ITENS WITH (NOLOCK) ");
            sql.Append("   JOIN dbo.TBL_MATERIAIS MATERIAIS WITH (NOLOCK) ");
            sql.Append("     ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
            sql.Append($"   AND MATERIAIS.{nomeCampo} IS NOT NULL ");
            sql.Append("    JOIN dbo.TBL_COMPRAS_NOTAFISCAL_ENTRADA NOTA WITH(NOLOCK)");
            sql.Append("    ON NOTA.CD_ENTRADA = ITENS.CD_ENTRADA");
            sql.Append(ObterSqlJoinNaturezaEstoque("ITENS", "NOTA"));
            sql.Append($" WHERE ITENS.CD_ENTRADA = {_codigoLancamento}");

            return sql.ToString();
        }
    }
}
