/*
 * Declares Pedido reads: an EStatusCalculoImpostoPedidoApiEmpresarial value for one order code, a
 * Pedido found by integer tipoPedido, and two Task-returning reads that callers must await, one
 * listing Pedido records, one listing PedidoItem rows for given order codes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Enumeradores;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface INovoPedidoRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        EStatusCalculoImpostoPedidoApiEmpresarial ObterStatusProcessamentoImpostosApiEmpresarial(int codigoPedido);
        Task<List<Pedido>> ObterRegistrosCalculoImpostoApiEmpresarialAsync();
        Task<List<PedidoItem>> ObterItensAsync(List<int> listaCodigosPedidos);
        Pedido ObterPedidoPorTipoPedido(int tipoPedido);
    }
}
