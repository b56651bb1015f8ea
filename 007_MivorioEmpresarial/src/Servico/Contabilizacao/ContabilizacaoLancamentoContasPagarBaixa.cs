/*
 * Builds the SQL text that selects a payment (baixa) of a payable title for accounting.
 * ObterSqlLancamento overrides the ContabilizacaoLancamento method. Its query joins each payment
 * with its title and installment and renames each column to an alias. It filters by the launch
 * code and installment number held in base-class fields, and adds an item filter only when an item
 * code was given.
 */
using System;
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal sealed class ContabilizacaoLancamentoContasPagarBaixa : ContabilizacaoLancamento
    {
        /// <summary>
        /// Item code of a single payment. A value of zero or less leaves the item filter out, so
        /// every payment of the installment is selected.
        /// </summary>
        private readonly int _codigoItem;

        /// <summary>
        /// Passes 0 as the base class's third argument. The item code stays in this class because
        /// only ObterSqlLancamento reads it.
        /// </summary>
        public ContabilizacaoLancamentoContasPagarBaixa(int codigoLancamento, int numeroParcela, int codigoItem) :
            base(codigoLancamento, numeroParcela, 0)
        {
            _codigoItem = codigoItem;
        }

        protected override string ObterSqlLancamento()
        {
            var sql = new StringBuilder();

            // DISTINCT collapses identical rows that the two joins can produce for one payment.
            sql.AppendLine("SELECT DISTINCT TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_LANCAMENTO AS CODIGO_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.NR_DOCUMENTO AS NumeroDocumento,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.CD_FORNECEDOR AS CODIGO_ENTIDADE,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_EMPRESA AS CODIGO_EMPRESA,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.CD_FILIAL AS CODIGO_FILIAL,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.DT_PAGAMENTO AS DATA_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.NR_PARCELA AS NUMERO_PARCELA,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_ITEM AS CODIGO_ITEM_BAIXA,");
            // Every row carries the constant 1 in the ORIGEM_CONTABILIZACAO column.
            sql.AppendLine("       1 AS ORIGEM_CONTABILIZACAO,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL,");
            // CD_ITEM is selected twice, under CODIGO_ITEM_BAIXA and CodigoItem, so the result
            // holds it under both alias names.
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_ITEM AS CodigoItem,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_CONTA_CORRENTE AS CODIGO_CONTA_CORRENTE,");
            sql.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.DS_REFERENTE AS DescricaoReferente");
            sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS");
            sql.AppendLine("       JOIN TBL_FINANCEIRO_TITULOS_APAGAR ON TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO");
            sql.AppendLine("       JOIN TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ON TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.NR_PARCELA = TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.NR_PARCELA");
            // Both filter values are written into the text as numbers, with the installment passed
            // through Convert.ToInt32 first. Example: launch 120 and installment 3 give
            // CD_LANCAMENTO = 120 AND NR_PARCELA = 3.
            sql.AppendLine($"WHERE TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_LANCAMENTO = {_codigoLancamento} AND TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.NR_PARCELA = {Convert.ToInt32(_numeroParcela)}");
            // With item 5 the query gains AND CD_ITEM = 5. With 0 it returns every payment of that
            // installment.
            if (_codigoItem > 0)
            {
                sql.AppendLine($"  AND TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_ITEM = {_codigoItem}");
            }
            
            return sql.ToString();
        }
    }
}
