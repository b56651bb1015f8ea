/*
 * Loads order items from TBL_PEDIDOS_ITENS as LancamentoItem rows, either one item by CD_ID or all
 * items of an order by CD_PEDIDO. Both methods use one select list with no joins and differ only
 * in the filter and in asking the repository for one row or all. Each call opens and disposes its
 * own RepositorioBase.
 */
namespace Mivorio.Empresarial.Servico.Flex
{
    using Dominio.Entidades.Flex.LancamentoItem;
    using Repositorio;
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal sealed class LancamentoItemPedido : LancamentoItem
    {
        public override LancamentoItem ObterLancamento(Int32 codigoIdentificacao)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT PEDIDOS_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       PEDIDOS_ITENS.CD_ITEM AS CodigoItem, ");
                // CD_PEDIDO is returned as CodigoLancamento, which is the key ObterLancamentos
                // filters on.
                strSql.Append("       PEDIDOS_ITENS.CD_PEDIDO AS CodigoLancamento, ");
                strSql.Append("       PEDIDOS_ITENS.CD_MATERIAL AS CodigoProduto, ");
                // The seller comes only from the item row, and with no header join a NULL
                // CD_VENDEDOR stays NULL.
                strSql.Append("       PEDIDOS_ITENS.CD_VENDEDOR AS CodigoVendedor, ");
                strSql.Append("       PEDIDOS_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       PEDIDOS_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                // The net value is VL_TOTAL 30.00 minus VL_DESCONTO 3.00, giving 27.00, and a NULL
                // in either column yields NULL.
                strSql.Append("       (PEDIDOS_ITENS.VL_TOTAL - PEDIDOS_ITENS.VL_DESCONTO) AS ValorTotal ");
                // NOLOCK reads without shared locks, so uncommitted item rows may appear.
                strSql.Append("  FROM DBO.TBL_PEDIDOS_ITENS PEDIDOS_ITENS WITH (NOLOCK) ");
                strSql.Append(string.Format("WHERE PEDIDOS_ITENS.CD_ID = {0}", codigoIdentificacao));

                return repositorio.BuscarPorQuery<LancamentoItem>(strSql.ToString());
            }
        }

        public override IEnumerable<LancamentoItem> ObterLancamentos(Int32 codigoLancamento)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT PEDIDOS_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       PEDIDOS_ITENS.CD_ITEM AS CodigoItem, ");
                strSql.Append("       PEDIDOS_ITENS.CD_PEDIDO AS CodigoLancamento, ");
                strSql.Append("       PEDIDOS_ITENS.CD_MATERIAL AS CodigoProduto, ");
                strSql.Append("       PEDIDOS_ITENS.CD_VENDEDOR AS CodigoVendedor, ");
                strSql.Append("       PEDIDOS_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       PEDIDOS_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                strSql.Append("       (PEDIDOS_ITENS.VL_TOTAL - PEDIDOS_ITENS.VL_DESCONTO) AS ValorTotal ");
                strSql.Append("  FROM DBO.TBL_PEDIDOS_ITENS PEDIDOS_ITENS WITH (NOLOCK) ");
                // Returns every item whose CD_PEDIDO equals codigoLancamento.
                strSql.Append(string.Format("WHERE PEDIDOS_ITENS.CD_PEDIDO = {0}", codigoLancamento));

                return repositorio.BuscarTodosPorQuery<LancamentoItem>(strSql.ToString());
            }
        }
    }
}
