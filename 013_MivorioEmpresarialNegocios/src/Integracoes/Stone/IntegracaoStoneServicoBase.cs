/*
 * Holds the shared state and payload builders for Stone integration on billing entries. The
 * constructor creates the repositories and webhook service, loads the billing configuration for
 * the company and branch, and deciphers the stored Stone key into the access token. It creates the
 * payment service only for a positive entry code. The builders turn an invoice, transaction data
 * and customer entity into Stone order objects (customer, a single item, POI payment settings,
 * metadata), and turn the configuration into the account-activation payload. Derived services send
 * these through _apiStone.
 */
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.IntegracaoStone.Api;
using Mivorio.Empresarial.IntegracaoStone.Entidades.Conta;
using Mivorio.Empresarial.IntegracaoStone.Entidades.Pedido;
using Mivorio.Empresarial.Negocios.Configuracoes;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Negocios.Integracoes.Stone.Empresarial;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.TEF.Entidades.Base;
using System;
using System.Collections.Generic;
using System.Security.Policy;

namespace Mivorio.Empresarial.Negocios.Integracoes.Stone
{
    public class IntegracaoStoneServicoBase
    {
        #region Objetos

        /// <summary>
        /// Null when no Stone key is configured; it is passed unchanged to every API call.
        /// </summary>
        protected readonly string _tokenAcesso;
        protected readonly ApiStone _apiStone;
        protected readonly int _codigoUsuario;
        protected readonly int _codigoLancamento;
        protected readonly FaturamentoRepositorio _faturamentoRepositorio;
        /// <summary>
        /// Null when the constructor received an entry code of zero or less.
        /// </summary>
        protected readonly PagamentoLancamentoServico _pagamentoLancamentoServico;
        protected readonly EntidadeRepositorio _entidadeRepositorio;
        protected readonly CriptografiaServico _criptografiaServico;
        protected readonly FaturamentoConfiguracao _faturamentoConfiguracao;
        /// <summary>
        /// Not readonly, unlike the other dependencies.
        /// </summary>
        protected IntegracaoStoneWebHookServico _integracaoStoneWebHookServico;


        #endregion

        public IntegracaoStoneServicoBase(int codigoEmpresa, int codigoFilial, IRepositorioBase repositorioBase, int codigoLancamento, int codigoUsuario, OrigemPagamento origem)
        {
            _entidadeRepositorio = new EntidadeRepositorio(repositorioBase);
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorioBase);
            _integracaoStoneWebHookServico = new IntegracaoStoneWebHookServico(codigoEmpresa, codigoFilial, repositorioBase);
            _criptografiaServico = new CriptografiaServico();
            // The configuration must be loaded before the token line, which reads its key.
            _faturamentoConfiguracao = _faturamentoRepositorio.ObterConfiguracoesNotasFaturamento(codigoEmpresa, codigoFilial);
            // A null or empty key gives a null token; otherwise the stored value is deciphered.
            _tokenAcesso = string.IsNullOrEmpty(_faturamentoConfiguracao.CodigoChaveStone) || _faturamentoConfiguracao.CodigoChaveStone == null ? null : _criptografiaServico.Decifra(_faturamentoConfiguracao.CodigoChaveStone);

            // A code of zero or less means there is no entry to pay, as in activation-only use.
            if(codigoLancamento> 0)
            {
                _pagamentoLancamentoServico = new PagamentoLancamentoServico(origem, Entities.Faturamento.Enumeradores.TipoPagamento.CartaoCreditoDebito, codigoLancamento);
            }

            _apiStone = new ApiStone();
            _codigoUsuario = codigoUsuario;
            _codigoLancamento = codigoLancamento;
        }

        /// <summary>
        /// Payment type is fixed to Cartao with ValorMoeda 0, both dates set to now and the header
        /// payment form flag off. Only the amount and the payment form come from the inputs.
        /// </summary>
        protected Pagamento RetornarPagamento(DadosTransacao dadosTransacao, NotaFiscal notaFiscal, int codigoUsuario, int codigoLacamento)
        {
            Pagamento pagamento = new Pagamento
            {
                CodigoFormaPagamento = notaFiscal.CodigoFormaPagamento,
                CodigoLancamento = codigoLacamento,
                CodigoUsuarioAtualizou = codigoUsuario,
                CodigoUsuario = codigoUsuario,
                TipoPagamento = Entities.Faturamento.Enumeradores.TipoPagamento.Cartao,
                Valor = dadosTransacao.Valor,
                ValorMoeda = 0,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                UtilizouFormaPagamentoCabecalho = false
            };

            return pagamento;
        }

        /// <summary>
        /// Both Nsu and NsuHost take the transaction's NsuHost. TipoPagamentoCartao is always
        /// Debito, while TipoCartao follows TransacaoCredito, so credit versus debit is carried by
        /// TipoCartao.
        /// </summary>
        protected PagamentoCartao RetornarPagamentoCartao(DadosTransacao dadosTransacao, string codigoIdPagamentoStone, int codigoPagamento, int codigoUsuario)
        {
            return new PagamentoCartao
            {
                CodigoPagamento = codigoPagamento,
                CodigoUsuario = codigoUsuario,
                Bandeira = "",
                CodigoUsuarioAtualizo = codigoUsuario,
                DataAtualizacao = DateTime.Now,
                Nome = "",
                DataCadastro = DateTime.Now,
                Nsu = dadosTransacao.NsuHost,
                NsuHost = dadosTransacao.NsuHost,
                NumeroCartao = null,
                TipoPagamentoCartao = TipoPagamentoCartao.Debito,
                ReciboOperadora = "",
                NumeroParcelas = dadosTransacao.QuantidadeParcelas,
                TipoCartao = dadosTransacao.TransacaoCredito ? Mivorio.Empresarial.Entities.Financeiro.Enumeradores.TipoCartao.Credito : Mivorio.Empresarial.Entities.Financeiro.Enumeradores.TipoCartao.Debito,
                CodigoIdPagamentoStone = codigoIdPagamentoStone
            };
        }

        /// <summary>
        /// Only the email and name of the entity are sent.
        /// </summary>
        protected Cliente PopularCliente(Entidade entidade)
        {
            return new Cliente
            {
                Email = entidade.Email,
                Nome = entidade.Nome
            };
        }

        /// <summary>
        /// The whole invoice becomes one item of quantity 1. Its label depends on which totals are
        /// positive: services and materials both, services only, or otherwise items. The amount is
        /// sent in cents, so a Valor of 150.75 becomes 15075.
        /// </summary>
        protected List<Item> PopularItensPedido(NotaFiscal notaFiscal, DadosTransacao dadosTransacao)
        {
            return new List<Item>
            {
                new Item
                {
                    Descricao = notaFiscal.ValorServicos > 0 && notaFiscal.ValorMateriais > 0 ? 
                        $"Itens e Serviços NF Lcto: {notaFiscal.Codigo}" : 
                        notaFiscal.ValorServicos > 0 ?
                            $"Serviços NF Lcto: {notaFiscal.Codigo}" :
                            $"Itens NF Lcto: {notaFiscal.Codigo}",
                    Quantidade = 1,
                    Resultado = Convert.ToInt64(Math.Round(dadosTransacao.Valor * 100))
                }
            };
        }

        /// <summary>
        /// One terminal serial is wrapped in an array. Receipt printing is off, the display name
        /// shows the code passed in, and Visivel is the string "true", not a boolean.
        /// </summary>
        protected PagamentoPOI PopularPagamentoPOI(string codigoTerminal, DadosTransacao dadosTransacao, int codigoLancamento)
        {
            PagamentoPOI pagamentoPOI = new PagamentoPOI();

            pagamentoPOI.NumeroSerialDispositivo = new string[] { codigoTerminal };
            pagamentoPOI.ImprimirPedidoRecibo = false;
            pagamentoPOI.NomeExibicao = $"Lcto : {codigoLancamento}";
            pagamentoPOI.POIConfiguracao = PopularPagamentoPOIConfiguracao(dadosTransacao);
            pagamentoPOI.Visivel = "true";

            return pagamentoPOI;
        }

        /// <summary>
        /// Pix is tested first, so it wins even if the credit flag is also set. Credit uses
        /// merchant installments; debit and pix use issuer.
        /// </summary>
        protected PagamentoPOIConfiguracao PopularPagamentoPOIConfiguracao(DadosTransacao dadosTransacao)
        {
            return new PagamentoPOIConfiguracao
            {
                QuantidadeParcelas = dadosTransacao.QuantidadeParcelas,
                Tipo = dadosTransacao.TransacaoPix ? "pix" : dadosTransacao.TransacaoCredito ? "credit" : "debit",
                TipoParcelamento = dadosTransacao.TransacaoCredito ? "merchant" : "issuer"
            };
        }

        /// <summary>
        /// Terminais is a hand-built JSON string, so terminal "ABC" gives
        /// {"SerialNumbers":["ABC"]}. Installments are 0 unless the transaction is credit.
        /// </summary>
        protected Metadados PopularMetadadosPedidos(string codigoTerminal, DadosTransacao dadosTransacao, int codigoLancamento)
        {
            return new Metadados
            {
                ImpressaoReciboPedido = true,
                Terminais = $"{{\"SerialNumbers\":[\"{codigoTerminal}\"]}}",
                TransactionType = dadosTransacao.TransacaoCredito ? "credit" : "debit",
                TipoParcela = dadosTransacao.TransacaoCredito ? "merchant" : "issuer",
                Parcelas = dadosTransacao.TransacaoCredito ? dadosTransacao.QuantidadeParcelas : 0,
                NomeExibicaoPedido = $"Lcto : {codigoLancamento}"
            };
        }

        /// <summary>
        /// The order is sent open (Fechado false). The POS code is read from
        /// config_tef_dedicado.ini in the application base directory on every call, and the invoice
        /// code goes into the POI display name.
        /// </summary>
        protected Pedido PopularPedido(NotaFiscal notaFiscal, DadosTransacao dadosTransacao, Entidade cliente, Boolean pos)
        {
            if (!pos)
            {
                return new Pedido
                {
                    Cliente = PopularCliente(cliente),
                    Fechado = false,
                    Itens = PopularItensPedido(notaFiscal, dadosTransacao),
                    PagamentoPOI = PopularPagamentoPOI(new TefDedicadoConfiguracaoServico(AppDomain.CurrentDomain.BaseDirectory.ToString() + @"\config_tef_dedicado.ini").LerArquivo().CodigoPOS, dadosTransacao, notaFiscal.Codigo)
                };
            }
            else
            {
                return new Pedido
                {
                    Cliente = PopularCliente(cliente),
                    Fechado = false,
                    Itens = PopularItensPedido(notaFiscal, dadosTransacao),
                    PagamentoPOI = PopularPagamentoPOI(new TefDedicadoConfiguracaoServico(AppDomain.CurrentDomain.BaseDirectory.ToString() + @"\config_tef_dedicado.ini").LerArquivo().CodigoPOS, dadosTransacao, notaFiscal.Codigo)
                };
            }
            
        }

        /// <summary>
        /// Wraps the Stone settings built from the same configuration.
        /// </summary>
        protected AtivacaoConta PopularAtivacaoConta(FaturamentoConfiguracao faturamentoConfiguracao)
        {
            return new AtivacaoConta
            {
                ConfiguracoesStone = PopularConfiguracoesStone(faturamentoConfiguracao)
            };
        }

        /// <summary>
        /// A null CodigoStone becomes an empty string, and the integration is always marked
        /// enabled.
        /// </summary>
        protected ConfiguracoesStone PopularConfiguracoesStone(FaturamentoConfiguracao faturamentoConfiguracao)
        {
            return new ConfiguracoesStone
            {
                CodigoStone = faturamentoConfiguracao.CodigoStone ?? "",
                Habilitado = true,
                ConfiguracaoIntegracao = PopularConfiguracaoIntegracao(faturamentoConfiguracao)
            };
        }

        /// <summary>
        /// TipoFluxo 0 maps to "order_selection"; any other value maps to "direct_payment". Printer
        /// integration is always off.
        /// </summary>
        protected ConfiguracaoIntegracao PopularConfiguracaoIntegracao(FaturamentoConfiguracao faturamentoConfiguracao)
        {
            return new ConfiguracaoIntegracao
            {
                TipoPagamento = faturamentoConfiguracao.TipoFluxo == 0 ? "order_selection" : "direct_payment",
                IntegracaoImpressoraHabilitada = false
            };
        }

    }
}
