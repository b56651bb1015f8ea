/*
 * PDV counterpart of the billing Stone integration, working on multiple-payment rows of a sale
 * instead of invoice payments. EnvioPedidoPagamentoPdv sends an order for the sale and saves the
 * returned Stone id on the given row. FechamentoPedidos and ImprimirNotaFiscal then act on every
 * row of a sale that has an id. The insert and update methods pass rows straight to the PDV
 * repository.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.PDV;
using Mivorio.Empresarial.IntegracaoStone.Api;
using Mivorio.Empresarial.IntegracaoStone.Entidades.Conta;
using Mivorio.Empresarial.IntegracaoStone.Entidades.Pedido;
using Mivorio.TEF.Entidades.Base;
using System;

namespace Mivorio.Empresarial.Negocios.Integracoes.Stone.Pdv
{
    public class IntegracaoStonePdvServico : IntegracaoStonePdvServicoBase
    {
        public IntegracaoStonePdvServico(int codigoEmpresa, int codigoFilial, IRepositorioBase repositorioBase, int codigoLancamento, int codigoUsuario) : base(codigoEmpresa, codigoFilial, repositorioBase, codigoLancamento, codigoUsuario) {}

        /// <summary>
        /// Persists the row exactly as given.
        /// </summary>
        private void FinalizarTransacaoStone(PdvFormasPagamentoMultiplas pdvFormasPagamentoMultiplas)
        {
            _pdvRepositorio.AtualizarEntidade(pdvFormasPagamentoMultiplas);
        }

        /// <summary>
        /// pedido.Id is read without a null check, so an empty API reply throws before the row is
        /// saved.
        /// </summary>
        public void EnvioPedidoPagamentoPdv(DadosTransacao dadosTransacao, PdvFormasPagamentoMultiplas pdvFormasPagamentoMultiplas, Boolean pos)
        {
            Entities.PDV.Pdv venda = _pdvRepositorio.ObterPdv(_codigoLancamento);

            RetornoPedido pedido = _apiStone.EnviarPedido(
                objeto: PopularPedido(venda, dadosTransacao, _entidadeRepositorio.ObterEntidade(venda.CodigoEntidade), pos),
                _tokenAcesso);

            pdvFormasPagamentoMultiplas.CodigoIdPagamentoStone = pedido.Id;
            _pdvRepositorio.AtualizarEntidade(pdvFormasPagamentoMultiplas);
        }

        /// <summary>
        /// Rows without a Stone id are skipped. With cancelamento set, each order gets the canceled
        /// status; otherwise it is closed with a null body.
        /// </summary>
        public void FechamentoPedidos(int codigoLancamento, bool cancelamento = false)
        {
            _pdvRepositorio.BuscaMultiplasFormasPagamento(codigoLancamento).FindAll(x => x.CodigoIdPagamentoStone != null).ForEach(x =>
            {
                _apiStone.FechamentoPedido(_tokenAcesso, x.CodigoIdPagamentoStone, cancelamento ? new { idStatus = "canceled" } : null);
            });
        }

        /// <summary>
        /// Sends the same NFC-e print payload to each Stone order of the sale.
        /// </summary>
        public void ImprimirNotaFiscal(int codigoLancamento)
        {
            _pdvRepositorio.BuscaMultiplasFormasPagamento(codigoLancamento).FindAll(x => x.CodigoIdPagamentoStone != null).ForEach(x =>
            {
                _apiStone.ImprimirNotaFiscal(_tokenAcesso, x.CodigoIdPagamentoStone, PopularImpressaoNFCe());
            });
        }

        /// <summary>
        /// Returns the row the repository hands back, not the argument.
        /// </summary>
        public PdvFormasPagamentoMultiplas InserirPagamentoMultiplasFormas(PdvFormasPagamentoMultiplas pdvFormasPagamentoMultiplas)
        {
            return _pdvRepositorio.InserirPdvFormasPagamentoMultiplas(pdvFormasPagamentoMultiplas);
        }
        public void AtualizarPagamentoMultiplasFormas(PdvFormasPagamentoMultiplas pdvFormasPagamentoMultiplas)
        {
            _pdvRepositorio.AtualizarPdvFormasPagamentoMultiplas(pdvFormasPagamentoMultiplas);
        }
    }
}
