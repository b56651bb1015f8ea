/*
 * Holds one payment of a billing document and carries out its persistence, its installments and
 * its card data through FaturamentoRepositorio and FinanceiroRepositorio. One constructor maps an
 * incoming Pagamento onto the concrete payment type for the origin; the other loads a stored
 * payment and its installments by code. Both then resolve the card record when the payment type is
 * card. The origin fixed at construction stays in _origem and picks the tables, entity types and
 * branches used by later calls. Installment operations first make sure the payment row exists, and
 * changes and deletion first check whether an authorized card transaction blocks them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.Orcamento;
using Mivorio.Empresarial.Entities.Faturamento.Pedido;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Financeiro.Cartoes;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Mapper;
using Pagamento = Mivorio.Empresarial.Entities.Faturamento.Pagamento;
using PagamentoOrdemServico = Mivorio.Empresarial.Entities.Faturamento.OrdemServico.PagamentoOrdemServico;
using PagamentoParcelaOrdemServico = Mivorio.Empresarial.Entities.Faturamento.OrdemServico.PagamentoParcelaOrdemServico;
using PagamentoNotaFiscal = Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.PagamentoNotaFiscal;
using PagamentoParcelaNotaFiscal = Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.PagamentoParcelaNotaFiscal;
using PagamentoParcelaOutrasNotas = Mivorio.Empresarial.Entities.Faturamento.OutrasNotas.PagamentoParcelaOutrasNotas;
using NotaFiscal = Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.NotaFiscal;
using TransportesConhecimentoFreteParcelas = Mivorio.Empresarial.Entities.Cte.TransportesConhecimentoFreteParcelas;
using TransporteConhecimentoFrete = Mivorio.Empresarial.Entities.Cte.TransporteConhecimentoFrete;
using PagamentoCartao = Mivorio.Empresarial.Entities.Faturamento.PagamentoCartao;
using PagamentoCartaoNotaFiscal = Mivorio.Empresarial.Entities.Financeiro.Cartoes.PagamentoCartaoNotaFiscal;
using PagamentoCartaoOutrasNotas = Mivorio.Empresarial.Entities.Financeiro.Cartoes.PagamentoCartaoOutrasNotas;
using TransacaoTefExcecao = Mivorio.Empresarial.Entities.Excecoes.TransacaoTefFinalizadaExcecao;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class PagamentoLancamento
    {
        /// <summary>
        /// Current payment, whose concrete type depends on the origin; Excluir sets it to null,
        /// after which every method that reads it throws NullReferenceException.
        /// </summary>
        private IPagamento _pagamento;
        private FaturamentoRepositorio _repositorioFaturamento;
        private FinanceiroRepositorio _repositorioFinanceiro;
        /// <summary>
        /// Set once in InstanciarRepositorio and never changed; selects table names, card entity
        /// types and which branches run in the switch-based methods.
        /// </summary>
        private OrigemPagamento _origem;
        private IRepositorioBase _repositorioBase;
        /// <summary>
        /// Non-null only when the payment type is Cartao: it is either the stored card record or a
        /// new, unsaved object from CriarPagamentoCartao. AdicionarPagamentoCartao replaces it.
        /// </summary>
        private IPagamentoCartao _pagamentoCartao;

        public PagamentoLancamento(OrigemPagamento origem, IRepositorioBase repositorioBase, Pagamento pagamento)
        {
            // Must run first, because the Nota and BaixaTituloReceber branches below already query
            // through the repositories it creates.
            InstanciarRepositorio(repositorioBase, origem);

            switch (origem)
            {
                case OrigemPagamento.OrcamentoVenda:
                    {
                        CriarNovoPagamento<PagamentoOrcamento>(pagamento);
                        break;
                    }
                case OrigemPagamento.Pedido:
                    {
                        CriarNovoPagamento<PagamentoPedido>(pagamento);
                        break;
                    }
                case OrigemPagamento.OutrasNotas:
                    {
                        CriarNovoPagamento<PagamentoOutrasNotas>(pagamento);
                        break;
                    }
                case OrigemPagamento.Nota:
                    {
                        CriarNovoPagamento<PagamentoNotaFiscal>(pagamento);
                        // For invoices, a wallet code of null or 0 is filled from the invoice
                        // whose code is CodigoLancamento. For example, CodigoCarteira 0 with
                        // CodigoLancamento 15 takes invoice 15's wallet.
                        if (_pagamento.CodigoCarteira == null || _pagamento.CodigoCarteira == 0)
                            _pagamento.CodigoCarteira =
                                _repositorioFaturamento.ObterLancamento<NotaFiscal>(pagamento.CodigoLancamento)
                                    .CodigoCarteira;
                        break;
                    }
                case OrigemPagamento.OrdemServico:
                    {
                        CriarNovoPagamento<PagamentoOrdemServico>(pagamento);
                        break;
                    }
                case OrigemPagamento.CTe:
                    {
                        CriarNovoPagamento<TransporteConhecimentoFrete>(pagamento);
                        break;
                    }
                case OrigemPagamento.BaixaTituloReceber:
                    {
                        CriarNovoPagamento<TituloReceberBaixa>(pagamento);
                        // Runs after mapping, because InicializarTituloReceberBaixa casts
                        // _pagamento to TituloReceberBaixa.
                        InicializarTituloReceberBaixa(pagamento);
                        break;
                    }
                default: throw new NotImplementedException();
            }
            // Runs after the switch so _pagamento exists, since the card lookup reads its
            // TipoPagamento and Codigo; an unknown origin throws before reaching it.
            BuscarFormaPagamentoCartao();
        }

        /// <summary>
        /// Here pagamento.CodigoLancamento is an installment code: the method loads that
        /// installment, then its receivable title, then the financial settings for the title's
        /// company and branch. Each default code takes the configured value, or the first row of
        /// its table when the setting is null.
        /// </summary>
        private void InicializarTituloReceberBaixa(Pagamento pagamento)
        {
            var tituloReceberBaixa = (TituloReceberBaixa)_pagamento;
            var tituloReceberParcela = _repositorioBase.BuscarPorQueryGerador<TituloReceberParcela>(pagamento.CodigoLancamento);
            var tituloReceber = _repositorioBase.BuscarPorQueryGerador<TituloReceber>(tituloReceberParcela.CodigoTituloReceber);

            var configuracoesFinanceiro = _repositorioBase.BuscarPorQueryGerador<ConfiguracoesFinanceiro>($"CD_EMPRESA = {tituloReceber.CodigoEmpresa} AND CD_FILIAL = {tituloReceber.CodigoFilial}");

            // Only the date is kept; the time of day is dropped.
            tituloReceberBaixa.DataPagamento = DateTime.Now.Date;
            tituloReceberBaixa.CodigoMoeda =
                configuracoesFinanceiro.CodigoMoedaPadraoContaAReceber ??
                _repositorioBase.BuscarPorQuery<int>("SELECT TOP 1 CD_MOEDA FROM TBL_FINANCEIRO_MOEDAS");
            // From here on, CodigoLancamento refers to the receivable title and no longer to the
            // installment that was passed in.
            tituloReceberBaixa.CodigoLancamento = tituloReceberParcela.CodigoTituloReceber;
            // The settled amount is the value already mapped from the incoming payment.
            tituloReceberBaixa.ValorPagamento = tituloReceberBaixa.Valor;
            tituloReceberBaixa.CodigoEmpresa = tituloReceber.CodigoEmpresa;
            tituloReceberBaixa.NumeroParcela = tituloReceberParcela.NumeroParcela;
            tituloReceberBaixa.CodigoContaCorrente =
                configuracoesFinanceiro.CodigoContaCorrentePadraoContaAReceber ??
                _repositorioBase.BuscarPorQuery<int>("SELECT TOP 1 CD_CONTA_CORRENTE FROM TBL_FINANCEIRO_CONTA_CORRENTE");
            tituloReceberBaixa.CodigoHistorico =
                configuracoesFinanceiro.CodigoHistorioContasReceberPadrao ??
                _repositorioBase.BuscarPorQuery<int>("SELECT TOP 1 CD_HISTORICO FROM TBL_CONTABIL_HISTORICO");
            tituloReceberBaixa.CodigoContaContabil =
                configuracoesFinanceiro.CodigoContaContabilPadrao ??
                _repositorioBase.BuscarPorQuery<int>("SELECT TOP 1 CD_CONTA FROM TBL_CONTABIL_PLANO_CONTAS");
            // The next item number for the title is the largest existing CD_ITEM plus one, or 1
            // when none exist; with items 1 and 2 already stored, this yields 3.
            tituloReceberBaixa.CodigoItem = _repositorioBase.BuscarPorQuery<int>($"SELECT ISNULL(MAX(CD_ITEM), 0) + 1 FROM TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS WHERE CD_LANCAMENTO = {tituloReceberParcela.CodigoTituloReceber}");
            tituloReceberBaixa.CodigoFormaPagamento = pagamento.CodigoFormaPagamento;
            tituloReceberBaixa.ValorJuros = pagamento.ValorTotalJurosCompostos;


            // The wallet comes from the installment and overrides any value mapped from the
            // incoming payment.
            _pagamento.CodigoCarteira = tituloReceberParcela.CodigoCarteira;
        }

        /// <summary>
        /// BuscarPagamentoParcelas throws PagamentoExcecao when no payment has this code. Only the
        /// CTe and BaixaTituloReceber branches pass the origin on; the others pass null to the
        /// installment query.
        /// </summary>
        public PagamentoLancamento(OrigemPagamento origem, IRepositorioBase repositorioBase, int codigoPagamento)
        {
            InstanciarRepositorio(repositorioBase, origem);

            switch (origem)
            {
                case OrigemPagamento.OrcamentoVenda:
                    {
                        BuscarPagamentoParcelas<PagamentoOrcamento, PagamentoParcelaOrcamento>(codigoPagamento);
                        break;
                    }
                case OrigemPagamento.Pedido:
                    {
                        BuscarPagamentoParcelas<PagamentoPedido, PagamentoParcelaPedido>(codigoPagamento);
                        break;
                    }
                case OrigemPagamento.OutrasNotas:
                    {
                        BuscarPagamentoParcelas<PagamentoOutrasNotas, PagamentoParcelaOutrasNotas>(codigoPagamento);
                        break;
                    }
                case OrigemPagamento.Nota:
                    {
                        BuscarPagamentoParcelas<PagamentoNotaFiscal, PagamentoParcelaNotaFiscal>(codigoPagamento);
                        break;
                    }
                case OrigemPagamento.OrdemServico:
                    {
                        BuscarPagamentoParcelas<PagamentoOrdemServico, PagamentoParcelaOrdemServico>(codigoPagamento);
                        break;
                    }
                case OrigemPagamento.CTe:
                    {
                        BuscarPagamentoParcelas<TransporteConhecimentoFrete, TransportesConhecimentoFreteParcelas>(codigoPagamento, origem);
                        break;
                    }
                case OrigemPagamento.BaixaTituloReceber:
                    {
                        BuscarPagamentoParcelas<TituloReceberBaixa, TituloReceberParcela>(codigoPagamento, origem);
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }
            BuscarFormaPagamentoCartao();
        }

        /// <summary>
        /// True only when a card record exists and its type is Credito or Debito; with no card
        /// record, both null-conditional comparisons are false.
        /// </summary>
        internal bool EhPagamentoTefPos()
        {
            return _pagamentoCartao?.TipoPagamentoCartao == TipoPagamentoCartao.Credito || _pagamentoCartao?.TipoPagamentoCartao == TipoPagamentoCartao.Debito;
        }

        /// <summary>
        /// A non-card payment clears the card field. A card payment gets the stored record for this
        /// origin and payment code, or a fresh unsaved one when the lookup returns null.
        /// </summary>
        private void BuscarFormaPagamentoCartao()
        {
            _pagamentoCartao = _pagamento.TipoPagamento == TipoPagamento.Cartao ?
                _repositorioFaturamento.BuscarPagamentoCartao(_origem, _pagamento.Codigo) ??
                CriarPagamentoCartao() : null;
        }

        /// <summary>
        /// The same connection object backs the base repository and both specialized repositories,
        /// so all queries in this class go through it.
        /// </summary>
        private void InstanciarRepositorio(IRepositorioBase conexaoBanco, OrigemPagamento origem)
        {
            _repositorioFaturamento = new FaturamentoRepositorio(conexaoBanco);
            _repositorioBase = conexaoBanco;
            _origem = origem;
            _repositorioFinanceiro = new FinanceiroRepositorio(conexaoBanco);
        }

        /// <summary>
        /// Builds an unsaved card record whose entity type matches the origin. Only the Nota branch
        /// sets TipoCartao: TransacaoCredito true gives Credito, and false gives Debito.
        /// </summary>
        private IPagamentoCartao CriarPagamentoCartao()
        {
            switch (_origem)
            {
                case OrigemPagamento.Nota:
                    {
                        return IniciarNovoPagamentoCartao(
                        new PagamentoCartaoNotaFiscal
                        {
                            TipoCartao = _pagamento.TransacaoCredito ? Mivorio.Empresarial.Entities.Financeiro.Enumeradores.TipoCartao.Credito : Mivorio.Empresarial.Entities.Financeiro.Enumeradores.TipoCartao.Debito
                        });
                    }
                case OrigemPagamento.OutrasNotas:
                    {
                        return IniciarNovoPagamentoCartao(new PagamentoCartaoOutrasNotas());
                    }
                default:
                    {
                        return IniciarNovoPagamentoCartao(new PagamentoCartao());
                    }
            }

        }

        /// <summary>
        /// Links the card record to the payment code, which is still 0 or less when the payment has
        /// not been stored yet, and stamps both dates with the current local time.
        /// </summary>
        private IPagamentoCartao IniciarNovoPagamentoCartao(IPagamentoCartao pagamento)
        {
            pagamento.CodigoPagamento = _pagamento.Codigo;
            pagamento.DataAtualizacao = DateTime.Now;
            pagamento.DataCadastro = DateTime.Now;
            return pagamento;
        }

        /// <summary>
        /// Does nothing when the financial repository finds no projection data for the lancamento;
        /// otherwise it passes excluirDataProjecao through unchanged.
        /// </summary>
        private void AtualizarParcelaProjecao(int codigoLancamento, bool excluirDataProjecao = false)
        {
            var dadosProjecao = _repositorioFinanceiro.BuscarDadosProjecao(codigoLancamento);

            if (dadosProjecao != null)
            {
                _repositorioFinanceiro.AtualizarParcelaProjecao(dadosProjecao, excluirDataProjecao);
            }
        }

        private void BuscarPagamentoParcelas<TPagamento, TPagamentoParcela>(int codigoPagamento, OrigemPagamento? origem = null)
            where TPagamento : IPagamento, new()
            where TPagamentoParcela : IPagamentoParcela
        {
            _pagamento = _repositorioFaturamento.ObterPagamento<TPagamento>(codigoPagamento);

            // For CTe, the payment type is resolved from its forma de pagamento record instead of
            // being taken from the loaded row.
            if (_pagamento != null && origem != default(OrigemPagamento) && origem == OrigemPagamento.CTe)
            {
                _pagamento.TipoPagamento = _repositorioFinanceiro.ObterFormaPagamento(_pagamento.CodigoFormaPagamento).TipoPagamento;
            }

            // The null check comes after the CTe branch, which already skips a null payment
            // through its own condition.
            if (_pagamento == null)
            {
                throw new PagamentoExcecao("Lançamento não existe");
            }

            // Each loaded installment is mapped into a new PagamentoParcela before it is added, so
            // Parcelas holds PagamentoParcela objects whatever TPagamentoParcela is; a null list
            // adds nothing.
            _repositorioFaturamento.ObterParcelasPagamento<TPagamentoParcela >(_pagamento.Codigo, origem)?
                .ForEach(x => _pagamento.AdicionarParcela(Mapeador.Mapear<PagamentoParcela, object>(x, new PagamentoParcela())));
        }

        /// <summary>
        /// Maps the incoming payment into a new TPagamento instance; the object passed in is not
        /// stored itself.
        /// </summary>
        private void CriarNovoPagamento<TPagamento>(Pagamento pagamento) where TPagamento : IPagamento, new()
        {
            _pagamento = pagamento.Mapear<TPagamento, Pagamento>(null);
        }

        private TPagamentoCartao CriarNovoPagamentoCartao<TPagamentoCartao>(PagamentoCartao pagamentoCartao) where TPagamentoCartao : IPagamentoCartao, new()
        {
            return pagamentoCartao.Mapear<TPagamentoCartao, PagamentoCartao>(null);
        }

        /// <summary>
        /// Only Nota and OutrasNotas are handled; any other origin throws NotImplementedException,
        /// so AdicionarPagamentoCartao works only for those two.
        /// </summary>
        private void CriarPagamento(PagamentoCartao pagamentoCartao)
        {
            switch (_origem)
            {   
                case OrigemPagamento.Nota:
                    {
                        _pagamentoCartao = CriarNovoPagamentoCartao<PagamentoCartaoNotaFiscal>(pagamentoCartao);
                        break;
                    }
                case OrigemPagamento.OutrasNotas:
                    {
                        _pagamentoCartao = CriarNovoPagamentoCartao<PagamentoCartaoOutrasNotas>(pagamentoCartao);
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// A code of 0 or less means the payment was never inserted; GravarPagamento then inserts
        /// it and stores the generated code, which later installment writes use as their foreign
        /// key.
        /// </summary>
        private void VerificarPagamentoSalvo()
        {
            if (_pagamento.Codigo <= 0)
            {
                GravarPagamento();
            }
        }

        /// <summary>
        /// Sums what is already paid for the lancamento in the payments table of the origin; CTe
        /// and BaixaTituloReceber always give 0.
        /// </summary>
        public decimal ObterValorTotalPagamentosEfetuados()
        {
            switch (_origem)
            {
                case OrigemPagamento.Pedido:
                    return _repositorioFaturamento.ObterTotalPagamentoEfetuado("TBL_PEDIDOS_FORMAS_PAGAMENTO", _pagamento.CodigoLancamento);
                case OrigemPagamento.Nota:
                    return _repositorioFaturamento.ObterTotalPagamentoEfetuado("TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO", _pagamento.CodigoLancamento);
                case OrigemPagamento.OrcamentoVenda:
                    return _repositorioFaturamento.ObterTotalPagamentoEfetuado("TBL_ORCAMENTOS_FORMAS_PAGAMENTO", _pagamento.CodigoLancamento);
                case OrigemPagamento.OutrasNotas:
                    return _repositorioFaturamento.ObterTotalPagamentoEfetuado("TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO", _pagamento.CodigoLancamento);
                case OrigemPagamento.OrdemServico:
                    return _repositorioFaturamento.ObterTotalPagamentoEfetuado("TBL_ORDEM_SERVICO_FORMAS_PAGAMENTO", _pagamento.CodigoLancamento);
                default:
                    return 0;
            }
        }

        public List<FormaPagamento> ObterFormasPagamentoCarteiraDigital()
        {
            return _repositorioFaturamento.ObterFormasPagamentoCarteiraDigital();
        }

        /// <summary>
        /// Replaces the current card record with one mapped from the argument, then inserts it.
        /// </summary>
        public void AdicionarPagamentoCartao(PagamentoCartao pagamentoCartao)
        {
            CriarPagamento(pagamentoCartao);
            _repositorioFinanceiro.CadastrarEntidade(_pagamentoCartao);
        }

        /// <summary>
        /// Throws only when every one of these holds: the payment is a card payment, the origin is
        /// Nota or OutrasNotas, the card type is not Debito, the NSU is not empty, and a stored
        /// card record for the lancamento has no cancellation date. Short-circuit evaluation means
        /// _pagamentoCartao is read only after the type and origin checks pass. A CodigoLancamento
        /// of 0 or less skips the lookup, so it never blocks.
        /// </summary>
        public void ValidarBloqueioCancelamento()
        {
            var validacaoUtilizacaoAprovada = false;
            var pagamentosCartao = new List<PagamentoCartaoNotaFiscal>();
            if (_pagamento.CodigoLancamento > 0)
            {
                pagamentosCartao =
                _repositorioFaturamento.BuscarFormasPagamentoCartaoPorLancamento(_pagamento.CodigoLancamento);

                validacaoUtilizacaoAprovada = pagamentosCartao.Any(x => !x.DataCancelamento.HasValue);
            }

            if (_pagamento.TipoPagamento == TipoPagamento.Cartao &&
                ((_origem == OrigemPagamento.Nota || _origem == OrigemPagamento.OutrasNotas) &&
                 (_pagamentoCartao.TipoPagamentoCartao != TipoPagamentoCartao.Debito &&
                  !string.IsNullOrEmpty(_pagamentoCartao.Nsu))) && validacaoUtilizacaoAprovada)
            {
                // The message reports the card type of the first record returned by the lookup.
                throw new TransacaoTefExcecao(
                    $"Não é permitido alterar o lançamento atual, o mesmo possui Transação {pagamentosCartao.First().TipoPagamentoCartao} Autorizada!");
            }
        }

        public ILancamento RetornarLancamento()
        {
            // Returns null when the stored record does not implement ILancamento.
            return _repositorioFaturamento.ObterLancamento(_origem, _pagamento.CodigoLancamento) as ILancamento;
        }

        public bool PagamentoPossuiCarteiraDigital(int codigoPagamento)
        {
            return _repositorioFaturamento.PagamentoPossuiCarteiraDigital(codigoPagamento);
        }

        public IPagamentoCartao RetornarPagamentoCartao()
        {
            return _pagamentoCartao;
        }

        public void AlterarPagamento(IPagamento pagamento)
        {
            // The validation runs before any change, so a blocked payment stays unchanged in
            // memory.
            ValidarBloqueioCancelamento();
            var codigoPagamentoAux = _pagamento.Codigo;
            // Copies the incoming fields onto the current payment, then restores the original code
            // so the incoming object's Codigo cannot point the update at another row.
            _pagamento = (IPagamento)Mapeador.Mapear<object, object>(pagamento, _pagamento);
            _pagamento.Codigo = codigoPagamentoAux;
            // An unsaved payment is inserted first, so the update that follows has a row to act
            // on.
            VerificarPagamentoSalvo();
            _repositorioFaturamento.AlterarPagamento(_pagamento);
        }

        public void AdicionarParcela(PagamentoParcela parcela)
        {
            VerificarPagamentoSalvo();
            // The code is set after VerificarPagamentoSalvo, so the installment gets the real
            // payment code and never 0.
            parcela.CodigoPagamento = _pagamento.Codigo;
            _pagamento.AdicionarParcela(parcela);
            // The code generated by the insert is written back to the last installment in the
            // list.
            _pagamento.Parcelas.Last().Codigo =
                _repositorioFaturamento.CadastrarParcelaPagamento(_pagamento.Parcelas.Last());
        }

        public void AlterarParcela(IPagamentoParcela parcela)
        {
            VerificarPagamentoSalvo();
            // The installment is matched by Codigo among those in memory; the incoming fields are
            // then copied onto that original object before it is persisted.
            var parcelaOriginal = _pagamento.Parcelas.Find(x => x.Codigo == parcela.Codigo);

            if (parcelaOriginal != null)
            {
                _repositorioFaturamento.AlterarParcela((IPagamentoParcela)Mapeador.Mapear<object, IPagamentoParcela>(parcela, parcelaOriginal));
                // The projection refresh uses the lancamento code from the incoming installment.
                AtualizarParcelaProjecao(parcela.CodigoLancamento);
            }
            else
            {
                throw new PagamentoExcecao("Não é possível alterar essa parcela pois ela não existe.");
            }
        }

        public void ExcluirParcela(PagamentoParcela parcela)
        {
            VerificarPagamentoSalvo();
            var parcelaOriginal = _pagamento.Parcelas.Find(x => x.Codigo == parcela.Codigo);
            if (parcelaOriginal != null)
            {
                _pagamento.Parcelas.Remove(parcelaOriginal);
                // The delete is issued with the installment passed in, after the matching
                // in-memory entry has been removed.
                _repositorioFaturamento.ExcluirParcelaPagamento(parcela);
            }
            else
            {
                throw new PagamentoExcecao("Não é possível excluir essa parcela pois ela não existe.");
            }
        }

        public void ExcluirTodasParcelas(OrigemPagamento? origem = null)
        {
            VerificarPagamentoSalvo();
            // The projection is updated with its date removal flag before the installments are
            // deleted.
            AtualizarParcelaProjecao(_pagamento.CodigoLancamento, true);

            // The database delete runs only when installments are loaded in memory; when Parcelas
            // is null, the following Clear is skipped as well.
            if (_pagamento.Parcelas?.Count > 0)
            {
                _repositorioFaturamento.ExcluirTodasParcelasPagamento(_pagamento, origem);
            }

            _pagamento.Parcelas?.Clear();
        }

        public void GerarParcelasAutomaticamente(string intervalos = "", decimal valorEntrada = 0)
        {
            VerificarPagamentoSalvo();
            // Called without an origin, so the repository receives null.
            ExcluirTodasParcelas();
            if (!string.IsNullOrEmpty(intervalos))
            {
                // A non-empty interval string selects the interval overload. Each generated
                // installment goes through AdicionarParcela, so each one is inserted on its own.
                new GeracaoAutomaticaParcelasServico(_origem, _pagamento, _repositorioBase).GerarParcelas(intervalos, valorEntrada).ToList().ForEach(x => AdicionarParcela(x));
            }
            else
            {
                new GeracaoAutomaticaParcelasServico(_origem, _pagamento, _repositorioBase).GerarParcelas(valorEntrada).ToList().ForEach(x => AdicionarParcela(x));
            }
            // For example, installments carrying 1.50 and 2.25 of compound interest give 3.75,
            // which triggers a save. When the sum is 0, the stored payment is not rewritten.
            _pagamento.ValorTotalJurosCompostos = _pagamento.Parcelas.Sum(x => x.ValorJurosCompostos);
            if (_pagamento.ValorTotalJurosCompostos > 0)
                GravarPagamento();

            AtualizarParcelaProjecao(_pagamento.CodigoLancamento);
        }

        /// <summary>
        /// The same repository call serves all five listed origins; CTe and BaixaTituloReceber do
        /// nothing.
        /// </summary>
        public void RemoverFormaPagamentoRegistrada()
        {
            switch (_origem)
            {
                case OrigemPagamento.Pedido:
                    {
                        _repositorioFaturamento.RemoverPagamentos(_origem, _pagamento.CodigoLancamento);
                        break;
                    }
                case OrigemPagamento.Nota:
                    {
                        _repositorioFaturamento.RemoverPagamentos(_origem, _pagamento.CodigoLancamento);
                        break;
                    }
                case OrigemPagamento.OrcamentoVenda:
                    {
                        _repositorioFaturamento.RemoverPagamentos(_origem, _pagamento.CodigoLancamento);
                        break;
                    }
                case OrigemPagamento.OutrasNotas:
                    {
                        _repositorioFaturamento.RemoverPagamentos(_origem, _pagamento.CodigoLancamento);
                        break;
                    }
                case OrigemPagamento.OrdemServico:
                    {
                        _repositorioFaturamento.RemoverPagamentos(_origem, _pagamento.CodigoLancamento);
                        break;
                    }
                default: break;
            }
        }

        /// <summary>
        /// Updates when the payment already has a positive code, and otherwise inserts it and keeps
        /// the generated code.
        /// </summary>
        public void GravarPagamento()
        {
            if (_pagamento.Codigo > 0)
            {
                _repositorioFaturamento.AtualizarPagamentoLancamento(_pagamento);
            }
            else
            {
                _pagamento.Codigo = _repositorioFaturamento.CadastrarPagamento(_pagamento);
            }
        }

        /// <summary>
        /// Returns false without change when the payment is unsaved, and true otherwise, even if no
        /// installment matched. Only the first match per original receives its due date.
        /// </summary>
        public bool AtualizarDataParcelaExistente(List<IPagamentoParcela> parcelasOriginais, bool multiplasParcelas = false)
        {
            if (_pagamento.Codigo > 0)
            {
                foreach (var parcelaOriginal in parcelasOriginais)
                {
                    IPagamentoParcela pagamentoParcelaUpdate = null;

                    if (multiplasParcelas)
                    {
                        // With multiple installments, the payment code is added to the key of
                        // lancamento and installment number.
                        pagamentoParcelaUpdate = _pagamento.Parcelas.FirstOrDefault(parcela => parcela.CodigoPagamento == parcelaOriginal.CodigoPagamento && parcela.CodigoLancamento == parcelaOriginal.CodigoLancamento && parcela.NumeroParcela == parcelaOriginal.NumeroParcela);
                    }
                    else
                    {
                        pagamentoParcelaUpdate = _pagamento.Parcelas.FirstOrDefault(parcela => parcela.CodigoLancamento == parcelaOriginal.CodigoLancamento && parcela.NumeroParcela == parcelaOriginal.NumeroParcela);
                    }

                    if (pagamentoParcelaUpdate != null)
                    {
                        pagamentoParcelaUpdate.DataVencimento = parcelaOriginal.DataVencimento;
                        _repositorioFaturamento.AlterarParcela(pagamentoParcelaUpdate);
                    }
                }

                return true;
            }

            return false;
        }

        public void Excluir(OrigemPagamento? origem = null)
        {
            // The validation runs even for unsaved payments, before any delete.
            ValidarBloqueioCancelamento();
            if (_pagamento.Codigo > 0)
            {
                ExcluirTodasParcelas(origem);

                // For CTe, the installments are removed but the payment row itself is kept.
                if (origem != OrigemPagamento.CTe)
                {
                    _repositorioFaturamento.ExcluirPagamento(_pagamento);
                }
            }
            // Cleared in every case, so RetornarPagamento returns null afterwards.
            _pagamento = null;
        }

        /// <summary>
        /// Returns an empty string when there is no card record, the card has fewer than one
        /// installment, or the value is 0 or less. For example, 100.00 in 3 installments gives
        /// 33.333…, which rounds to 33.33, so the result is "3x de 33.33" with the current
        /// culture's decimal separator.
        /// </summary>
        public string RetornaDescricaoParcelas()
        {
            var numeroParcelas = _pagamentoCartao?.NumeroParcelas ?? 0;
            if (numeroParcelas < 1 || _pagamento.Valor <= 0)
            {
                return "";
            }
            // Math.Round uses banker's rounding by default, so 0.125 becomes 0.12.
            var valorPorParcela = Math.Round(_pagamento.Valor / numeroParcelas, 2);
            return string.Format("{0}x de {1:F2}", numeroParcelas, valorPorParcela);
        }

        public IPagamento RetornarPagamento()
        {
            return _pagamento;
        }

        public FormaPagamento BuscarFormaPagamento(int codigoFormaPagamento)
        {
            // The lookup is filtered by the current payment's type, whatever the code passed in.
            return _repositorioFaturamento.ObterFormaPagamento(codigoFormaPagamento, _pagamento.TipoPagamento);
        }

        public FormaPagamento BuscarFormaPagamento()
        {
            return _repositorioFaturamento.ObterFormaPagamento(_pagamento.CodigoFormaPagamento, _pagamento.TipoPagamento);
        }

        public List<FormaPagamento> BuscarFormasPagamentos(string textoPesquisa)
        {
            // Search results are limited to forms matching the current payment's type.
            return _repositorioFaturamento.ObterFormasPagamentos(textoPesquisa, _pagamento.TipoPagamento);
        }

        public List<Entities.Faturamento.Pagamento> BuscarPagamentos(TipoPagamento tipoPagamento, int CodigoLancamento)
        {
            // Uses the stored origin, but takes the type and lancamento from the arguments instead
            // of the current payment.
            return _repositorioFaturamento.BuscarPagamentos(_origem, tipoPagamento, CodigoLancamento);
        }

        public OrigemPagamento RetornarOrigemPagamento()
        {
            return _origem;
        }
    }
}
