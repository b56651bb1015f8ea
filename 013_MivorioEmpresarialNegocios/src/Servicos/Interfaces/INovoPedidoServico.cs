using System.Collections.Generic;
using System.Threading.Tasks;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="NovoPedidoServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface INovoPedidoServico : IAutoInjecao
    {
        Task<ServicoResposta<List<PedidoItem>>> ObterItensPedidosAsync(List<int> listaCodigosPedidos);
    }
}
