/*
 * Tracks tax calculation for API orders: status and error text per order code, a list of orders to
 * calculate, and an async update that takes the order codes split into successes and failures.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Enumeradores;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Contract of <see cref="ProcessamentoPedidosApiEmpresarialServico"/>, handed out by the IoC kernel.
    /// </summary>
    public interface IProcessamentoPedidosApiEmpresarialServico : IAutoInjecao
    {
        ServicoResposta<EStatusCalculoImpostoPedidoApiEmpresarial> ObterStatusProcessamentoImpostos(int codigoPedido);

        ServicoResposta<string> ObterMensagemErroProcessamento(int codigoPedido);

        Task<ServicoResposta<List<ObterPedidosCalculoImpostoRetornoDto>>> ObterPedidosCalculoImpostoAsync();

        /// <summary>
        /// Returns a bare Task, with no ServicoResposta.
        /// </summary>
        Task AtualizarPedidosAsync(List<int> listaCodigosPedidosSucesso, List<int> listaCodigosPedidosFalha);
    }
}
