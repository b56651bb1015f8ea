/*
 * Loads service-order items as LancamentoItem rows, either one by item CD_ID or all of an order by
 * CD_ORDEM. Items are joined to their order header and, by branch, to the service-order settings,
 * which decide whether a technician counts as the seller. Both methods repeat the same select and
 * joins and differ only in the WHERE clause and in fetching one row or all. Each call opens and
 * disposes its own RepositorioBase.
 */
namespace Mivorio.Empresarial.Servico.Flex
{
    using Dominio.Entidades.Flex.LancamentoItem;
    using Repositorio;
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal sealed class LancamentoItemOrdemServico : LancamentoItem
    {
        public override LancamentoItem ObterLancamento(Int32 codigoIdentificacao)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT ORDEM_SERVICO_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.CD_ITEM AS CodigoItem, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.CD_ORDEM AS CodigoLancamento, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.CD_MATERIAL AS CodigoProduto, ");
                // The seller is chosen as follows. When the branch setting X_TECNICO_VENDEDOR is
                // 1, the item technician is used, falling back to the order seller; otherwise the
                // order seller is used. With setting 1, CD_TECNICO 7 and header seller 3, the
                // result is 7, and with CD_TECNICO NULL it is 3. With setting 0 the result is 3.
                strSql.Append("       (CASE ");
                // ISNULL(..., 0) makes a branch with no settings row, or with a NULL flag, behave
                // as setting 0.
                strSql.Append("           WHEN ISNULL(CONFIGURACOES_ORDEM_SERVICO.X_TECNICO_VENDEDOR, 0) = 1 THEN ");
                strSql.Append("               ISNULL(ORDEM_SERVICO_ITENS.CD_TECNICO, ORDEM_SERVICO.CD_VENDEDOR) ");
                strSql.Append("           ELSE ");
                strSql.Append("               ORDEM_SERVICO.CD_VENDEDOR ");
                strSql.Append("       END) AS CodigoVendedor, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                // The net value per item is VL_TOTAL minus VL_DESCONTO, for example 200.00 - 20.00
                // = 180.00.
                strSql.Append("       (ORDEM_SERVICO_ITENS.VL_TOTAL - ORDEM_SERVICO_ITENS.VL_DESCONTO) AS ValorTotal ");
                strSql.Append("  FROM DBO.TBL_ORDEM_SERVICO ORDEM_SERVICO WITH (NOLOCK) ");
                strSql.Append("  JOIN DBO.TBL_ORDEM_SERVICO_ITENS ORDEM_SERVICO_ITENS WITH (NOLOCK) ");
                strSql.Append("    ON ORDEM_SERVICO.CD_ORDEM = ORDEM_SERVICO_ITENS.CD_ORDEM ");
                // The LEFT JOIN keeps items whose branch has no settings row. The join is on
                // CD_FILIAL only, so each settings row for that branch yields its own copy of the
                // item.
                strSql.Append("  LEFT JOIN DBO.TBL_CONFIGURACOES_ORDEM_SERVICO CONFIGURACOES_ORDEM_SERVICO WITH (NOLOCK) ");
                strSql.Append("    ON ORDEM_SERVICO.CD_FILIAL = CONFIGURACOES_ORDEM_SERVICO.CD_FILIAL ");
                strSql.Append(string.Format("WHERE ORDEM_SERVICO_ITENS.CD_ID = {0} ", codigoIdentificacao));

                return repositorio.BuscarPorQuery<LancamentoItem>(strSql.ToString());
            }
        }

        public override IEnumerable<LancamentoItem> ObterLancamentos(Int32 codigoLancamento)
        {
            using (var repositorio = new RepositorioBase())
            {
                StringBuilder strSql = new StringBuilder();

                strSql.Append("SELECT ORDEM_SERVICO_ITENS.CD_ID AS CodigoIdentificacao, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.CD_ITEM AS CodigoItem, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.CD_ORDEM AS CodigoLancamento, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.CD_MATERIAL AS CodigoProduto, ");
                strSql.Append("       (CASE ");
                strSql.Append("           WHEN ISNULL(CONFIGURACOES_ORDEM_SERVICO.X_TECNICO_VENDEDOR, 0) = 1 THEN ");
                strSql.Append("               ISNULL(ORDEM_SERVICO_ITENS.CD_TECNICO, ORDEM_SERVICO.CD_VENDEDOR) ");
                strSql.Append("           ELSE ");
                strSql.Append("               ORDEM_SERVICO.CD_VENDEDOR ");
                strSql.Append("       END) AS CodigoVendedor, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.NR_QUANTIDADE AS Quantidade, ");
                strSql.Append("       ORDEM_SERVICO_ITENS.X_PROMOCAO AS ValorProdutoPromocional, ");
                strSql.Append("       (ORDEM_SERVICO_ITENS.VL_TOTAL - ORDEM_SERVICO_ITENS.VL_DESCONTO) AS ValorTotal ");
                strSql.Append("  FROM DBO.TBL_ORDEM_SERVICO ORDEM_SERVICO WITH (NOLOCK) ");
                strSql.Append("  JOIN DBO.TBL_ORDEM_SERVICO_ITENS ORDEM_SERVICO_ITENS WITH (NOLOCK) ");
                strSql.Append("    ON ORDEM_SERVICO.CD_ORDEM = ORDEM_SERVICO_ITENS.CD_ORDEM ");
                strSql.Append("  LEFT JOIN DBO.TBL_CONFIGURACOES_ORDEM_SERVICO CONFIGURACOES_ORDEM_SERVICO WITH (NOLOCK) ");
                strSql.Append("    ON ORDEM_SERVICO.CD_FILIAL = CONFIGURACOES_ORDEM_SERVICO.CD_FILIAL ");
                // Filtering on the header's CD_ORDEM gives the same set as filtering on the item's
                // CD_ORDEM, because the inner JOIN matches on that column.
                strSql.Append(string.Format("WHERE ORDEM_SERVICO.CD_ORDEM = {0}", codigoLancamento));

                return repositorio.BuscarTodosPorQuery<LancamentoItem>(strSql.ToString());
            }
        }
    }
}
