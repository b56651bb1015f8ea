/*
 * Runs one branch's ecommerce synchronization as a fixed sequence of services, throttled by the
 * configured interval. When a pass is due, ExcutarIntegracoes runs categories, products, prices,
 * images, stock and brands, then the order services, and records when it finished. Each service is
 * built from the shared repository, company, branch and user. An exception from any service ends
 * the pass there and leaves the last-run time unchanged, so the next due call starts again from
 * categories.
 */
using System;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;

namespace Mivorio.Empresarial.IntegracaoEcommerce.IntegracaoAutomatizada
{
    public class IntegracaoAutomatizadaFilial
    {
        /// <summary>
        /// When set, this client replaces each service's own API client; when null, each service
        /// keeps the client it built.
        /// </summary>
        public IIntegradorApi ApiEcommerce { get; set; }

        private readonly string _sessao;
        private readonly IRepositorioBase _repositorioBase;
        private readonly int _codigoUsuario;
        private readonly ConfiguracaoPedido _configuracao;
        /// <summary>
        /// Null until the first pass that completes without an exception.
        /// </summary>
        private DateTime? _dataUltimaIntegracao;

        public IntegracaoAutomatizadaFilial(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracao, int codigoUsuario, string sessao)
        {
            _repositorioBase = repositorioBase;
            _sessao = sessao;
            _codigoUsuario = codigoUsuario;
            _configuracao = configuracao;
        }

        /// <summary>
        /// The order services run in the listed sequence; an exception in one skips those after it.
        /// </summary>
        private void IntegrarPedido()
        {
            ExecutarIntegracao(new ServicoPedido(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
            ExecutarIntegracao(new ServicoPedidoExportacaoFaturamento(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
            ExecutarIntegracao(new ServicoPedidoExportacaoRastreamento(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
            ExecutarIntegracao(new ServicoPedidoExportacaoEntrega(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
            ExecutarIntegracao(new ServicoPedidoExportacaoCancelamento(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
        }

        private void ExecutarIntegracao(ServicoBase servico)
        {
            servico.ApiEcommerce = ApiEcommerce ?? servico.ApiEcommerce;
            servico.ExecutarIntegracao(OpcaoIntegracao.Completa);
        }

        public void ExcutarIntegracoes()
        {
            // The test is strictly greater than. With an interval of 30, a pass that ended 30
            // minutes ago does not rerun, while one that ended 31 minutes ago does. The first call
            // always runs.
            if (_dataUltimaIntegracao == null || DateTime.Now.Subtract((DateTime)_dataUltimaIntegracao).TotalMinutes > (int)_configuracao.IntervalorIntegracao)
            {
                ExecutarIntegracao(new ServicoCategoria(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
                ExecutarIntegracao(new ServicoProduto(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
                ExecutarIntegracao(new ServicoPreco(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
                ExecutarIntegracao(new ServicoImagemProduto(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
                ExecutarIntegracao(new ServicoEstoque(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
                ExecutarIntegracao(new ServicoMarca(_repositorioBase, _configuracao.CodigoEmpresa, _configuracao.CodigoFilial, _codigoUsuario));
                IntegrarPedido();
                // Stamped after the pass ends, so the interval is counted from completion rather
                // than from start.
                _dataUltimaIntegracao = DateTime.Now;
            }
        }
    }
}
