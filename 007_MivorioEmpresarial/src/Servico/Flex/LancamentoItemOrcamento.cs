/*
 * Loads budget items as LancamentoItem rows, either one by item CD_ID or all of a budget by
 * CD_ORCAMENTO. Each item is joined to its TBL_ORCAMENTOS header so that the seller can fall back
 * to the header's. Both methods share that select list and change only the filter and whether one
 * row or all are fetched.
 */
namespace Mivorio.Empresarial.Servico.Flex
{
    using Dominio.Entidades.Flex.LancamentoItem;
    using Repositorio;
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal sealed class LancamentoItemOrcamento : LancamentoItem
    {
        public override LancamentoItem ObterLancamento(Int32 codigoIdentificacao)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT ORCAMENTOS_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       ORCAMENTOS_ITENS.CD_ITEM AS CodigoItem, ");
                // CD_ORCAMENTO is exposed as CodigoLancamento, so the budget number serves as the
                // launch key that ObterLancamentos filters on.
                strSql.Append("       ORCAMENTOS_ITENS.CD_ORCAMENTO AS CodigoLancamento, ");
                strSql.Append("       ORCAMENTOS_ITENS.CD_MATERIAL AS CodigoProduto, ");
                // ISNULL takes the item seller and falls back to the budget header's: an item
                // CD_VENDEDOR of NULL with header 12 gives 12, while an item value of 5 gives 5.
                strSql.Append("       ISNULL(ORCAMENTOS_ITENS.CD_VENDEDOR, ORCAMENTOS.CD_VENDEDOR) AS CodigoVendedor, ");
                strSql.Append("       ORCAMENTOS_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       ORCAMENTOS_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                // The net value uses VL_DESCONTO here: VL_TOTAL 50.00 minus 5.00 gives 45.00.
                strSql.Append("       (ORCAMENTOS_ITENS.VL_TOTAL - ORCAMENTOS_ITENS.VL_DESCONTO) AS ValorTotal ");
                strSql.Append("  FROM DBO.TBL_ORCAMENTOS_ITENS ORCAMENTOS_ITENS WITH (NOLOCK) ");
                // This is an inner JOIN, so an item whose CD_ORCAMENTO has no header row is left
                // out of both results.
                strSql.Append("  JOIN DBO.TBL_ORCAMENTOS ORCAMENTOS WITH (NOLOCK) ");
                strSql.Append("    ON ORCAMENTOS.CD_ORCAMENTO = ORCAMENTOS_ITENS.CD_ORCAMENTO ");
                strSql.Append(string.Format("WHERE ORCAMENTOS_ITENS.CD_ID = {0} ", codigoIdentificacao));

                return repositorio.BuscarPorQuery<LancamentoItem>(strSql.ToString());
            }
        }

        public override IEnumerable<LancamentoItem> ObterLancamentos(Int32 codigoLancamento)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT ORCAMENTOS_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       ORCAMENTOS_ITENS.CD_ITEM AS CodigoItem, ");
                strSql.Append("       ORCAMENTOS_ITENS.CD_ORCAMENTO AS CodigoLancamento, ");
                strSql.Append("       ORCAMENTOS_ITENS.CD_MATERIAL AS CodigoProduto, ");
                strSql.Append("       ISNULL(ORCAMENTOS_ITENS.CD_VENDEDOR, ORCAMENTOS.CD_VENDEDOR) AS CodigoVendedor, ");
                strSql.Append("       ORCAMENTOS_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       ORCAMENTOS_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                strSql.Append("       (ORCAMENTOS_ITENS.VL_TOTAL - ORCAMENTOS_ITENS.VL_DESCONTO) AS ValorTotal ");
                strSql.Append("  FROM DBO.TBL_ORCAMENTOS_ITENS ORCAMENTOS_ITENS WITH (NOLOCK) ");
                strSql.Append("  JOIN DBO.TBL_ORCAMENTOS ORCAMENTOS WITH (NOLOCK) ");
                strSql.Append("    ON ORCAMENTOS.CD_ORCAMENTO = ORCAMENTOS_ITENS.CD_ORCAMENTO ");
                // Filters on the item's CD_ORCAMENTO and returns every item of the budget given as
                // codigoLancamento, each with the header fallback for the seller.
                strSql.Append(string.Format("WHERE ORCAMENTOS_ITENS.CD_ORCAMENTO = {0}", codigoLancamento));

                return repositorio.BuscarTodosPorQuery<LancamentoItem>(strSql.ToString());
            }
        }
    }
}
