/*
 * Edits one cash payment line of a billing entry on a Caliburn.Micro screen. The user picks a
 * payment method and, for supermarket or convenience companies, a currency, and typed amounts
 * become saved payment values. The owning screen works with it through four events: it must
 * confirm amount changes, report the total already paid, and react to saves and deletions. A new
 * amount flows through ValorPagamento, AlterarValorPagamento and GravarAlteracaoValor, which caps
 * the stored value at what is still owed and, when change is allowed, moves the excess into
 * change. ValorPagamento and ValorMoeda set each other through the conversion service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Controles;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.DomainObjects;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Negocios.Financeiro;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using ToastNotifications.Lifetime;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels
{
    public class AVistaItemViewModel : PagamentoItemViewModelBase
    {
        #region Delegates

        /// <summary>
        /// Raised after a payment or its method is written so the parent can refresh;
        /// GravarAlteracaoValor, GravarAlteracaoFormaPagamento and ExcluirPagamentoPrazo invoke it
        /// directly, so a handler must be attached before those run.
        /// </summary>
        public delegate void GravarEventHandler();

        /// <summary>
        /// Raised with the code of the payment about to be deleted, before Pagamento.Excluir runs.
        /// </summary>
        public delegate void ExcluirEventHandler(int codigoPagamento);

        /// <summary>
        /// Lets the parent veto an amount change: AlterarValorPagamento saves only if the
        /// confirmation's Sucesso is true after the handlers run.
        /// </summary>
        public delegate void VerificarAlteracaoPagamentoEventHandler(int codigoPagamento, decimal valor, ConfirmacaoEvento confirmacao);

        /// <summary>
        /// The parent writes the total paid across all lines into the ref argument;
        /// RetornarValorPago invokes it directly, so a handler must be attached.
        /// </summary>
        public delegate void BuscarValorPagoEventHandler(ref decimal valorPago);

        #endregion

        #region Eventos

        public event GravarEventHandler EventoGravar;
        public event ExcluirEventHandler EventoExcluir;
        public event VerificarAlteracaoPagamentoEventHandler EventoVerificarAlteracao;
        public event BuscarValorPagoEventHandler EventoBuscaValorPago;

        #endregion

        #region Campos

        /// <summary>
        /// Entry total read once in the constructor; every cap and change calculation compares
        /// against it.
        /// </summary>
        private readonly decimal _valorTotalNota;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly IRepositorioBase _repositorio;
        /// <summary>
        /// Taken from the financial configuration's PermiteTroco, false when no configuration
        /// exists; when false, amounts are stored as typed and change is stored as zero.
        /// </summary>
        private readonly bool _utilizarTroco;
        private readonly EmpresaRepositorio _repositorioEmpresa;
        private readonly ConversaoValorMoedaServico _conversaoValorMoedaServico;
        /// <summary>
        /// Cleared and refilled in place by NomeMoeda, so the bound list keeps the same instance.
        /// </summary>
        private ObservableCollection<Moeda> _moedas;
        /// <summary>
        /// Currency used for every conversion; a default Moeda with Codigo 0 means none and is
        /// saved as a null CodigoMoeda.
        /// </summary>
        private Moeda _moedaAtual;
        private bool _pagamentoMoeda;
        private Visibility _visibilidadeConversaoMoeda;

        #endregion

        #region Construtores

        public AVistaItemViewModel(PagamentoLancamento pagamento, bool modoEdicao, LancamentoFormaPagamentoValidacoesServico pagamentoValidacoes,
            IRepositorioBase repositorio, int codigoEmpresa, int codigoFilial)
            : base(pagamento, modoEdicao, pagamentoValidacoes, codigoEmpresa, codigoFilial)
        {
            _moedas = new ObservableCollection<Moeda>();
            _moedaAtual = new Moeda();
            _visibilidadeConversaoMoeda = Visibility.Collapsed;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _repositorio = repositorio;
            _utilizarTroco = new FinanceiroRepositorio(repositorio).ObterConfiguracao(codigoEmpresa, codigoFilial)?.PermiteTroco ?? false;
            _valorTotalNota = Pagamento.RetornarLancamento().Valor;
            _repositorioEmpresa = new EmpresaRepositorio(repositorio);
            if (_conversaoValorMoedaServico == null)
            {
                _conversaoValorMoedaServico = new ConversaoValorMoedaServico(repositorio);
            }

            // No handler can be attached yet, so EventoGravar is null here and
            // VerificarCodigoFormaPagamento takes its first branch, setting the current method and
            // its name from the stored code without the sale-only check.
            VerificarCodigoFormaPagamento(Pagamento.RetornarPagamento().CodigoFormaPagamento);
            // The check also sets VisibilidadeConversaoMoeda; the currency is loaded only when
            // conversion is shown.
            if (VerificarVisibilidadeConversaoMoeda(_codigoEmpresa))
            {
                VerificarCodigoMoeda(RetornaCodigoMoedaConformeOrigemPagamento());
            }
        }

        /// <summary>
        /// For invoice payments the currency falls back in order: the payment's own, then the
        /// payment method's, then the invoice's. Other origins use only the payment's, which may be
        /// null; VerificarCodigoMoeda ignores null.
        /// </summary>
        private int? RetornaCodigoMoedaConformeOrigemPagamento()
        {
            if (Pagamento.RetornarOrigemPagamento() == OrigemPagamento.Nota)
            {
                return Pagamento.RetornarPagamento().CodigoMoeda ??
                                  new FinanceiroRepositorio(_repositorio).ObterFormaPagamento(Pagamento.RetornarPagamento()
                                          .CodigoFormaPagamento)
                                      ?.CodigoMoeda ?? (Pagamento.RetornarLancamento() as NotaFiscal).CodigoMoeda;
            }

            return Pagamento.RetornarPagamento().CodigoMoeda;
        }

        #endregion

        #region Propriedades

        public Visibility VisibilidadeConversaoMoeda
        {
            get => _visibilidadeConversaoMoeda;
            set
            {
                _visibilidadeConversaoMoeda = value;
                NotifyOfPropertyChange(() => VisibilidadeConversaoMoeda);
            }
        }

        public ObservableCollection<FormaPagamento> FormasPagamento
        {
            get { return _formasPagamento; }
            set
            {
                _formasPagamento = value;
                NotifyOfPropertyChange(() => FormasPagamento);
            }
        }

        public ObservableCollection<Moeda> Moedas
        {
            get { return _moedas; }
            set
            {
                _moedas = value;
                NotifyOfPropertyChange(() => Moedas);
            }
        }

        public string NomeFormaPagamento
        {
            get { return _nomeFormaPagamento; }
            set
            {
                _nomeFormaPagamento = value;

                // Refilled in place from the name search, keeping only sale-only methods, so the
                // bound list keeps its instance.
                _formasPagamento.Clear();
                Pagamento.BuscarFormasPagamentos(_nomeFormaPagamento).Where(x => ValidarFormaPagamentoSomenteVenda(x)).AsEnumerable().ToList().ForEach(x => _formasPagamento.Add(x));
                NotifyOfPropertyChange(() => FormasPagamento);
                NotifyOfPropertyChange(() => NomeFormaPagamento);
            }
        }

        public decimal ValorMoeda
        {
            // Rounded to two places by formatting with "N2" and parsing back.
            get { return decimal.Parse(_valorMoeda.ToString("N2")); }
            set
            {
                // Ignored when unchanged or when no currency name is set. The inequality check
                // also ends the back-and-forth with ValorPagamento's setter, which assigns
                // ValorMoeda from the converted amount.
                if (_valorMoeda != value && !string.IsNullOrEmpty(NomeMoeda))
                {
                    _valorMoeda = value;
                    // Assigning through ValorPagamento saves the payment; when conversion returns
                    // null, the last local amount set is used.
                    ValorPagamento = Math.Round(_conversaoValorMoedaServico.ConverterValorMoeda(_valorMoeda, _moedaAtual.Codigo) ?? _valorOriginal, 2);
                    NotifyOfPropertyChange(() => ValorMoeda);
                    NotifyOfPropertyChange(() => ValorPagamento);
                }
            }
        }

        public string NomeMoeda
        {
            get { return _nomeMoeda; }
            set
            {
                _nomeMoeda = value;
                _moedas.Clear();
                _conversaoValorMoedaServico.BuscarMoedas(_nomeMoeda).AsEnumerable().ToList().ForEach(x => _moedas.Add(x));
                // Typing a name does not change _moedaAtual, which SelecionarMoeda sets; the
                // foreign amount is recomputed from the local amount with the current currency,
                // keeping the old one when conversion returns null.
                ValorMoeda = _conversaoValorMoedaServico.ConverterValorReal(ValorPagamento, _moedaAtual.Codigo) ?? _valorMoeda;
                NotifyOfPropertyChange(() => Moedas);
                NotifyOfPropertyChange(() => NomeMoeda);
                NotifyOfPropertyChange(() => ValorMoeda);
            }
        }

        public FormaPagamento FormaPagamentoAtual
        {
            get { return _formaPagamentoAtual; }
            set
            {
                AlterarFormaPagamento(value);
                NotifyOfPropertyChange(() => FormaPagamentoAtual);
            }
        }
        public decimal ValorPagamento
        {
            get
            {                
                // A saved line shows its stored value; a new one suggests what is still owed, e.g.
                // entry 100.00 with 30.00 already paid gives 70.00.
                return Pagamento.RetornarPagamento().Codigo > 0 ? Pagamento.RetornarPagamento().Valor : Convert.ToDecimal((Pagamento.RetornarLancamento().Valor - Pagamento.ObterValorTotalPagamentosEfetuados()).ToString("N2"));
            }
            set
            {
                // Rejects any value while the typed method name matches no method; this search is
                // not limited to sale-only methods.
                if (Pagamento.BuscarFormasPagamentos(NomeFormaPagamento).Count <= 0)
                {
                    Notificador.ObterInstancia.ShowWarning("Forma de Pagamento Inexistente ou Não Autorizada Para Venda!");
                    return;
                }

                // Only a new local amount recomputes the foreign amount; the save below runs even
                // when the value is unchanged.
                if (value != _valorOriginal)
                {
                    _valorOriginal = value;
                    ValorMoeda = _conversaoValorMoedaServico.ConverterValorReal(_valorOriginal, _moedaAtual.Codigo) ?? _valorMoeda;
                }

                AlterarValorPagamento(value);
                NotifyOfPropertyChange(() => ValorMoeda);
                NotifyOfPropertyChange(() => ValorPagamento);
            }
        }

        public decimal ValorTroco
        {
            // Stored change, shown to two places.
            get { return decimal.Parse(Pagamento.RetornarPagamento().ValorTroco.ToString("N2")); }
            set { NotifyOfPropertyChange(() => value); }
        }
        public decimal ValorTrocoMoeda
        {
            // Change converted into the current currency; 0 when conversion returns null.
            get { return _conversaoValorMoedaServico.ConverterValorReal(Pagamento.RetornarPagamento().ValorTroco, _moedaAtual.Codigo) ?? 0; }
            set { NotifyOfPropertyChange(() => value); }
        }
        #endregion

        #region Metodos

        private bool ValidarFormaPagamentoSomenteVenda(FormaPagamento formaPagamento)
        {
            return formaPagamento != null && formaPagamento.SomenteVenda;
        }

        private void AlterarFormaPagamento(FormaPagamento formaPagamento)
        {
            try
            {
                if (formaPagamento != null)
                {
                    // The payment is written and saved only when the code actually changes and
                    // validation passes.
                    if (Pagamento.RetornarPagamento().CodigoFormaPagamento != formaPagamento.Codigo && _validacoesFormaPagamento.ValidarFormaPagamento(formaPagamento.Codigo))
                    {
                        Pagamento.RetornarPagamento().CodigoFormaPagamento = formaPagamento.Codigo;
                        GravarAlteracaoFormaPagamento(Pagamento.RetornarPagamento(), formaPagamento.Codigo);
                    }

                    // The method becomes current even when validation returns false; only a
                    // ValidarFormaPagamentoExcecao leaves it unchanged and shows its message.
                    _formaPagamentoAtual = formaPagamento;
                }
            }
            catch (ValidarFormaPagamentoExcecao ex)
            {
                Notificador.ObterInstancia.ShowWarning(ex.Message);
            }
        }

        private void AlterarValorPagamento(decimal valorPagamento)
        {
            // The parent decides through this confirmation object; nothing is saved unless Sucesso
            // is true.
            var podeSoltarEvento = new ConfirmacaoEvento();
            EventoVerificarAlteracao?.Invoke(Pagamento.RetornarPagamento().Codigo, valorPagamento, podeSoltarEvento);
            if (podeSoltarEvento.Sucesso)
            {
                if (ValorMoeda > 0.00M)
                {
                    _pagamentoMoeda = true;
                }
                var pagamento = Pagamento.RetornarPagamento();
                // The amount is rounded to two places before saving.
                GravarAlteracaoValor(pagamento, Math.Round( valorPagamento, 2));
            }
        }

        private decimal RetornarValorPago()
        {
            decimal valorPago = default(decimal);
            EventoBuscaValorPago(ref valorPago);
            return valorPago - Pagamento.RetornarPagamento().Valor; //subtrai o pagamento atual para não deixar duplicar
        }

        private void GravarAlteracaoValor(IPagamento pagamento, decimal valorPagamento)
        {
            // A line without a method is not saved; the user gets a warning instead.
            if (pagamento.CodigoFormaPagamento <= 0)
            {
                Notificador.ObterInstancia.ShowWarning("Uma Forma de Pagamento Deve Ser Selecionada.");
                return;
            }

            var valorPago = RetornarValorPago();

            pagamento.Valor = _utilizarTroco ? CalcularValorAVista(valorPago, valorPagamento) : valorPagamento;
            pagamento.DataAtualizacao = DateTime.Now;
            pagamento.CodigoMoeda = _moedaAtual.Codigo == 0 ? null : _moedaAtual.Codigo;
            pagamento.ValorMoeda = ValorMoeda;
            pagamento.ValorTroco = _utilizarTroco ? CalcularValorTroco(valorPago, valorPagamento) : 0.00M;
            
            // Persist first, then notify the parent, then refresh bindings, so the parent's
            // handler sees the saved values.
            Pagamento.AlterarPagamento(pagamento);
            EventoGravar();
            NotifyOfPropertyChange(() => CodigoPagamento);
            NotifyOfPropertyChange(() => ValorTroco);
            NotifyOfPropertyChange(() => ValorPagamento);
        }

        private decimal CalcularValorAVista(decimal valorPago, decimal valorPagamento)
        {
            // Caps the line at what is still owed: when the typed amount exceeds the total or
            // pushes the sum past it, the value becomes total minus paid (total 100, paid 30,
            // typed 150 gives 70).
            decimal valor = valorPagamento > _valorTotalNota ?
                            _valorTotalNota - valorPago :
                            (valorPago + valorPagamento) > _valorTotalNota ? _valorTotalNota - valorPago : valorPagamento;

            // Once the other lines already cover the total exactly, this line stores 0.
            return (valorPago == _valorTotalNota ? 0.00M : valor);
        }

        private decimal CalcularValorTroco(decimal valorPago, decimal valorPagamento)
        {
            // Change is zero while the sum stays under the total. Otherwise this formula gives
            // zero or less, and the sign-flipped version below holds the excess: total 100, paid
            // 30, typed 100 gives -30, then 30.
            decimal valorTroco = (valorPago + valorPagamento) < _valorTotalNota ? 0.00M : (_valorTotalNota - valorPago) - valorPagamento;

            if (valorTroco < 0.00M)
            {
                valorTroco = (valorPago + valorPagamento) < _valorTotalNota ? 0.00M : (valorPagamento - (_valorTotalNota - valorPago));
            }

            // When the other lines already equal the total, the whole typed amount is change.
            return valorPago == _valorTotalNota ? valorPagamento : valorTroco;
        }

        private void GravarAlteracaoFormaPagamento(IPagamento pagamento, int codigoFormaPagamento)
        {
            // Does nothing at all without a validation service.
            if (_validacoesFormaPagamento != null)
            {
                if (pagamento.CodigoFormaPagamento <= 0)
                {
                    Notificador.ObterInstancia.ShowWarning("Uma Forma de Pagamento Deve Ser Selecionada.");
                    return;
                }

                pagamento.CodigoFormaPagamento = codigoFormaPagamento;
                pagamento.DataAtualizacao = DateTime.Now;

                // Only a saved line is persisted; for a new line the code is just set and the
                // parent told through EventoGravar.
                if (pagamento.Codigo > 0)
                {
                    Pagamento.AlterarPagamento(pagamento);
                    Notificador.ObterInstancia.ShowSuccess("Forma de pagamento Alterada");
                }

                EventoGravar();
                NotifyOfPropertyChange(() => CodigoPagamento);
            }
        }

        private bool VerificarVisibilidadeConversaoMoeda(int codigoEmpresa)
        {
            // A company that is not found counts as not supermarket or convenience, hiding the
            // conversion fields.
            var visibilidade = _repositorioEmpresa.ObterEmpresa(codigoEmpresa)?.RamoAtividade == RamoAtividade.SupermercadoConveniencia;
            VisibilidadeConversaoMoeda = visibilidade ? Visibility.Visible : Visibility.Collapsed;

            return VisibilidadeConversaoMoeda == Visibility.Visible;
        }

        protected override void VerificarCodigoFormaPagamento(int codigoFormaPagamento)
        {
            var fp = Pagamento.BuscarFormaPagamento(codigoFormaPagamento);

            // Later calls accept a code only for sale-only methods. An unknown code in edit mode
            // warns and restores the name; a known method not for sale warns and keeps the current
            // one; an unknown code outside edit mode changes nothing.
            if (EventoGravar == null)
            {
                FormaPagamentoAtual = fp;
                NomeFormaPagamento = _formaPagamentoAtual?.Descricao;
            }
            else if (ValidarFormaPagamentoSomenteVenda(fp))
            {
                AlterarFormaPagamento(fp);
                if (_formaPagamentoAtual != null)
                {
                    NomeFormaPagamento = _formaPagamentoAtual.Descricao;
                }
            }
            else if (fp == null && _modoEdicao)
            {
                Notificador.ObterInstancia.ShowWarning("Forma de Pagamento Inexistente!");
                NomeFormaPagamento = _formaPagamentoAtual?.Descricao;
            }
            else if (fp != null)
            {
                Notificador.ObterInstancia.ShowWarning("Forma de pagamento não autorizada para venda!");
            }

            NotifyOfPropertyChange(() => CodigoFormaPagamento);
            NotifyOfPropertyChange(() => NomeFormaPagamento);
        }

        protected void VerificarCodigoMoeda(int? codigoMoeda)
        {
            // Null means no currency; nothing changes.
            if (codigoMoeda == default(int?)) return;

            var moeda = _conversaoValorMoedaServico.BuscarMoeda(codigoMoeda);

            if (moeda != null)
            {
                _moedaAtual = moeda;
            }
            else
            {
                Notificador.ObterInstancia.ShowWarning("Moeda Inexistente!");
            }

            // Resetting NomeMoeda reruns the currency search and recomputes ValorMoeda for the
            // current currency, also after an unknown code.
            NomeMoeda = _moedaAtual.Descricao;
            NotifyOfPropertyChange(() => NomeMoeda);
            NotifyOfPropertyChange(() => ValorMoeda);
        }

        /// <summary>
        /// Used for autocomplete picks, whose list is already limited to sale-only methods, so no
        /// extra check runs.
        /// </summary>
        private void VerificarCodigoFormaPagamento(FormaPagamento formaPagamento)
        {
            AlterarFormaPagamento(formaPagamento);
            NotifyOfPropertyChange(() => CodigoFormaPagamento);
        }

        private void AlterarPagamentoExclusao()
        {
            // Acts only when more than one other "Outros" line exists, their sum is still below
            // the total, the deleted line holds a value or change, and it is not the last in the
            // list; then the last remaining line is adjusted.
            List<IPagamento> pagamentosFiltrados = new List<IPagamento>();
            var pagamentoExc = Pagamento.RetornarPagamento();
            var listaPagamentos = Pagamento.BuscarPagamentos(TipoPagamento.Outros, Pagamento.RetornarLancamento().Codigo);

            listaPagamentos.Where(x => x.Codigo != Pagamento.RetornarPagamento().Codigo).ToList().ForEach(x => pagamentosFiltrados.Add(x));

            if (pagamentosFiltrados.Count > 1)
            {
                if (pagamentosFiltrados.Sum(x => x.Valor) < _valorTotalNota)
                {
                    if (pagamentoExc.Valor != 0.00M || pagamentoExc.ValorTroco != 0.00M)
                    {
                        if (listaPagamentos.Last().Codigo != pagamentoExc.Codigo)
                        {
                            AlterarPagamento(pagamentosFiltrados, pagamentoExc);
                        }
                    }
                }
            }
        }

        private void AlterarPagamento(List<IPagamento> pagamentosFiltrados, IPagamento pagamentoExcluido)
        {
            int codigoPagamentoAtual = pagamentoExcluido.Codigo;
            var pagamentoAnterior = pagamentosFiltrados.Last();
            // The current payment's Codigo is set to the earlier line's code while that line is
            // saved, and restored afterwards.
            Pagamento.RetornarPagamento().Codigo = pagamentoAnterior.Codigo;
            // The earlier line takes back at most its own change. If the removed line held less
            // than that change, it gains the removed line's value.
            pagamentoAnterior.Valor += pagamentoExcluido.Valor > pagamentoAnterior.ValorTroco ? pagamentoAnterior.ValorTroco : pagamentoExcluido.Valor;
            pagamentoAnterior.DataAtualizacao = DateTime.Now;
            // Change shrinks by the removed value but not below zero: change 20.00 with 15.00
            // removed leaves 5.00; with 30.00 removed, 0.00.
            pagamentoAnterior.ValorTroco = (pagamentoAnterior.ValorTroco - pagamentoExcluido.Valor) > 0.00M ? pagamentoAnterior.ValorTroco - pagamentoExcluido.Valor : 0.00M;
            Pagamento.AlterarPagamento(pagamentoAnterior);
            Pagamento.RetornarPagamento().Codigo = codigoPagamentoAtual;
        }

        public void ExcluirPagamentoPrazo()
        {
            try
            {
                // Sharing back runs before deletion, while this line's value and change can still
                // be read.
                if (_utilizarTroco)
                {
                    AlterarPagamentoExclusao();
                }

                // The parent is told the code before Pagamento.Excluir; any exception in these
                // steps becomes an error message.
                EventoExcluir(Pagamento.RetornarPagamento().Codigo);
                Pagamento.Excluir();
                EventoGravar();
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError(ex.Message);
            }
        }

        public void SelecionarItem(ActionExecutionContext context)
        {
            // The source must be an AutoCompleteTextBox holding a FormaPagamento.
            VerificarCodigoFormaPagamento((FormaPagamento) (context.Source as AutoCompleteTextBox).ItemSelecionado);
        }

        public void SelecionarMoeda(ActionExecutionContext context)
        {
            // Only stores the pick; nothing is recomputed or saved here.
            _moedaAtual = (Moeda) (context.Source as AutoCompleteTextBox).ItemSelecionado;
        }

        public void BuscarFormaPagamentoCodigo(ActionExecutionContext context)
        {
            // Acts on Enter or Tab only. Text of digits alone is taken as a method code, and a
            // digit string too large for int makes int.Parse throw. Other text that differs from
            // the current method's name is rejected and the name restored; empty text with no
            // current method passes silently.
            if ((context.EventArgs as KeyEventArgs).Key == Key.Return
                || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
            {
                string valor = ((TextBox)context.Source).Text;

                if (valor != string.Empty)
                {
                    if (!valor.AsEnumerable().Any(x => !char.IsDigit(x)))
                    {
                        VerificarCodigoFormaPagamento(int.Parse(valor));
                        return;
                    }
                }

                if (valor != (_formaPagamentoAtual?.Descricao ?? string.Empty))
                {
                    Notificador.ObterInstancia.ShowWarning("Forma de Pagamento Inexistente!");
                    NomeFormaPagamento = _formaPagamentoAtual?.Descricao;
                }
            }
        }

        public void BuscarMoedaCodigo(ActionExecutionContext context)
        {
            if ((context.EventArgs as KeyEventArgs).Key == Key.Return
                || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
            {
                string valor = ((TextBox)context.Source).Text;

                if (valor != string.Empty)
                {
                    if (!valor.AsEnumerable().Any(x => !char.IsDigit(x)))
                    {
                        VerificarCodigoMoeda(int.Parse(valor));
                        return;
                    }
                }

                if (valor != _moedaAtual.Descricao)
                {
                    // No warning when the typed text is empty and no currency is set; otherwise a
                    // mismatch warns and restores the name.
                    if (_moedaAtual.Descricao != null || !string.IsNullOrEmpty(valor))
                    {
                        Notificador.ObterInstancia.ShowWarning("Moeda Inexistente!");
                        NomeMoeda = _moedaAtual.Descricao;
                    }
                }
            }
        }

        public void ValorPagamento_KeyDown(ActionExecutionContext context)
        {
            // Tab commits the typed amount through ValorPagamento, parsed with the current
            // culture; text that does not parse is ignored.
            if ((context.EventArgs as KeyEventArgs)?.Key == Key.Tab)
            {
                if ((context.Source as TextBox) is TextBox textBox &&
                    decimal.TryParse(textBox.Text, out var valor))
                {
                    ValorPagamento = valor;
                }
            }
        }
        #endregion
    }
}
