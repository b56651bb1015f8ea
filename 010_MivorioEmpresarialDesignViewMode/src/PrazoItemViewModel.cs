/*
 * Backs one deferred (installment) payment entry in a WPF screen. It holds the typed payment
 * value, the down payment, the due-date interval text and the chosen payment method, and it hands
 * saving and installment generation to the inherited Pagamento object. The parent screen is
 * reached through events: it approves value changes, supplies the remaining amount, is told when
 * the entry is saved and when it is deleted. Changing the method or the value saves the payment
 * and regenerates the installments. Each regeneration builds a new ParcelasPrazoViewModel, whose
 * EventoAtualizou sends edits of single installments to AlterarParcela, which spreads the
 * remaining total over the later installments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Mivorio.Empresarial.Controles;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Faturamento;
using ToastNotifications.Messages;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace Mivorio.Empresarial.Design.ViewModels
{
    public class PrazoItemViewModel : PagamentoItemViewModelBase
    {
        /// <summary>
        /// Raw due-date interval text entered by the user, passed as is to
        /// GerarParcelasAutomaticamente.
        /// </summary>
        private string _intervalosVencimentos;
        /// <summary>
        /// Loaded once, in the constructor, for the company and branch of the lancamento; while
        /// null, the due-date interval field stays hidden.
        /// </summary>
        private ConfiguracoesFinanceiro _configuracoesFinanceiro;

        private readonly IRepositorioBase _repositorioBase;

        /// <summary>
        /// Replaced with a new instance every time installments are regenerated, so views must bind
        /// through the Parcelas property, not keep a reference.
        /// </summary>
        private ParcelasPrazoViewModel _parcelas;

        private Visibility _visibilidadeValorEntrada;
        private Visibility _visibilidadeIntervalosVencimento;
        private Visibility _visibilidadeJurosCompostos;

        private readonly int _codigoUsuario;
        /// <summary>
        /// Down payment, either an amount or a percentage depending on the current method's
        /// InformarValorEntradaEmPercentual; reset to zero when rejected or when the method takes
        /// no down payment.
        /// </summary>
        private decimal _valorEntrada;
        /// <summary>
        /// Value typed in the field; it differs from the stored payment's Valor until
        /// AlterarValorPagamento saves it.
        /// </summary>
        private decimal _valorPagamento;
        private decimal _valorTotalJurosCompostos;

        public PrazoItemViewModel(PagamentoLancamento pagamento, bool modoEdicao, LancamentoFormaPagamentoValidacoesServico validacoesFormaPagamento, int codigoUsuario, int codigoEmpesa, IRepositorioBase repositorioBase)
            : base(pagamento, modoEdicao, validacoesFormaPagamento, codigoEmpesa)
        {
            _repositorioBase = repositorioBase;
            _codigoUsuario = codigoUsuario;
            // Resolves the stored method code through the overridden int overload, which sets
            // _formaPagamentoAtual and the displayed name before anything below reads them.
            this.VerificarCodigoFormaPagamento(this.Pagamento.RetornarPagamento().CodigoFormaPagamento);
            // Parcelas must exist before GerarParcelas can run, because AlterarParcela copies
            // installments into _parcelas.Itens.
            CriarTelaParcelas();
            // A saved payment (Codigo > 0) shows its stored value; a new one starts at zero so
            // BuscarValorRestanteCampoPagar can later fill in the remaining amount.
            ValorPagamento = pagamento.RetornarPagamento().Codigo > 0 ? pagamento.RetornarPagamento().Valor : decimal.Zero;
            // Must run before VerificarVisibilidadeIntervalosVencimento, which reads the loaded
            // configuration.
            BuscarConfiguracoesFinanceiro();
            VerificarVisibilidadeValorEntrada();
            VerificarVisibilidadeIntervalosVencimento();
            VerificarVisibilidadeJurosCompostos();
            AtualizarJurosCompostos();
        }

        #region Visibilidade
        public Visibility VisibilidadeValorEntrada
        {
            get => _visibilidadeValorEntrada;
            set
            {
                _visibilidadeValorEntrada = value;
                NotifyOfPropertyChange(() => VisibilidadeValorEntrada);
            }
        }

        public Visibility VisibilidadeIntervalosVencimento
        {
            get => _visibilidadeIntervalosVencimento;
            set
            {
                _visibilidadeIntervalosVencimento = value;
                NotifyOfPropertyChange(() => VisibilidadeIntervalosVencimento);
            }
        }

        public Visibility VisibilidadeJurosCompostos
        {
            get => _visibilidadeJurosCompostos;
            set
            {
                _visibilidadeJurosCompostos = value;
                NotifyOfPropertyChange(() => VisibilidadeJurosCompostos);
            }
        }
        #endregion Visibilidade

        #region Properties
        public decimal ValorEntrada
        {
            // Rounds the stored value to two decimals by formatting with N2 and parsing back under
            // the current culture, e.g. 12.3456 reads as 12.35.
            get => decimal.Parse(_valorEntrada.ToString("N2"));
            // The setter validates instead of assigning; a rejected value is stored as zero and
            // the field is refreshed.
            set => ValidarEntrada(value);
        }

        public string DescricaoEntrada
        {
            get
            {
                // In percentage mode ValidarValorEntrada caps the entry at 100, so the label tells
                // the user which unit is expected.
                return _formaPagamentoAtual != null && _formaPagamentoAtual.InformarValorEntradaEmPercentual ? $"% Entrada" : $"Valor Entrada";
            }
        }
        public string DescricaoPagamento
        {
            get
            {
                return this.RetornarDescricaoPagamento();
            }
        }
        public ObservableCollection<FormaPagamento> FormasPagamento
        {
            get => _formasPagamento;
            set
            {
                _formasPagamento = value;
                NotifyOfPropertyChange(() => FormasPagamento);
            }
        }

        public string IntervalosVencimento
        {
            get => _intervalosVencimentos;
            set
            {
                _intervalosVencimentos = value;
                NotifyOfPropertyChange(() => IntervalosVencimento);
            }
        }

        public string NomeFormaPagamento
        {
            get => _nomeFormaPagamento;
            set
            {
                _nomeFormaPagamento = value;
                // Clears and refills the same ObservableCollection instead of replacing it, and
                // keeps only methods marked SomenteVenda among those found for the typed text.
                _formasPagamento.Clear();
                Pagamento.BuscarFormasPagamentos(_nomeFormaPagamento)
                                                .AsEnumerable()
                                                .Where(x => ValidarFormaPagamentoSomenteVenda(x))
                                                .ToList()
                                                .ForEach(x => _formasPagamento.Add(x));
                NotifyOfPropertyChange(() => FormasPagamento);
                NotifyOfPropertyChange(() => NomeFormaPagamento);
                NotifyOfPropertyChange(() => DescricaoPagamento);
            }
        }

        public FormaPagamento FormaPagamentoAtual
        {
            get => _formaPagamentoAtual;
            set
            {
                // AlterarFormaPagamento may reject the value and keep the previous method; the
                // notification still fires so the bound control goes back to the actual current
                // method.
                AlterarFormaPagamento(value);
                NotifyOfPropertyChange(() => FormaPagamentoAtual);
            }
        }

        public ParcelasPrazoViewModel Parcelas
        {
            get => _parcelas;
            set
            {
                _parcelas = value;
                NotifyOfPropertyChange(() => Parcelas);
                NotifyOfPropertyChange(() => Parcelas);
            }
        }

        public decimal ValorPagamento
        {
            get => decimal.Parse(_valorPagamento.ToString("N2"));
            // Only stores the value; it is saved by AlterarValorPagamento on Return or by
            // GerarParcelas.
            set
            {
                _valorPagamento = value;
                NotifyOfPropertyChange(() => ValorPagamento);
            }
        }

        public decimal ValorTotalJurosCompostos
        {
            get => decimal.Parse(_valorTotalJurosCompostos.ToString("N2"));
            set
            {
                _valorTotalJurosCompostos = value;
                NotifyOfPropertyChange(() => ValorTotalJurosCompostos);
            }
        }
        #endregion

        #region Eventos customizados
        public delegate void GravarEventHandler();
        /// <summary>
        /// Invoked only after a null check, and also used as a flag: success and "not authorised"
        /// messages appear only when something is subscribed.
        /// </summary>
        public event GravarEventHandler EventoGravar;
        public delegate void ExcluirEventHandler(int codigoPagamento);
        /// <summary>
        /// Invoked without a null check, so a subscriber must be attached before deleting or before
        /// a minimum-installment error can occur.
        /// </summary>
        public event ExcluirEventHandler EventoExcluir;
        public delegate void VerificarAlteracaoPagamentoEventHandler(int codigoPagamento, decimal valor, ConfirmacaoEvento confirmacao);
        /// <summary>
        /// The handler decides through ConfirmacaoEvento.Sucesso whether a new payment value may be
        /// saved; it must be subscribed before the user confirms a value with Return.
        /// </summary>
        public event VerificarAlteracaoPagamentoEventHandler EventoVerificarAlteracao;

        /// <summary>
        /// Raised without a null check; the handler is expected to write the remaining amount into
        /// the argument's Valor.
        /// </summary>
        public event Tecnologia.Eventos.Eventos.BuscarValorRestantePagamentoEvento BuscarValorRestanteEvento;
        #endregion

        #region EventosTela
        public void SelecionarItem(ActionExecutionContext context)
        {
            // Assumes the action comes from an AutoCompleteTextBox whose selected item is a
            // FormaPagamento; this path skips the SomenteVenda filter of the int overload.
            var formaPagamento = (FormaPagamento)(context.Source as AutoCompleteTextBox).ItemSelecionado;
            VerificarCodigoFormaPagamento(formaPagamento);
        }

        public void BuscarValorRestanteCampoPagar()
        {
            // Only unsaved payments are prefilled, and only when the field holds zero or less; a
            // positive value already typed is kept.
            if (Pagamento.RetornarPagamento().Codigo == 0)
            {
                ValorPagamento = ValorPagamento <= decimal.Zero ? BuscarValorRestante() : ValorPagamento;
            }
        }

        public void AlterarValorPagamento(ActionExecutionContext context)
        {
            // Tab only updates the field, while Return also saves, so leaving the field never
            // triggers the approval event.
            if ((context.EventArgs as KeyEventArgs).Key == System.Windows.Input.Key.Return ||
                (context.EventArgs as KeyEventArgs).Key == System.Windows.Input.Key.Tab)
            {
                var valorInformado = (context.Source as TextBox).Text.Trim();
                // Accepts only digits and commas, so "150,50" parses under the current culture,
                // while "1.500,00" or "-5" are ignored and leave the value unchanged.
                if (valorInformado != string.Empty && valorInformado.AsEnumerable().All(x => Char.IsDigit(x) || x == ','))
                {
                    ValorPagamento = decimal.Parse(valorInformado);
                    if ((context.EventArgs as KeyEventArgs).Key == System.Windows.Input.Key.Return)
                    {
                        AlterarValorPagamento(ValorPagamento);
                    }
                }
            }
        }

        public void BuscarFormaPagamentoCodigo(ActionExecutionContext context)
        {
            if ((context.EventArgs as KeyEventArgs).Key == System.Windows.Input.Key.Return ||
                (context.EventArgs as KeyEventArgs).Key == System.Windows.Input.Key.Tab)
            {
                var codigoFormaPagamento = (context.Source as AutoCompleteTextBox).Text;
                // Text made only of digits is treated as a method code, e.g. "12" looks up code 12
                // and returns.
                if (codigoFormaPagamento != string.Empty && !codigoFormaPagamento.AsEnumerable().Any(x => !Char.IsDigit(x)))
                {
                    VerificarCodigoFormaPagamento(int.Parse(codigoFormaPagamento));
                    return;
                }

                // Any other text that is not the current method's description is rejected and the
                // field is restored to that description.
                if (_formaPagamentoAtual != null && codigoFormaPagamento != _formaPagamentoAtual.Descricao)
                {
                    Notificador.ObterInstancia.ShowWarning("Forma de Pagamento Inexistente!");
                    NomeFormaPagamento = _formaPagamentoAtual.Descricao;
                }
            }
        }
        #endregion
        #region Métodos
        private void BuscarConfiguracoesFinanceiro()
        {
            var lancamento = Pagamento.RetornarLancamento();
            // The filter is built by interpolating the two integer codes of the lancamento.
            _configuracoesFinanceiro = _repositorioBase
                .BuscarPorQueryGerador<ConfiguracoesFinanceiro>($"CD_EMPRESA = {lancamento.CodigoEmpresa} AND CD_FILIAL = {lancamento.CodigoFilial}");
        }

        /// <summary>
        /// Requires _formaPagamentoAtual to be set. In percentage mode the limit is 100; otherwise
        /// the entry may not exceed the typed payment value, or, while that is zero, the remaining
        /// amount from the parent. Example: with ValorPagamento 500, an entry of 600 is rejected.
        /// </summary>
        private bool ValidarValorEntrada(decimal valorEntrada)
        {
            if (_formaPagamentoAtual.InformarValorEntradaEmPercentual)
            {
                return valorEntrada <= 100M;
            }

            if (ValorPagamento > decimal.Zero)
            {
                return ValorPagamento >= valorEntrada;
            }

            return valorEntrada <= BuscarValorRestante();
        }

        private void ValidarEntrada(decimal valorEntrada)
        {
            if (!ValidarValorEntrada(valorEntrada))
            {
                Notificador.ObterInstancia.ShowWarning("Não é possível informa entrada maior que 100% do valor restante/a pagar");
                _valorEntrada = default;
            }
            else
            {
                _valorEntrada = valorEntrada;
            }

            NotifyOfPropertyChange(() => ValorEntrada);
        }

        private decimal BuscarValorRestante()
        {
            // The argument object is filled by the BuscarValorRestanteEvento handler, and its
            // Valor is read back after the call.
            var evento = new BuscarValorArgumentoEvento<decimal>();
            BuscarValorRestanteEvento(evento);
            return evento.Valor;
        }

        private void VerificarVisibilidadeValorEntrada()
        {
            // Shown only in edit mode and only when the current method asks for a down payment; a
            // null method counts as not asking.
            VisibilidadeValorEntrada = !_modoEdicao || !(_formaPagamentoAtual?.InformarValorEntrada ?? false)
                ? Visibility.Collapsed
                : Visibility.Visible;
            // The label depends on the same method, so it is refreshed with the visibility.
            NotifyOfPropertyChange(() => DescricaoEntrada);
        }

        private void VerificarVisibilidadeIntervalosVencimento()
        {
            // Intervals can only be typed before the payment is saved (Codigo 0) and only when the
            // financial configuration enables them.
            VisibilidadeIntervalosVencimento = Pagamento.RetornarPagamento().Codigo != 0 || !(_configuracoesFinanceiro?.ExibirIntervalosVencimento ?? false)
                ? Visibility.Collapsed
                : Visibility.Visible;
        }

        private void VerificarVisibilidadeJurosCompostos()
        {
            // Null installments count as zero, so the interest field stays hidden until some
            // installment carries compound interest.
            var valorTotalJurosCompostos = Pagamento.RetornarPagamento().Parcelas?.Sum(x => x.ValorJurosCompostos)
                ?? decimal.Zero;
            VisibilidadeJurosCompostos = valorTotalJurosCompostos > decimal.Zero
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        private string RetornarDescricaoPagamento()
        {
            // Saved payments read "code - description - R$ value" with two decimals; anything else
            // shows the unsaved marker.
            return _formaPagamentoAtual != null && Pagamento.RetornarPagamento().Codigo > 0
                ? $"{ Pagamento.RetornarPagamento().CodigoFormaPagamento} - {_formaPagamentoAtual.Descricao} - R$ {Pagamento.RetornarPagamento().Valor.ToString("n2")}"
                : "PAGAMENTO NÃO SALVO";
        }

        private void AlterarParcela(IPagamentoParcela parcela, ConfirmacaoEvento confirmacao)
        {
            // Sums the installments up to the edited one, using the new value for the edited one.
            // Example: total 300 over three installments of 100; setting installment 2 to 250
            // gives 100 + 250 = 350 > 300 and is rejected. The last installment's value cannot be
            // changed, because it is derived from the others.
            if(Pagamento.RetornarPagamento().Parcelas.Where(x => x.NumeroParcela <= parcela.NumeroParcela).Sum(x => x.Codigo == parcela.Codigo ? parcela.Valor : x.Valor ) > Pagamento.RetornarPagamento().Valor ||
                (parcela.NumeroParcela == Pagamento.RetornarPagamento().Parcelas.Count && Pagamento.RetornarPagamento().Parcelas.Last().Valor != parcela.Valor))
            {
                Notificador.ObterInstancia.ShowWarning("Valor Superior ao Valor Restante!");
                confirmacao.Sucesso = false;
            }
            else
            {
                confirmacao.Sucesso = true;
                Pagamento.AlterarParcela(parcela);
                // Spreads what is left over the later installments, then copies every installment
                // into the item view model with the same NumeroParcela so the grid shows the new
                // values.
                RecalcularValorParcelasSubSequentes(parcela);
                Pagamento.RetornarPagamento()
                    .Parcelas.ForEach(x => _parcelas.Itens.FirstOrDefault(y => y.NumeroParcela == x.NumeroParcela).Parcela = x);
                Notificador.ObterInstancia.ShowSuccess("Valor Salvo!");
            }
        }

        private void RecalcularValorParcelasSubSequentes(IPagamentoParcela parcelaAlterada)
        {
            var pagamentoLancamento = Pagamento.RetornarPagamento();
            // Reads the values now in the list. Example: total 100 over four installments,
            // installment 1 set to 0, leaves 100 for the other three.
            var valorParcelaAlterar = pagamentoLancamento.Valor -
                pagamentoLancamento.Parcelas.Where(x => x.NumeroParcela <= parcelaAlterada.NumeroParcela)
                                            .Sum(y => y.Valor);

            // Nothing is spread when the edits already exceed the total, when there is a single
            // installment, or when the last one was edited.
            if(valorParcelaAlterar >= decimal.Zero && pagamentoLancamento.Parcelas.Count > 1 && parcelaAlterada.NumeroParcela < pagamentoLancamento.Parcelas.Count)
            {
                // Continuing the example: 100 / 3 rounds to 33.33, and the difference 100 - 99.99
                // = 0.01 goes to the first following installment, which becomes 33.34.
                var valorParcela = Math.Round(valorParcelaAlterar / (pagamentoLancamento.Parcelas.Count - parcelaAlterada.NumeroParcela), 2);
                var diferencaArredondamento = valorParcelaAlterar - (valorParcela * (pagamentoLancamento.Parcelas.Count - parcelaAlterada.NumeroParcela));
                List<IPagamentoParcela> parcelasAlterar = pagamentoLancamento.Parcelas
                    .Where(x => x.NumeroParcela > parcelaAlterada.NumeroParcela)
                    .ToList();
                parcelasAlterar
                    .ToList()
                    .ForEach(y =>
                    {
                        Pagamento.AlterarParcela(RetornarParcelaAlterada(y, valorParcela + (y == parcelasAlterar.First() ? diferencaArredondamento : decimal.Zero)));
                    });

                NotifyOfPropertyChange(() => ValorPagamento);
            }
        }

        private IPagamentoParcela RetornarParcelaAlterada(IPagamentoParcela parcela, decimal valorParcela)
        {
            // Changes the given instance in place and returns it, stamping the current time as its
            // update date.
            parcela.DataAtualizacao = DateTime.Now;
            parcela.Valor = valorParcela;
            return parcela;
        }

        private void AlterarFormaPagamento(FormaPagamento formaPagamento)
        {
            try
            {
                if (formaPagamento != null)
                {
                    // Keeping the same code needs no check; a different code must pass the
                    // validation service, which can throw ValidarFormaPagamentoExcecao, shown as a
                    // warning below.
                    if (Pagamento.RetornarPagamento().CodigoFormaPagamento == formaPagamento.Codigo || _validacoesFormaPagamento.ValidarFormaPagamento(formaPagamento.Codigo))
                    {
                        var pagamento = Pagamento.RetornarPagamento();

                        // Computed before the code is overwritten, so it records whether the
                        // method really changed.
                        bool novaFormaPagamento = (pagamento.CodigoFormaPagamento != formaPagamento.Codigo);
                        Pagamento.RetornarPagamento().CodigoFormaPagamento = formaPagamento.Codigo;

                        // Only a saved payment is saved again here, which also regenerates
                        // installments; unsaved payments just keep the new code.
                        if (Pagamento.RetornarPagamento().Codigo > 0)
                        {
                            GravarFormaPagamento(Pagamento.RetornarPagamento(), Pagamento.RetornarPagamento().Valor);
                            if (EventoGravar != null)
                            {
                                Notificador.ObterInstancia.ShowSuccess("Forma de pagamento Alterada");
                            }
                        }

                        _formaPagamentoAtual = formaPagamento;
                        NotifyOfPropertyChange(() => DescricaoPagamento);
                        NotifyOfPropertyChange(() => CodigoPagamento);
                        // Installments are regenerated only when the method changed, since their
                        // rules depend on it.
                        if (novaFormaPagamento)
                        {
                            GerarParcelas();
                        }
                        VerificarVisibilidadeValorEntrada();
                        VerificarVisibilidadeIntervalosVencimento();
                        VerificarVisibilidadeJurosCompostos();
                    }
                }
            }
            catch (ValidarFormaPagamentoExcecao ex)
            {
                Notificador.ObterInstancia.ShowWarning(ex.Message);
            }
        }

        private bool ValidarValorPagamento(decimal valorPagamento)
        {
            // In amount mode the payment must cover the down payment, e.g. 200 against an entry of
            // 250 is rejected; in percentage mode there is no check.
            if (!_formaPagamentoAtual.InformarValorEntradaEmPercentual && valorPagamento < ValorEntrada)
            {
                Notificador.ObterInstancia.ShowWarning("Valor de pagamento informado menor que o valor de entrada!");
                return false;
            }

            return true;
        }
        private void AlterarValorPagamento(decimal valorPagamento)
        {
            // An unchanged value is skipped; a changed one is saved only when the parent sets
            // Sucesso through EventoVerificarAlteracao.
            if (valorPagamento != Pagamento.RetornarPagamento().Valor && ValidarValorPagamento(valorPagamento))
            {
                var confirmacao = new ConfirmacaoEvento();
                EventoVerificarAlteracao(Pagamento.RetornarPagamento().Codigo, valorPagamento, confirmacao);
                if (confirmacao.Sucesso)
                {   
                    var pagamento = Pagamento.RetornarPagamento();
                    GravarFormaPagamento(pagamento, valorPagamento);
                    VerificarVisibilidadeValorEntrada();
                    VerificarVisibilidadeIntervalosVencimento();
                    VerificarVisibilidadeJurosCompostos();
                    NotifyOfPropertyChange(() => DescricaoPagamento);
                }
            }
        }

        private void GravarFormaPagamento(IPagamento pagamento, decimal valorPagamento)
        {
            // Without a method code nothing is saved and no installments are generated.
            if (pagamento.CodigoFormaPagamento <= 0)
            {
                Notificador.ObterInstancia.ShowWarning("Uma Forma de Pagamento Deve Ser Selecionada.");
                return;
            }

            pagamento.Valor = valorPagamento;
            pagamento.DataAtualizacao = DateTime.Now;
            Pagamento.AlterarPagamento(pagamento);
            // Saving always regenerates installments before EventoGravar tells the parent the
            // entry was saved.
            GerarParcelas();
            VerificarVisibilidadeJurosCompostos();
            if (EventoGravar != null)
            {
                EventoGravar();
            }
            NotifyOfPropertyChange(() => CodigoPagamento);
        }

        private void CriarTelaParcelas()
        {
            // Each call builds a new child view model from the current installment list and
            // subscribes AlterarParcela to its edits.
            var opcoesFormasPagamento = new ParcelasPrazoViewModel(Pagamento.RetornarPagamento().Parcelas, _modoEdicao, _codigoUsuario, Pagamento.RetornarOrigemPagamento());
            opcoesFormasPagamento.EventoAtualizou += AlterarParcela;
            Parcelas = opcoesFormasPagamento;
        }

        protected override void VerificarCodigoFormaPagamento(int codigoFormaPagamento)
        {
            // The lookup runs before the zero check; code 0 then leaves everything unchanged,
            // including the description.
            var formaPagamento = Pagamento.BuscarFormaPagamento(codigoFormaPagamento);
            if (codigoFormaPagamento == 0)
            {
                return;
            }

            // The method already stored is adopted without validation, so a saved payment keeps a
            // method even if it is not marked SomenteVenda.
            if (Pagamento.RetornarPagamento().CodigoFormaPagamento == codigoFormaPagamento)
            {
                _formaPagamentoAtual = formaPagamento;
                NomeFormaPagamento = formaPagamento?.Descricao ?? "";
            }
            else if (ValidarFormaPagamentoSomenteVenda(formaPagamento))
            {
                AlterarFormaPagamento(formaPagamento);
                if (formaPagamento != null)
                {
                    NomeFormaPagamento = formaPagamento?.Descricao ?? "";
                }
            }
            else if (formaPagamento == null && _modoEdicao)
            {
                Notificador.ObterInstancia.ShowWarning("Forma de Pagamento Inexistente!");
                NomeFormaPagamento = _formaPagamentoAtual?.Descricao;
            }
            else if(formaPagamento != null && EventoGravar != null)
            {
                Notificador.ObterInstancia.ShowWarning("Forma de pagamento não autorizada para venda!");
            }

            NotifyOfPropertyChange(() => DescricaoPagamento);
        }

        private void VerificarCodigoFormaPagamento(FormaPagamento formaPagamento)
        {
            AlterarFormaPagamento(formaPagamento);
            // Used for autocomplete selections; it goes straight to AlterarFormaPagamento without
            // the SomenteVenda filter of the int overload.
            NotifyOfPropertyChange(() => CodigoFormaPagamento);
        }

        private bool ValidarFormaPagamentoSomenteVenda(FormaPagamento formaPagamento)
        {
            return formaPagamento != null && formaPagamento.SomenteVenda;
        }

        public void ExcluirPagamentoPrazo()
        {
            try
            {
                // The parent is told first, then the payment is deleted; any exception from either
                // step becomes an error notification.
                EventoExcluir(Pagamento.RetornarPagamento().Codigo);
                Pagamento.Excluir();
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError(ex.Message);
            }
        }

        public void GerarParcelas()
        {
            try
            {
                // When the typed value differs from the stored one, the value is saved first. That
                // save calls GerarParcelas again, and once the values match the generation branch
                // runs; if the parent rejects the value, nothing is generated.
                if(_valorPagamento != Pagamento.RetornarPagamento().Valor)
                {
                    AlterarValorPagamento(_valorPagamento);
                }                
                else if (Pagamento?.RetornarPagamento()?.Codigo > 0)
                {
                    // Generation runs only for a saved payment, using the raw interval text and
                    // the current down payment.
                    Pagamento.GerarParcelasAutomaticamente(_intervalosVencimentos, _valorEntrada);

                    // When the method takes a down payment, the entry is kept and the user is told
                    // it is booked separately; otherwise any typed entry is cleared.
                    if (_formaPagamentoAtual.InformarValorEntrada)
                    {
                        Notificador.ObterInstancia.ShowWarning("Forma de Pagamento com Valor de Entrada configurado. Para valor de entrada, gerado lançamento diário.");
                    }
                    else
                    {
                        _valorEntrada = default;
                    }

                    CriarTelaParcelas();
                }

                AtualizarJurosCompostos();
            }
            catch (ValorMinimoPermitidoParcelaExcecao ex)
            {
                // When an installment falls below the allowed minimum, the registered method is
                // removed and the parent is told to drop this payment.
                Pagamento.RemoverFormaPagamentoRegistrada();
                EventoExcluir(Pagamento.RetornarPagamento().Codigo);
                Notificador.ObterInstancia.ShowError(ex.Message);
            }
        }

        private void AtualizarJurosCompostos()
        {
            // Recomputes the total from the current installments after every generation; with no
            // installments the total is zero.
            var valorTotalJurosCompostos = Pagamento.RetornarPagamento().Parcelas
                    ?.Sum(x => x.ValorJurosCompostos) ?? decimal.Zero;
            ValorTotalJurosCompostos = valorTotalJurosCompostos;
        }
        #endregion

    }
}
