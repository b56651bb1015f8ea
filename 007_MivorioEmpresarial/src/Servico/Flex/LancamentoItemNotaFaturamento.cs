/*
 * Reads billing-note items from TBL_NOTAS_FATURAMENTO_ITENS as LancamentoItem rows, either one
 * item by its CD_ID or every item of a launch by CD_LANCAMENTO. Both methods build the same select
 * list and differ only in the WHERE column and in whether the repository is asked for one row or
 * for all. Each call opens and disposes its own RepositorioBase.
 */
namespace Mivorio.Empresarial.Servico.Flex
{
    using Dominio.Entidades.Flex.LancamentoItem;
    using Repositorio;
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal sealed class LancamentoItemNotaFaturamento : LancamentoItem
    {
        public override LancamentoItem ObterLancamento(Int32 codigoIdentificacao)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT NOTAS_FATURAMENTO_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.CD_ITEM AS CodigoItem, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO AS CodigoLancamento, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.CD_MATERIAL AS CodigoProduto, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.CD_VENDEDOR AS CodigoVendedor, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                // ValorTotal is the net item value, and this table takes the discount from
                // VL_DESCONTO_ITEM: VL_TOTAL 100.00 with VL_DESCONTO_ITEM 15.00 gives 85.00, and a
                // NULL in either column makes the result NULL in SQL.
                strSql.Append("       (NOTAS_FATURAMENTO_ITENS.VL_TOTAL - NOTAS_FATURAMENTO_ITENS.VL_DESCONTO_ITEM) AS ValorTotal ");
                // WITH (NOLOCK) reads without taking shared locks, so rows still being written by
                // another transaction can be returned.
                strSql.Append("  FROM DBO.TBL_NOTAS_FATURAMENTO_ITENS NOTAS_FATURAMENTO_ITENS WITH (NOLOCK) ");
                // codigoIdentificacao is an Int32, so the formatted value is always a plain number
                // in the SQL text.
                strSql.Append(string.Format("WHERE NOTAS_FATURAMENTO_ITENS.CD_ID = {0}", codigoIdentificacao));

                return repositorio.BuscarPorQuery<LancamentoItem>(strSql.ToString());
            }
        }

        public override IEnumerable<LancamentoItem> ObterLancamentos(Int32 codigoLancamento)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT NOTAS_FATURAMENTO_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.CD_ITEM AS CodigoItem, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO AS CodigoLancamento, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.CD_MATERIAL AS CodigoProduto, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.CD_VENDEDOR AS CodigoVendedor, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       NOTAS_FATURAMENTO_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                strSql.Append("       (NOTAS_FATURAMENTO_ITENS.VL_TOTAL - NOTAS_FATURAMENTO_ITENS.VL_DESCONTO_ITEM) AS ValorTotal ");
                strSql.Append("  FROM DBO.TBL_NOTAS_FATURAMENTO_ITENS NOTAS_FATURAMENTO_ITENS WITH (NOLOCK) ");
                // Filtering by CD_LANCAMENTO returns every item of that launch. The seller in
                // CD_VENDEDOR is taken as it is on the item, with no header to fall back on, so a
                // NULL stays NULL.
                strSql.Append(string.Format("WHERE NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = {0}", codigoLancamento));

                return repositorio.BuscarTodosPorQuery<LancamentoItem>(strSql.ToString());
            }
        }
    }
}
