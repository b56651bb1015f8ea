/*
 * Sends a payment order for a billing entry's invoice to the Stone API and records it locally as a
 * card payment, and closes or cancels the Stone orders tied to an entry. EnvioPedidoPagamento
 * loads the invoice and customer, builds the order with the base-class builders, and sends it with
 * the decrypted token. It then calls FinalizarTransacaoStone, which first creates the payment and
 * then its card detail, linked by the new payment code. Every member relies on fields set by the
 * base constructor, and _pagamentoLancamentoServico exists only when the entry code was positive.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.IntegracaoStone.Entidades.Pedido;
using Mivorio.TEF.Entidades.Base;
using System;

namespace Mivorio.Empresarial.Negocios.Integracoes.Stone
{
    public class IntegracaoStoneServico : IntegracaoStoneServicoBase
    {
        public IntegracaoStoneServico(int codigoEmpresa, int codigoFilial, IRepositorioBase repositorioBase, int codigoLancamento, int codigoUsuario, OrigemPagamento origem) : base(codigoEmpresa, codigoFilial, repositorioBase, codigoLancamento, codigoUsuario, origem) { }

        /// <summary>
        /// Builds the payment from the transaction amount and the invoice's payment form, and
        /// returns the int from AdicionarNovoPagamento, which the caller uses as the payment code.
        /// </summary>
        private int CadastrarPagamento(DadosTransacao dadosTransacao, NotaFiscal notaFiscal)
        {
            return _pagamentoLancamentoServico.AdicionarNovoPagamento(RetornarPagamento(dadosTransacao, notaFiscal, _codigoUsuario, _codigoLancamento));
        }

        /// <summary>
        /// The payment must be stored first, because the card record needs its code both as an
        /// argument and inside the built object.
        /// </summary>
        private int FinalizarTransacaoStone(DadosTransacao dadosTransacao, NotaFiscal notaFiscal, string codigoIdPagamentoStone)
        {
            int codigoPagamento = CadastrarPagamento(dadosTransacao, notaFiscal);

            _pagamentoLancamentoServico.AdicionarNovoPagamentoCartao(codigoPagamento, RetornarPagamentoCartao(dadosTransacao, codigoIdPagamentoStone, codigoPagamento, _codigoUsuario));

            return codigoPagamento;
        }


        /// <summary>
        /// Looks the card record up under the billing origin; the caller filters on a null result.
        /// </summary>
        private Mivorio.Empresarial.Entities.Financeiro.Cartoes.IPagamentoCartao BuscarPagamentoCartao(int codigoPagamento)
        {
            return _faturamentoRepositorio.BuscarPagamentoCartao(OrigemPagamento.Faturamento, codigoPagamento);
        }

        /// <summary>
        /// If the API returns no order, an empty string is stored as the Stone id and the local
        /// payment is still recorded.
        /// </summary>
        public int EnvioPedidoPagamento(DadosTransacao dadosTransacao, Boolean pos)
        {
            NotaFiscal notaFiscal = _faturamentoRepositorio.ObterNotaFiscal(_codigoLancamento);

            RetornoPedido pedido = _apiStone.EnviarPedido(
                objeto: PopularPedido(notaFiscal, dadosTransacao, _entidadeRepositorio.ObterEntidade(notaFiscal.CodigoEntidade), pos), 
                _tokenAcesso);

            return FinalizarTransacaoStone(dadosTransacao, notaFiscal, pedido != null ? pedido.Id : "");
        }

        /// <summary>
        /// Takes the entry's credit/debit card payments that have a card record. For each one, it
        /// cancels the Stone order when an id is stored, then updates the webhook state with false.
        /// </summary>
        public void FechamentoPedidos(int codigoLancamento)
        {
            Mivorio.Empresarial.Entities.Faturamento.Enumeradores.TipoPagamento tipo = Mivorio.Empresarial.Entities.Faturamento.Enumeradores.TipoPagamento.CartaoCreditoDebito;
            _faturamentoRepositorio.BuscarPagamentos(OrigemPagamento.Faturamento, tipo, codigoLancamento).FindAll(x => BuscarPagamentoCartao(x.Codigo) != null).ForEach(x =>
                    {

                        if(BuscarPagamentoCartao(x.Codigo).CodigoIdPagamentoStone != null)
                        {
                            _apiStone.FechamentoPedido(_tokenAcesso, BuscarPagamentoCartao(x.Codigo).CodigoIdPagamentoStone, new { idStatus = "canceled" });
                        }

                        _integracaoStoneWebHookServico.AtualizarWebHookStoneEmpresarial(x.Codigo, false);
                    });
        }
        /// <summary>
        /// The PDV path closes one order, whose id comes from the webhook lookup, and sends a null
        /// body instead of a cancel status.
        /// </summary>
        public void FechamentoPedidosPDV(int codigoLancamento)
        {
            var codigoIDFechamentoStone = _faturamentoRepositorio.BuscarCodigoWebHookStonePDV(codigoLancamento);
            if(codigoIDFechamentoStone != null)
            {
                _apiStone.FechamentoPedido(_tokenAcesso, codigoIDFechamentoStone, null);
            }
        }

        /// <summary>
        /// Sends the activation key, the built activation body and AmkAtivacao from the company's
        /// billing configuration.
        /// </summary>
        public void AtivacaoContaStone()
        {
            _apiStone.AtivacaoContaStone(
                    _tokenAcesso,
                    _faturamentoConfiguracao.ChaveAtivacao,
                    PopularAtivacaoConta(_faturamentoConfiguracao),
                    _faturamentoConfiguracao.AmkAtivacao
                );
        }
    }
}
