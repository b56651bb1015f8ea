/*
 * Returns the items of a list of orders asynchronously through a ServicoResposta, answering an
 * empty request with an empty list.
 */
#region [ Using ]

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

#endregion

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class NovoPedidoServico : AbstractServico, INovoPedidoServico, IAutoInjecao
    {
        private readonly INovoPedidoRepositorio _novoPedidoRepositorio;
       
        /// <summary>
        /// Uses the parameterless base constructor, so Contexto and Mapper stay null here.
        /// </summary>
        public NovoPedidoServico(INovoPedidoRepositorio novoPedidoRepositorio)
        {
            this._novoPedidoRepositorio = novoPedidoRepositorio;
        }

        public async Task<ServicoResposta<List<PedidoItem>>> ObterItensPedidosAsync(List<int> listaCodigosPedidos)
        {
            // An empty list returns a successful response without calling the repository. The list
            // must not be null, since Any throws on null.
            if (!listaCodigosPedidos.Any())
                return Response(new List<PedidoItem>());

            return Response(await this._novoPedidoRepositorio.ObterItensAsync(listaCodigosPedidos));
        }
    }
}
