/*
 * Keeps the payments of one launch (Lancamento) in line with its value, in the list _pagamentos
 * held by the base class. GerarPagamentoAutomaticamente reads the financial configuration and any
 * advance payments, then either rebuilds from scratch through GerarPagamento or rescales the
 * existing payments through RecalcularValorParcela. GerarPagamento deletes the current payments,
 * reloads the list with BuscarTodosPagamentos and adds one new payment, less any advance already
 * received. Most public methods find a payment in _pagamentos by Codigo or CodigoLancamento and
 * forward the work to it. Totals leave out card payments that have a cancellation date.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Faturamento.Pagamentos;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class PagamentoLancamentoServico
        : PagamentosLancamentoServicoBase
    {
        /// <summary>
        /// Financial settings for the launch's company and branch. CodigoMetodoRecalculoParcelas
        /// takes the values 0, 1 and 2 below, and each value picks a different generation or
        /// recalculation path.
        /// </summary>
        private ConfiguracoesFinanceiro _configuracoesFinanceiro;
        private LancamentoFormaPagamentoValidacoesServico _validacoesFormaPagamento;

        /// <summary>
        /// Uses the shared repository instance. The other constructor takes a repository from the
        /// caller.
        /// </summary>
        public PagamentoLancamentoServico(OrigemPagamento origem, TipoPagamento tipoPagamento, int codigoLancamento)
            : base(
                  DBO.RepositorioBaseEmpresarial.ObterInstancia,
                  origem,
                  tipoPagamento,
                  codigoLancamento)
        {
            // Runs after the base constructor, because both objects it builds read Lancamento's
            // company, branch or the launch itself.
            InicializarObjetos();
        }

        public PagamentoLancamentoServico(IRepositorioBase conexaoBanco, OrigemPagamento origem, TipoPagamento tipoPagamento, int codigoLancamento)
            : base(
                  conexaoBanco,
                  origem,
                  tipoPagamento,
                  codigoLancamento)
        {
            InicializarObjetos();
        }

        private void InicializarObjetos()
        {
            _configuracoesFinanceiro = _repositorioFinanceiro.ObterConfiguracao(Lancamento.CodigoEmpresa,
                                                                                Lancamento.CodigoFilial);
            _validacoesFormaPagamento = new LancamentoFormaPagamentoValidacoesServico(_repositorioBase,
                                                                                      _origem,
                                                                                      Lancamento);
        }

        /// <summary>
        /// Two or more payments are scaled in proportion. Zero or one payment takes the single
        /// path, which regenerates the payment. Callers below reach this only when _pagamentos is
        /// not empty.
        /// </summary>
        private bool RecalcularValorParcela()
        {
            if (_pagamentos.Count > 1)
            {
                #region Método(s) de Formas de Pagamento Múltiplo
                return RecalculoParaFormaPagamentoMultipla();
            }
            #endregion Método(s) de Formas de Pagamento Múltiplo

            else
            {
                #region Método(s) de Formas de Pagamento Simples
                return RecalculoParaFormaPagamentoSimples();
                #endregion Método(s) de Formas de Pagamento Simples
            }
        }

        /// <summary>
        /// Scales every payment so the payments add up to the product total, then regenerates
        /// installments and keeps their old due dates. Returns false when regeneration is refused
        /// or when the number of installments changes.
        /// </summary>
        private bool RecalculoParaFormaPagamentoMultipla()
        {
            // Snapshot taken before the values change. Its count is compared after regeneration,
            // and its dates are copied back.
            var parcelas = RetornarTodasParcelas();

            var total = _pagamentos.Sum(x => x.RetornarPagamento().Valor);
            var valorTotal = ObterValorTotalProdutoLancamento();

            foreach (var pagamentoLancamento in _pagamentos)
            {
                var pagamento = pagamentoLancamento.RetornarPagamento();

                var valorAtual = pagamento.Valor;

                // Each payment gets its share of the product total. Payments of 30 and 70 with a
                // product total of 150 give 30/100 × 150 = 45 and 70/100 × 150 = 105. A sum of
                // zero throws DivideByZeroException, because these are decimals.
                var valorRecalculado = System.Math.Round((valorAtual / total) * 100 / 100 * valorTotal, 2, System.MidpointRounding.AwayFromZero);

                pagamento.Valor = valorRecalculado;

                pagamentoLancamento.AlterarPagamento(pagamento);
            }

            // Rounding each share to two places can leave a small remainder, so it has to be
            // absorbed before installments are rebuilt.
            AjusteArredondamentoValor();

            if (GerarPagamentoMultiplo())
                if (parcelas.Count == RetornarTodasParcelas().Count)
                    return _pagamentos.Where(x => x.RetornarPagamento().Parcelas?.Count > 0).ToList().TrueForAll(x => x.AtualizarDataParcelaExistente(parcelas, true));

            return false;
        }

        /// <summary>
        /// Adds the rounding remainder to the first payment only, because of the break. With three
        /// payments and a product total of 100, each share is 33.33, the sum is 99.99, and the
        /// first payment becomes 33.34.
        /// </summary>
        private void AjusteArredondamentoValor()
        {
            var totalPagamento = _pagamentos.Sum(x => x.RetornarPagamento().Valor);
            var valorTotalProdutos = ObterValorTotalProdutoLancamento();

            if (totalPagamento != valorTotalProdutos)
            {
                foreach (var item in _pagamentos)
                {
                    var pagamento = item.RetornarPagamento();

                    var diferenca = valorTotalProdutos - totalPagamento;

                    pagamento.Valor += System.Math.Round(diferenca, 2, System.MidpointRounding.AwayFromZero);

                    item.AlterarPagamento(pagamento);

                    break;
                }
            }
        }

        /// <summary>
        /// The old installments are read first, because GerarPagamento deletes and recreates the
        /// payment. Due dates are restored only when generation succeeds and the installment count
        /// is unchanged, and the &amp;&amp; stops at the first false.
        /// </summary>
        private bool RecalculoParaFormaPagamentoSimples()
        {
            var parcelas = RetornarTodasParcelas();
            return GerarPagamento() && parcelas.Count == RetornarTodasParcelas().Count &&
                   _pagamentos.First()
                       .AtualizarDataParcelaExistente(parcelas, multiplasParcelas: false);
        }

        /// <summary>
        /// A null payment or a null Parcelas adds nothing. ToList builds a new list, so later
        /// regeneration does not change this snapshot's count.
        /// </summary>
        private List<IPagamentoParcela> RetornarTodasParcelas()
        {
            return _pagamentos.SelectMany(item => item.RetornarPagamento()?.Parcelas ?? Enumerable.Empty<IPagamentoParcela>()).ToList();
        }

        /// <summary>
        /// Hides the base member with new and forwards to it unchanged.
        /// </summary>
        public new int AdicionarNovoPagamento(Pagamento pagamento)
        {
            return base.AdicionarNovoPagamento(pagamento);
        }

        /// <summary>
        /// A positive typed amount is returned as is. Otherwise the result is the launch value
        /// minus the active payments, where &amp;&amp; binds tighter than || so only cancelled
        /// cards drop out. A value of 200 with cash 50 and a cancelled card of 80 gives 150.
        /// </summary>
        public decimal CalcularValorRestante(decimal valorDigitadoAPagar = 0)
        {
            decimal valorTotalPagamentos = _pagamentos.Where(p =>
            {
                return p.RetornarPagamento().TipoPagamento == TipoPagamento.Cartao && p.RetornarPagamentoCartao().DataCancelamento == null || p.RetornarPagamento().TipoPagamento != TipoPagamento.Cartao;
            }).Sum(p => p.RetornarPagamento().Valor);

            if (valorDigitadoAPagar > 0)
                return valorDigitadoAPagar;

            return Lancamento.Valor - valorTotalPagamentos;
        }

        /// <summary>
        /// Runs only for method 1, or for method 2 when the header payment form has
        /// VerificarParcelas set. That form is looked up only for method 2. Each recalculated
        /// payment goes through AlterarPagamento, so boleto due dates are recomputed too.
        /// </summary>
        public void RecalcularPagamentos()
        {
            if (_pagamentos.Any())
            {
                if (_configuracoesFinanceiro.CodigoMetodoRecalculoParcelas == 1 ||
                    _configuracoesFinanceiro.CodigoMetodoRecalculoParcelas == 2 &&
                    _repositorioFinanceiro.ObterFormaPagamento(Lancamento.CodigoFormaPagamento).VerificarParcelas)
                {
                    var recalculoPagamentosLancamentoServico =
                        new RecalculoPagamentosLancamento(
                            _pagamentos.Select(x => x.RetornarPagamento()).ToList(),
                            Lancamento.Valor);

                    recalculoPagamentosLancamentoServico.Recalcular().ForEach(x => AlterarPagamento(x));
                }
            }
        }

        /// <summary>
        /// Decision table. An advance total above zero always regenerates. Otherwise nothing
        /// happens unless GerarParcelasAutomaticamente is set. Method 1, and method 2 with
        /// VerificarParcelas, regenerate. Method 2 without VerificarParcelas, and method 0, create
        /// a payment when there is none, or rescale the existing ones when not invoicing. Any other
        /// code does nothing.
        /// </summary>
        public void GerarPagamentoAutomaticamente(bool faturando = false, OrigemPagamento? origem = null)
        {
            var verificarParcelas =
                _repositorioFinanceiro.ObterFormaPagamento(Lancamento.CodigoFormaPagamento).VerificarParcelas;

            // ISNULL makes the sum 0 when the launch has no advance payments.
            var query = $@"SELECT  ISNULL(SUM(VL_ENTRADA),0)  AS TOTAL_ANTECIPADO FROM TBL_ENTIDADES_PAGAMENTOS_ANTECIPADOS WHERE CD_LCTO_SAIDA = ({Lancamento.Codigo})";

            var totalAntecipado = _repositorioBase.BuscarPorQuery<decimal>(query);

            if (totalAntecipado > 0)
            {
                GerarPagamento(origem);
            }
            else if (_configuracoesFinanceiro.GerarParcelasAutomaticamente)
            {
                if (_configuracoesFinanceiro.CodigoMetodoRecalculoParcelas == 1)
                {
                    GerarPagamento(origem);
                }
                else if (_configuracoesFinanceiro.CodigoMetodoRecalculoParcelas == 2 && !verificarParcelas)
                {
                    if (!_pagamentos.Any())
                    {
                        GerarPagamento(origem);
                    }
                    else if (!faturando)
                    {
                        // The boolean result is not used here.
                        RecalcularValorParcela();
                    }
                }
                else if (_configuracoesFinanceiro.CodigoMetodoRecalculoParcelas == 2 & verificarParcelas)
                {
                    GerarPagamento(origem);
                }
                else if (_configuracoesFinanceiro.CodigoMetodoRecalculoParcelas == 0)
                {
                    if (!_pagamentos.Any())
                    {
                        GerarPagamento(origem);
                    }
                    else if (!faturando)
                    {
                        RecalcularValorParcela();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for a zero-value launch, for any TEF/POS payment or for a cash (Avista)
        /// header form. Otherwise it regenerates installments only for payments that already have
        /// them, and returns true even when none do.
        /// </summary>
        public bool GerarPagamentoMultiplo()
        {
            if (Lancamento.Valor is 0)
                return false;

            if (_pagamentos.Exists(x => x.EhPagamentoTefPos()))
                return false;

            var formaPagamento =
                _repositorioFinanceiro.ObterFormaPagamento(Lancamento.CodigoFormaPagamento);

            if (formaPagamento.TipoPagamento == TipoPagamento.Avista)
                return false;

            _pagamentos.Where(x => x.RetornarPagamento().Parcelas?.Count > 0).ToList().ForEach(x => x.GerarParcelasAutomaticamente(""));
            return true;
        }

        /// <summary>
        /// The order of the checks matters. A zero value changes nothing. A value fully covered by
        /// advances removes all payments. A TEF/POS payment is left untouched. After that, existing
        /// payments are deleted and reloaded before the form check, so a cash form outside
        /// NotaFiscal returns false with the list already emptied.
        /// </summary>
        public bool GerarPagamento(OrigemPagamento? origem = null)
        {
            var totalAntecipado = default(decimal);
            var query = $@"SELECT  ISNULL(SUM(VL_ENTRADA),0)  AS TOTAL_ANTECIPADO FROM TBL_ENTIDADES_PAGAMENTOS_ANTECIPADOS WHERE CD_LCTO_SAIDA = ({Lancamento.Codigo})";

            totalAntecipado = _repositorioBase.BuscarPorQuery<decimal>(query);

            if (Lancamento.Valor is 0)
            {
                return false;
            }
            else if (Lancamento.Valor == totalAntecipado)
            {
                if (_pagamentos.Count > 0)
                {
                    _pagamentos.ForEach(x => x.Excluir(origem));
                    // Reloads _pagamentos from storage so the list matches what Excluir left
                    // behind.
                    BuscarTodosPagamentos();
                }

                return false;
            }

            if (_pagamentos.Exists(x => x.EhPagamentoTefPos()))
            {
                return false;
            }

            if (_pagamentos.Count > 0)
            {
                _pagamentos.ForEach(x => x.Excluir(origem));
                BuscarTodosPagamentos();
            }

            var formaPagamento = _repositorioFinanceiro.ObterFormaPagamento(Lancamento.CodigoFormaPagamento);

            if (formaPagamento.TipoPagamento == TipoPagamento.Avista && Lancamento.OrigemLancamento != OrigemPagamento.NotaFiscal)
                return false;

            var pagamento = RetornarPagamento();

            if (totalAntecipado > 0)
                pagamento.Valor -= totalAntecipado;

            // A null origin also differs from Financeiro, so the default call adds and saves the
            // payment.
            if (origem != OrigemPagamento.Financeiro)
            {
                AdicionarNovoPagamento(pagamento);

                _pagamentos.ForEach(x => x.GravarPagamento());
            }

            if (pagamento.TipoPagamento == TipoPagamento.BoletoBancario || pagamento.TipoPagamento == TipoPagamento.Avista)
            {
                _pagamentos.ForEach(x => x.GerarParcelasAutomaticamente(""));
            }

            return true;
        }

        public void AdicionarNovoPagamentoCartao(int codigoPagamento, PagamentoCartao pagamentoCartao)
        {
            // First throws InvalidOperationException when no payment has this Codigo.
            var pagamentoLancamento = _pagamentos.First(x => x.RetornarPagamento().Codigo == codigoPagamento);
            pagamentoLancamento.AdicionarPagamentoCartao(pagamentoCartao);
        }

        public void AdicionarParcela(int codigoPagamento, PagamentoParcela parcela)
        {
            // Throws PagamentoExcecao when no payment matches, so the lookup that follows always
            // finds one.
            BuscarLancamento(codigoPagamento);

            var pagamento = _pagamentos.FirstOrDefault(x => x.RetornarPagamento().CodigoLancamento == codigoPagamento);
            pagamento.AdicionarParcela(parcela);
        }

        public void AlterarPagamento(IPagamento pagamento)
        {
            // Matches on Codigo, unlike BuscarLancamento, which matches on CodigoLancamento. First
            // throws when none matches.
            var pagamentoLancamento = _pagamentos.First(x => x.RetornarPagamento().Codigo == pagamento.Codigo);

            pagamentoLancamento.AlterarPagamento(pagamento);

            AlterarParcelasRecalculadas(pagamento, pagamentoLancamento);
        }

        /// <summary>
        /// Only for boleto payments that have installments. Each existing installment takes the due
        /// date of the recalculated one with the same NumeroParcela, and First throws if that
        /// number is missing.
        /// </summary>
        public void AlterarParcelasRecalculadas(IPagamento pagamento, PagamentoLancamento pagamentoLancamento)
        {
            if (pagamento.TipoPagamento == TipoPagamento.BoletoBancario && pagamento.Parcelas != null)
            {
                var recalculoVencimentosParcelasPagamentoServico = new Pagamentos.RecalculoVencimentosParcelasPagamentoServico(_repositorioBase, _origem, pagamento);
                List<IPagamentoParcela> parcelasRecalculadas = recalculoVencimentosParcelasPagamentoServico.Recalcular();

                foreach (var parcela in pagamento.Parcelas)
                {
                    parcela.DataVencimento = parcelasRecalculadas.First(x => x.NumeroParcela == parcela.NumeroParcela)
                                                                 .DataVencimento;

                    pagamentoLancamento.AlterarParcela(parcela);
                }
            }
        }

        /// <summary>
        /// Matches on CodigoLancamento and returns the first hit when several payments share it. No
        /// match raises PagamentoExcecao with a message for the user.
        /// </summary>
        public PagamentoLancamento BuscarLancamento(int codigoPagamento)
        {
            var pagamentoLancamento = _pagamentos.FirstOrDefault(x => x.RetornarPagamento().CodigoLancamento == codigoPagamento);

            if (pagamentoLancamento == null)
            {
                throw new PagamentoExcecao("Não existe nenhum pagamento com o código informado!");
            }

            return pagamentoLancamento;
        }

        /// <summary>
        /// Deletes only while the launch is open, has payments and its first payment used the
        /// header payment form. In any other case it returns false and changes nothing.
        /// </summary>
        public new bool ExcluirPagamento()
        {
            if (Lancamento.Status != EStatusLancamento.EmAberto || _pagamentos.Count == 0)
            {
                return false;
            }

            var pagamento = _pagamentos.First().RetornarPagamento();

            if (!pagamento.UtilizouFormaPagamentoCabecalho)
            {
                return false;
            }

            return ExcluirPagamento(pagamento.CodigoLancamento);
        }

        public bool ExcluirPagamento(int codigoPagamento)
        {
            var pagamentoLancamento = BuscarLancamento(codigoPagamento);

            // The payment leaves the in-memory list before Excluir runs. Success is judged by the
            // payment reporting null afterwards.
            _pagamentos.Remove(pagamentoLancamento);

            pagamentoLancamento.Excluir();

            return pagamentoLancamento.RetornarPagamento() == null;
        }

        /// <summary>
        /// Does nothing for method 0. For methods 1 and 2, boleto installments are cleared first.
        /// Then each payment is checked for a cancellation block and deleted, and a payment that
        /// throws is skipped while the loop goes on.
        /// </summary>
        public void ExcluirTodosPagamentos()
        {
            if (_pagamentos.Any())
            {
                if (_configuracoesFinanceiro.CodigoMetodoRecalculoParcelas == 1 || _configuracoesFinanceiro.CodigoMetodoRecalculoParcelas == 2)
                {
                    var pagamentos = _pagamentos.Where(x => x.RetornarPagamento().TipoPagamento == TipoPagamento.BoletoBancario);

                    pagamentos.ToList().ForEach(x => x.ExcluirTodasParcelas());

                    foreach (var pagamento in _pagamentos)
                    {
                        try
                        {
                            pagamento.ValidarBloqueioCancelamento();
                            pagamento.Excluir();
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }

        public bool PagamentoPossuiCarteiraDigital(int codigoPagamento)
        {
            // Only the first payment's answer counts. With no payments, FirstOrDefault gives
            // false.
            var listaBaixasPaginadas = _pagamentos
                                       .Select(x => x.PagamentoPossuiCarteiraDigital(codigoPagamento))
                                       .FirstOrDefault();

            return listaBaixasPaginadas;
        }

        public void GerarParcelasAutomaticamente()
        {
            // A launch from an order (Pedido) exports no installments unless ExportarParcelasnf is
            // set.
            if (Lancamento.OrigemLancamento == OrigemPagamento.Pedido && !_configuracaoPedido.ExportarParcelasnf)
                return;

            // Only boleto payments whose own payment form passes the recalculation setting for
            // this company and branch get their installments regenerated.
            _pagamentos
               .Where(y => y.RetornarPagamento().TipoPagamento == TipoPagamento.BoletoBancario)
               .AsEnumerable()
               .Where(x => _validacoesFormaPagamento.ValidarConfiguracaoFinanceiroRecalcularParcelas(x.RetornarPagamento()
                                                                                                         .CodigoFormaPagamento,
                                                                                                     Lancamento.CodigoEmpresa,
                                                                                                     Lancamento.CodigoFilial))
               .ToList()
               .ForEach(x => x.GerarParcelasAutomaticamente(""));
        }

        public List<PagamentoLancamento> CopiarPagamentos(OrigemPagamento origem, int codigoLancamento, bool pegarValorServicos = false)
        {
            // Copying from an order to another origin returns null when installment export is off.
            if (_origem == OrigemPagamento.Pedido && origem != _origem && !_configuracaoPedido.ExportarParcelasnf)
                return null;

            // The copy service is built on this launch's code and the same origin and payment
            // type, so it copies this launch's payments.
            CopiaPagamentosLancamentoServico copiaPagamentosLancamentoServico =
                new CopiaPagamentosLancamentoServico(_repositorioBase,
                                                     _origem,
                                                     _tipoPagamento,
                                                     Lancamento.Codigo);

            return copiaPagamentosLancamentoServico.CopiarPagamentos(origem, codigoLancamento, pegarValorServicos);
        }

        /// <summary>
        /// Builds text such as "(Boleto - 150.00) + (Cartão - 50.00)", leaving out cancelled card
        /// payments, and cuts it to at most 100 characters. Descriptions for all forms come from
        /// one repository call.
        /// </summary>
        public string ObterDescricoesTodosPagamentos()
        {
            var descricoes = new List<string>();

            var descricaoFormasPagamento =
                _repositorioFaturamento.ObterListaFormaPagamento(_pagamentos.Select(x => x.RetornarPagamento()
                                                                                           .CodigoFormaPagamento)
                                                                            .ToList(), TipoPagamento.Outros);

            foreach (var pagamentoLancamento in _pagamentos.Where(x => x.RetornarPagamentoCartao() == null || x.RetornarPagamentoCartao().DataCancelamento == null))
            {
                var descricaoFormaPagamento =
                    descricaoFormasPagamento.FirstOrDefault(x => x.Codigo == pagamentoLancamento.RetornarPagamento()
                                                                                                .CodigoFormaPagamento)
                                            .Descricao;

                descricoes.Add($"({descricaoFormaPagamento} - {pagamentoLancamento.RetornarPagamento().Valor})");
            }

            var concatenado = string.Join(" + ", descricoes);

            return concatenado.Substring(0, System.Math.Min(concatenado.Length, 100));
        }

        /// <summary>
        /// True when the repository counts at least one of the payments' forms as subject to
        /// credit-limit validation.
        /// </summary>
        public bool VerificarValidacaoLimiteCredito()
        {
            var quantidadeFormasPagamento =
                _repositorioFinanceiro.BuscarQuantidadeFormasPagamentoValidaoLimiteCredito(_pagamentos.Select(x => x.RetornarPagamento().CodigoFormaPagamento).ToList());

            return quantidadeFormasPagamento > 0;
        }

        /// <summary>
        /// Same filter as CalcularValorRestante: non-card payments plus card payments without a
        /// cancellation date.
        /// </summary>
        public decimal CalcularValorPagamentos()
        {
            var valorTotalPagamentos = _pagamentos.Where(x => x.RetornarPagamento().TipoPagamento != TipoPagamento.Cartao ||
                                                              x.RetornarPagamento().TipoPagamento == TipoPagamento.Cartao &&
                                                              x.RetornarPagamentoCartao().DataCancelamento == null)
                                                  .Sum(x => x.RetornarPagamento().Valor);
            return valorTotalPagamentos;
        }

        public void ExcluirPagamentoNsu(int numeroControleTransacao)
        {
        }
    }
}
