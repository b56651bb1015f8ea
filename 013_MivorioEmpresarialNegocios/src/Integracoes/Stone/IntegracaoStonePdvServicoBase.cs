/*
 * Builds the order, customer, item and terminal-payment objects used by the `IntegracaoStone`
 * request types, from a PDV sale and its transaction data. The constructor loads the billing
 * configuration for the company and branch and deciphers its stored key into `_tokenAcesso`. It
 * also creates the repositories, webhook service and API client that derived classes share.
 * `PopularPedido` assembles an open order from `PopularCliente`, `PopularItensPedido` and
 * `PopularPagamentoPOI`. The terminal serial comes from `config_tef_dedicado.ini` in the
 * application base directory.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.PDV;
using Mivorio.Empresarial.IntegracaoStone.Api;
using Mivorio.Empresarial.IntegracaoStone.Entidades.Pedido;
using Mivorio.Empresarial.IntegracaoStone.Requisicao;
using Mivorio.Empresarial.Negocios.Configuracoes;
using Mivorio.Empresarial.Negocios.Integracoes.Stone.Empresarial;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.PDV;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.TEF.Entidades.Base;


namespace Mivorio.Empresarial.Negocios.Integracoes.Stone
{
    public class IntegracaoStonePdvServicoBase
    {
        /// <summary>
        /// Null when no billing configuration exists or its key field is null or empty.
        /// </summary>
        protected readonly string _tokenAcesso;
        protected readonly int _codigoLancamento;
        protected readonly PdvRepositorio _pdvRepositorio;
        protected readonly IntegracaoStoneWebHookServico _integracaoStoneWebHookServico;
        protected readonly ApiStone _apiStone;
        protected readonly EntidadeRepositorio _entidadeRepositorio;
        protected readonly CriptografiaServico _criptografiaServico;
        protected readonly FaturamentoConfiguracao _faturamentoConfiguracao;
        protected readonly FaturamentoRepositorio _faturamentoRepositorio;


        public IntegracaoStonePdvServicoBase(int codigoEmpresa, int codigoFilial, IRepositorioBase repositorioBase, int codigoLancamento, int codigoUsuario)
        {
            _entidadeRepositorio = new EntidadeRepositorio(repositorioBase);
            _criptografiaServico = new CriptografiaServico();
            _faturamentoConfiguracao = new FaturamentoRepositorio(repositorioBase).ObterConfiguracoesNotasFaturamento(codigoEmpresa, codigoFilial);
            // The stored key is passed through `Decifra` only when a configuration exists and the
            // key is non-empty; otherwise the token stays null.
            _tokenAcesso = _faturamentoConfiguracao == null ? null : !String.IsNullOrEmpty(_faturamentoConfiguracao.CodigoChaveStone) ?
                                                                      _criptografiaServico.Decifra(_faturamentoConfiguracao.CodigoChaveStone) : null;
            _apiStone = new ApiStone();
            _codigoLancamento = codigoLancamento;
            _pdvRepositorio = new PdvRepositorio(repositorioBase);
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorioBase);
            _integracaoStoneWebHookServico = new IntegracaoStoneWebHookServico(codigoEmpresa, codigoFilial, repositorioBase);
        }

        /// <summary>
        /// Renders `Relatorio.pdf` from the base directory into `Relatorio.png` and sends the image
        /// bytes as Base64 with a fixed 388 by 1500 size, so that PDF must already exist.
        /// </summary>
        protected ImpressaoNFCe PopularImpressaoNFCe() => new ImpressaoNFCe
        {
            Conteudo = System.Convert.ToBase64String(UtilitarioImagem.ConverterImagemBytes(UtilitarioImagem.ConverterPdfImagem(AppDomain.CurrentDomain.BaseDirectory + "Relatorio.pdf", AppDomain.CurrentDomain.BaseDirectory + "Relatorio.png", 2000), null)),
            Formato = "png", TamanhoHorizontal = 388, TamanhoVertical = 1500, Tipo = "CUPOM"
        };

        /// <summary>
        /// The order is always created with `Fechado` false and a single summary item, and the
        /// terminal code is read from the ini file on every call.
        /// </summary>
        protected Pedido PopularPedido(Entities.PDV.Pdv pdv, DadosTransacao dadosTransacao, Entidade cliente, bool pos)
        {
            if (!pos)
                return new Pedido
                {
                    Cliente = PopularCliente(cliente),
                    Fechado = false,
                    Itens = PopularItensPedido(pdv, dadosTransacao),
                    PagamentoPOI = PopularPagamentoPOI(new TefDedicadoConfiguracaoServico(AppDomain.CurrentDomain.BaseDirectory + "\\config_tef_dedicado.ini").LerArquivo().CodigoPOS, dadosTransacao, pdv.Codigo)
                };

            else
                return new Pedido
                {
                    Cliente = PopularCliente(cliente),
                    Fechado = false,
                    Itens = PopularItensPedido(pdv, dadosTransacao),
                    PagamentoPOI = PopularPagamentoPOI(new TefDedicadoConfiguracaoServico(AppDomain.CurrentDomain.BaseDirectory + "\\config_tef_dedicado.ini").LerArquivo().CodigoPOS, dadosTransacao, pdv.Codigo)
                };
        }

        /// <summary>
        /// `Nsu` starts empty, and the launch code given here is stored as `CodigoPdv`.
        /// </summary>
        protected PdvFormasPagamentoMultiplas PopularPdvFormasPagamentoMultiplas(string codigoIdPagamentoStone, int codigoLancamento) => new PdvFormasPagamentoMultiplas
        {
            CodigoPdv = codigoLancamento,
            Nsu = "",
            CodigoIdPagamentoStone = codigoIdPagamentoStone
        };

        /// <summary>
        /// The entity and its `Nome` must be non-null; names longer than 64 characters are cut to
        /// their first 64.
        /// </summary>
        protected Cliente PopularCliente(Entidade entidade) => new Cliente
        {
            Email = ValidarEmailUnico(entidade.Email), 
            Nome = (entidade.Nome.Length > 64) ? entidade.Nome.Substring(0,64) : entidade.Nome 
        };

        string ValidarEmailUnico(string email)
        {
            string novoEmail = null;
            if (!string.IsNullOrEmpty(email))
            {
                int index = email.IndexOf(";");
                // A semicolon at position 0 fails this test, so the whole string is kept as-is.
                if (index > 0)
                {
                    novoEmail = email.Substring(0, index);
                }
                else
                {
                    novoEmail = email;
                }
                if (novoEmail.Length > 64)
                {
                    novoEmail = novoEmail.Substring(0, 64);
                }
            }
            return novoEmail;
        }
        protected List<Item> PopularItensPedido(Entities.PDV.Pdv pdv, DadosTransacao dadosTransacao) => new List<Item>
        {
            new Item
            {
                // When both services and materials are positive the text is "Itens e Serviços…".
                // When only services are positive it is "Serviços…", and in every other case it is
                // "Itens…".
                Descricao = (pdv.ValorServicos > 0 && pdv.ValorMateriais > 0) ? $"Itens e Serviços Nota Fiscal : {pdv.Codigo}" : (pdv.ValorServicos > 0) ? $"Serviços Nota Fiscal : {pdv.Codigo}" : $"Itens Nota Fiscal : {pdv.Codigo}",
                Quantidade = 1,
                Resultado = Convert.ToInt64(Math.Round(dadosTransacao.Valor * 100))
            }
        };

        protected PagamentoPOI PopularPagamentoPOI(string codigoTerminal, DadosTransacao dadosTransacao, int codigoLancamento)
        {
            var retorno = new PagamentoPOI();

            retorno.NumeroSerialDispositivo = new string[] { codigoTerminal };
            // Requires a non-null `_faturamentoConfiguracao`; the receipt is printed only when
            // `ImprimirNfce` equals 1.
            retorno.ImprimirPedidoRecibo = _faturamentoConfiguracao.ImprimirNfce == 1;
            retorno.NomeExibicao = $"Lcto : {codigoLancamento}";
            retorno.POIConfiguracao = PopularPagamentoPOIConfiguracao(dadosTransacao);
            // Visibility is sent as the string "true", not as a boolean.
            retorno.Visivel = "true";
            return retorno;
        }

        /// <summary>
        /// Pix is checked before credit, and a transaction that is neither becomes "debit".
        /// Installments are "merchant" only for credit; pix and debit both use "issuer".
        /// </summary>
        protected PagamentoPOIConfiguracao PopularPagamentoPOIConfiguracao(DadosTransacao dadosTransacao) => new PagamentoPOIConfiguracao
        {
            QuantidadeParcelas = dadosTransacao.QuantidadeParcelas,
            Tipo = dadosTransacao.TransacaoPix ? "pix" : dadosTransacao.TransacaoCredito ? "credit" : "debit",
            TipoParcelamento = dadosTransacao.TransacaoCredito ? "merchant" : "issuer",
        };


    }
}
