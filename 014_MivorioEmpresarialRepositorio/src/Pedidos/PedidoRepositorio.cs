/*
 * Reads order data with SQL built by string formatting and run on the shared
 * RepositorioBaseEmpresarial instance. The data covers the company and branch order configuration,
 * item quantities summed per order, material and lot, and the total pending quantity of a
 * material. The item queries share the same column aliases so their rows map onto ItemLancamento
 * or PedidoItem.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Mapper;
using System.Collections.Generic;
using System.Text;
using PedidoStatus = Mivorio.Empresarial.Entities.StatusPedido;

namespace Mivorio.Empresarial.Repositorio.Pedidos
{
    public class PedidoRepositorio
    {
        /// <summary>
        /// Appends the company and branch filter to GeradorSql's generated select for
        /// ConfiguracaoPedido.
        /// </summary>
        public ConfiguracaoPedido ObterConfiguracaoPedidos(int codigoEmpresa, int codigoFilial)
        {
            var geradorSql = new GeradorSql();
            var sql = new StringBuilder();

            sql.AppendLine(geradorSql.GerarSqlSelecaoControles<ConfiguracaoPedido>());
            sql.AppendLine(string.Format("WHERE CD_EMPRESA = {0}", codigoEmpresa));
            sql.AppendLine(string.Format("    AND CD_FILIAL = {0}", codigoFilial));

            return RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<ConfiguracaoPedido>(sql.ToString());
        }

        /// <summary>
        /// Sums the quantities of one material in one order per lot. Items without a lot report lot
        /// 0. For example, lot 2 items of 3 and 4 plus a lotless item of 1 give the groups (lot 2,
        /// 7) and (lot 0, 1).
        /// </summary>
        public ItemLancamento ObterMaterialLancamentoAgrupadoPorLote(int codigoPedido, int codigoMaterial)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT CD_PEDIDO AS CodigoLancamento, CD_MATERIAL as CodigoMaterial, ISNULL(CD_LOTE, 0) as CodigoLote, SUM(NR_QUANTIDADE) AS Quantidade");
            query.AppendLine(string.Format("FROM TBL_PEDIDOS_ITENS WHERE CD_PEDIDO = {0}", codigoPedido));
            query.AppendLine(string.Format("    AND CD_MATERIAL = {0}", codigoMaterial));
            query.AppendLine("GROUP BY CD_PEDIDO, CD_MATERIAL, CD_LOTE");

            return RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<ItemLancamento>(query.ToString());
        }

        /// <summary>
        /// Same grouping as above, but over every material of the order.
        /// </summary>
        public IEnumerable<PedidoItem> ObterItensPedido(int codigoPedido)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT CD_PEDIDO AS CodigoLancamento, CD_MATERIAL as CodigoMaterial, ISNULL(CD_LOTE, 0) as CodigoLote, SUM(NR_QUANTIDADE) AS Quantidade");
            query.AppendLine(string.Format("FROM TBL_PEDIDOS_ITENS WHERE CD_PEDIDO = {0}", codigoPedido));
            query.AppendLine("GROUP BY CD_PEDIDO, CD_MATERIAL, CD_LOTE");

            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<PedidoItem>(query.ToString());
        }

        /// <summary>
        /// Covers every order. Only item rows whose own CD_STATUS is pending are selected, still
        /// grouped by order, material and lot.
        /// </summary>
        public IEnumerable<PedidoItem> ObterItensNotasPendenteAgrupadoPorLote()
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT CD_PEDIDO AS CodigoLancamento, CD_MATERIAL as CodigoMaterial, ISNULL(CD_LOTE, 0) as CodigoLote, SUM(NR_QUANTIDADE) AS Quantidade");
            // The enum is cast to int because string.Format would otherwise write the member name
            // instead of its numeric value.
            query.AppendLine(string.Format("FROM TBL_PEDIDOS_ITENS WHERE CD_STATUS = {0}", (int)PedidoStatus.Pendente));
            query.AppendLine("GROUP BY CD_PEDIDO, CD_MATERIAL, CD_LOTE");

            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<PedidoItem>(query.ToString());
        }

        /// <summary>
        /// Totals the pending quantity of a material for a company and branch. The join supplies
        /// the order header, whose company and branch columns do the filtering.
        /// </summary>
        public decimal BuscarTotalItensPendentes(int codigoMaterial, int codigoEmpresa, int codigoFilial)
        {
            var query = new StringBuilder();
            // ISNULL makes the sum 0 when no pending items match, so the decimal result is 0
            // rather than null.
            query.AppendLine("SELECT ISNULL(SUM(TBL_PEDIDOS_ITENS.NR_QUANTIDADE), 0) AS Quantidade");
            query.AppendLine("FROM TBL_PEDIDOS");
            query.AppendLine("JOIN TBL_PEDIDOS_ITENS");
            query.AppendLine("    ON TBL_PEDIDOS.CD_PEDIDO = TBL_PEDIDOS_ITENS.CD_PEDIDO");
            query.AppendLine(string.Format("WHERE CD_STATUS = {0}", (int)PedidoStatus.Pendente));
            query.AppendLine(string.Format("    AND CD_MATERIAL = {0}", codigoMaterial));
            query.AppendLine(string.Format("    AND TBL_PEDIDOS.CD_EMPRESA = {0}", codigoEmpresa));
            query.AppendLine(string.Format("    AND TBL_PEDIDOS.CD_FILIAL = {0}", codigoFilial));

            return RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<decimal>(query.ToString());
        }
    }
}
