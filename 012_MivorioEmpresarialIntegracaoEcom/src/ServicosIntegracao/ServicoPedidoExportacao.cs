/*
 * Shared base for services that push local order changes to the e-commerce platform and turn
 * failures into LogErro entries. A derived service gets the codes of orders to retry from
 * BuscarCodigoPedidosLogsPorErro, and it builds a new log entry for each order that fails again
 * with GerarLog, tagged with the current service.
 */
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using System.Linq;
using System.Collections.Generic;
using Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores;
using Mivorio.Ecommerce.Entidades;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public abstract class ServicoPedidoExportacao : ServicoPedidoExportacaoBase
    {
        protected ServicoPedidoExportacao(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario)
        {
        }

        protected ServicoPedidoExportacao(IRepositorioBase repositorioBase, 
                                              int codigoEmpresa, int codigoFilial, int codigoUsuario) : base(repositorioBase,
                                                                                                              codigoEmpresa, 
                                                                                                              codigoFilial, 
                                                                                                              codigoUsuario)
        {
        }

        /// <summary>
        /// Reads the log entries for the given error, deletes them, then returns the order codes
        /// they pointed to. Because the deletion happens before the retry, an order that fails
        /// again needs a fresh entry from GerarLog. With no entries it returns an empty list and
        /// deletes nothing.
        /// </summary>
        protected List<long> BuscarCodigoPedidosLogsPorErro(Erro erro)
        {
            var logsErro = BuscarCodigosLogPorErro(erro);

            if (!logsErro.Any())
                return new List<long>();

            ExcluirRegistrosLogs(logsErro.Select(x => x.Codigo).ToList());
            return logsErro.Select(x => x.CodigoRegistro).ToList();
        }

        /// <summary>
        /// int.Parse throws on a non-numeric code, so callers must pass the order number as digits.
        /// Erro and Message come from the exception, and Origem is always LogOrigem.Sistema.
        /// </summary>
        protected LogErro GerarLog(string codigoPedido, ExcecaoEcommerce erro)
        {
            return new LogErro()
            {
                CodigoRegistro = int.Parse(codigoPedido),
                Erro = erro.Erro,
                Retorno = erro.Message,                
                TipoServico = _servicoAtual,
                Origem = (int)LogOrigem.Sistema
            };
        }
    }
}
