/*
 * Loads pre-sale items from the PDV pre-sale tables as LancamentoItem rows, either one by item
 * CD_ID or all items of a pre-sale by CD_PRE_VENDA. Each item is joined to its pre-sale header so
 * that the seller can fall back to the header's. Both methods share the select and join and change
 * only the WHERE clause and whether one row or all are fetched.
 */
namespace Mivorio.Empresarial.Servico.Flex
{
    using Dominio.Entidades.Flex.LancamentoItem;
    using Repositorio;
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal sealed class LancamentoItemPreVenda : LancamentoItem
    {
        public override LancamentoItem ObterLancamento(Int32 codigoIdentificacao)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT PRE_VENDA_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       PRE_VENDA_ITENS.CD_ITEM AS CodigoItem, ");
                strSql.Append("       PRE_VENDA_ITENS.CD_PRE_VENDA AS CodigoLancamento, ");
                // The product here is read from CD_PRODUTO rather than CD_MATERIAL and is returned
                // under the same CodigoProduto alias.
                strSql.Append("       PRE_VENDA_ITENS.CD_PRODUTO AS CodigoProduto, ");
                // The item seller is used first, and the header seller when the item's is NULL: an
                // item NULL with header 8 gives 8.
                strSql.Append("       ISNULL(PRE_VENDA_ITENS.CD_VENDEDOR, PRE_VENDA.CD_VENDEDOR) AS CodigoVendedor, ");
                strSql.Append("       PRE_VENDA_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       PRE_VENDA_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                // The net value is VL_TOTAL 120.00 minus VL_DESCONTO 20.00, giving 100.00, and a
                // NULL in either column yields NULL.
                strSql.Append("       (PRE_VENDA_ITENS.VL_TOTAL - PRE_VENDA_ITENS.VL_DESCONTO) AS ValorTotal ");
                strSql.Append("  FROM DBO.TBL_PDV_PRE_VENDA PRE_VENDA WITH (NOLOCK) ");
                // The inner JOIN from header to items drops items whose CD_PRE_VENDA has no header
                // row.
                strSql.Append("  JOIN DBO.TBL_PDV_PRE_VENDA_ITENS PRE_VENDA_ITENS WITH (NOLOCK) ");
                strSql.Append("    ON PRE_VENDA.CD_PRE_VENDA = PRE_VENDA_ITENS.CD_PRE_VENDA ");
                strSql.Append(string.Format("WHERE PRE_VENDA_ITENS.CD_ID = {0}", codigoIdentificacao));

                return repositorio.BuscarPorQuery<LancamentoItem>(strSql.ToString());
            }
        }

        public override IEnumerable<LancamentoItem> ObterLancamentos(Int32 codigoLancamento)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT PRE_VENDA_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       PRE_VENDA_ITENS.CD_ITEM AS CodigoItem, ");
                strSql.Append("       PRE_VENDA_ITENS.CD_PRE_VENDA AS CodigoLancamento, ");
                strSql.Append("       PRE_VENDA_ITENS.CD_PRODUTO AS CodigoProduto, ");
                strSql.Append("       ISNULL(PRE_VENDA_ITENS.CD_VENDEDOR, PRE_VENDA.CD_VENDEDOR) AS CodigoVendedor, ");
                strSql.Append("       PRE_VENDA_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       PRE_VENDA_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                strSql.Append("       (PRE_VENDA_ITENS.VL_TOTAL - PRE_VENDA_ITENS.VL_DESCONTO) AS ValorTotal ");
                strSql.Append("  FROM DBO.TBL_PDV_PRE_VENDA PRE_VENDA WITH (NOLOCK) ");
                strSql.Append("  JOIN DBO.TBL_PDV_PRE_VENDA_ITENS PRE_VENDA_ITENS WITH (NOLOCK) ");
                strSql.Append("    ON PRE_VENDA.CD_PRE_VENDA = PRE_VENDA_ITENS.CD_PRE_VENDA ");
                // Filters on the header's CD_PRE_VENDA, which the JOIN ties to the item's, so
                // every item of that pre-sale is returned.
                strSql.Append(string.Format("WHERE PRE_VENDA.CD_PRE_VENDA = {0}", codigoLancamento));

                return repositorio.BuscarTodosPorQuery<LancamentoItem>(strSql.ToString());
            }
        }
    }
}
