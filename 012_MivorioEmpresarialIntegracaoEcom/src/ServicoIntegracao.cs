/*
 * Runs the e-commerce synchronization for one company branch in fixed groups: products
 * (categories, brands, products, images), stock, prices and orders. Each group creates its
 * services one after another through reflection and hands every one the same branch configuration
 * object. After the last service in a group finishes, it stamps that group's last-integration date
 * on the configuration and saves it. Each service reads its starting date when it is built, so all
 * services in a group see the date of the previous run, not of this one. An exception from any
 * service stops the group before the date is saved.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.Entidades;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.IntegracaoEcommerce
{
    public class ServicoIntegracao
    {
        #region Propriedades
        private readonly IRepositorioBase _repostorioBase;
        private readonly int _codigoUsuario;
        private readonly ConfiguracaoPedido _configuracaoFilial;
        private readonly FaturamentoRepositorio _repositorioFaturamento;
        #endregion

        #region Construtores
        public ServicoIntegracao(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
        {
            _repostorioBase = repositorioBase;
            _codigoUsuario = codigoUsuario;
            _configuracaoFilial = configuracaoFilial;
            _repositorioFaturamento = new FaturamentoRepositorio(repositorioBase);
        }

        /// <summary>
        /// Loads the branch configuration from the billing repository for the given company and
        /// branch, then hands off to the main constructor.
        /// </summary>
        public ServicoIntegracao(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : this(repositorioBase, new FaturamentoRepositorio(repositorioBase).ObterConfiguracoesPedido(codigoEmpresa, codigoFilial), codigoUsuario) { }
        #endregion

        #region Metodos

        /// <summary>
        /// T needs a public constructor taking (IRepositorioBase, ConfiguracaoPedido, int), or
        /// CreateInstance throws. The boolean result of the run is not read, so failures show only
        /// through the error log.
        /// </summary>
        private void ExecutarIntegracao<T>() where T : ServicoBase
        {
            var integracao = (T)System.Activator.CreateInstance(typeof(T), _repostorioBase, _configuracaoFilial, _codigoUsuario);
            integracao.ExecutarIntegracao(OpcaoIntegracao.Completa);
        }

        private void AtualizarConfiguracaoFilial()
        {
            _repositorioFaturamento.AlterarConfiguracaoPedido(_configuracaoFilial);
        }
        #endregion

        #region Integração Produtos

        public void IntegrarProdutos()
        {
            // The order is fixed: categories and brands run before products, and both image
            // services run after them.
            ExecutarIntegracao<ServicoCategoria>();
            ExecutarIntegracao<ServicoMarca>();
            ExecutarIntegracao<ServicoProduto>();
            ExecutarIntegracao<ServicoImagemProduto>();
            ExecutarIntegracao<ServicoImagemProdutoExportacao>();

            _configuracaoFilial.DataUltimaIntegracaoProdutoEcommerce = System.DateTime.Now;
            AtualizarConfiguracaoFilial();
        }
        #endregion

        #region Integração Estoque

        public void IntegrarEstoque()
        {
            ExecutarIntegracao<ServicoEstoque>();

            _configuracaoFilial.DataUltimaIntegracaoEstoqueEcommerce = System.DateTime.Now;
            AtualizarConfiguracaoFilial();
        }
        #endregion

        #region Integração Preço

        public void IntegrarPrecos()
        {
            ExecutarIntegracao<ServicoPreco>();

            _configuracaoFilial.DataUltimaIntegracaoPrecoEcommerce = System.DateTime.Now;
            AtualizarConfiguracaoFilial();
        }
        #endregion

        #region Integração Pedido
        public void IntegrarPedidos()
        {
            ExecutarIntegracao<ServicoPedido>();
            ExecutarIntegracao<ServicoPedidoExportacaoFaturamento>();
            ExecutarIntegracao<ServicoPedidoExportacaoCancelamento>();
            ExecutarIntegracao<ServicoPedidoExportacaoRastreamento>();
            ExecutarIntegracao<ServicoPedidoExportacaoEntrega>();

            _configuracaoFilial.DataUltimaIntegracaoPedidoEcommerce = System.DateTime.Now;
            AtualizarConfiguracaoFilial();
        }
        #endregion
    }
}
