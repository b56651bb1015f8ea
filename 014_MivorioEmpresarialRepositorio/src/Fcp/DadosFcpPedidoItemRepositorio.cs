/*
 * Writes the FCP rate and value for one item of a pedido and then brings the pedido back in line,
 * all from the constructor. It updates the item and runs SP_TOTAL_PEDIDOS. Unless cabecalho is
 * true, it also runs SP_CALCULA_VOLUMES_PEDIDOS. Last, it stores the sum of the items' ValorFcpSt
 * in the pedido's ValorFcpSubstituicao. The item update comes first so both the procedures and the
 * closing sum see the new values.
 */
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Fcp
{
    public class DadosFcpPedidoItemRepositorio
    {
        private readonly BancoContextoBase _contexto;

        public DadosFcpPedidoItemRepositorio(BancoContextoBase bancoContexto, int codigoLancamento, int codigoItem, int codigoEmpresa, decimal aliquotaFcp, decimal valorFcp, decimal aliquotaFcpSt, decimal valorFcpSt, bool cabecalho = false)
        {
            _contexto = bancoContexto;
            // A missing item matches no row and updates nothing, without error; the procedures and
            // total still run.
            AlterarValoresFcpPedidoItem(codigoLancamento, codigoItem, aliquotaFcp, valorFcp, aliquotaFcpSt, valorFcpSt);

            ExecutarProcedure("SP_TOTAL_PEDIDOS", new DataParameter("@CD_PEDIDO", codigoLancamento));
            if (!cabecalho)
            {
                ExecutarProcedure("SP_CALCULA_VOLUMES_PEDIDOS", new DataParameter("@CD_PEDIDO", codigoLancamento), new DataParameter("@CD_EMPRESA", codigoEmpresa));
            }

            // Runs after both procedures, so the pedido's ValorFcpSubstituicao ends as the item
            // sum whatever they wrote to it.
            AlterarTotaisFcpPedido(codigoLancamento);
        }

        private void AlterarValoresFcpPedidoItem(int codigoLancamento, int codigoItem, decimal aliquotaFcp, decimal valorFcp, decimal aliquotaFcpSt, decimal valorFcpSt)
        {
           // valorFcp goes into ValorFcpIcms and valorFcpSt into ValorFcpSt, names that differ
           // from both the parameters and the header column.
           _contexto.PedidosItens.Where(w => w.CodigoPedido == codigoLancamento && w.CodigoItem == codigoItem)
                                  .Set(w => w.AliquotaFcp, aliquotaFcp)
                                  .Set(w => w.ValorFcpIcms, valorFcp)
                                  .Set(w => w.AliquotaFcpSt, aliquotaFcpSt)
                                  .Set(w => w.ValorFcpSt, valorFcpSt)
                                  .Update();
        }

        private void AlterarTotaisFcpPedido(int codigoLancamento)
        {
            // The total comes from a separate SELECT evaluated as a method argument before this
            // UPDATE runs; the item column ValorFcpSt feeds the header column
            // ValorFcpSubstituicao.
            _contexto.Pedidos.Where(w => w.Codigo == codigoLancamento)
                             .Set(w => w.ValorFcpSubstituicao, BuscarTotalFcpStPedidoItens(codigoLancamento))
                             .Update();
        }

        private decimal BuscarTotalFcpStPedidoItens(int codigoLancamento)
        {
            return _contexto.PedidosItens.Where(w => w.CodigoPedido == codigoLancamento)
                                         .Select(w => w.ValorFcpSt).Sum();
        }

        private void ExecutarProcedure(string procedure, params DataParameter[] parametros)
        {
            _contexto.ExecuteProcedure(procedure, parametros);
        }
    }
}
