/*
 * Runs a payment screen for one billing entry, splitting its amount across three child screens:
 * cash, card/TEF and instalments. The constructor first loads the entry, its customer and the edit
 * mode, then builds the child screens, which share that state. The child screens call back through
 * events to validate an edited amount, to ask for the paid or remaining total, and to trigger a
 * refresh. Totals are recomputed from the child screens' items on every read, and AtualizarValores
 * re-raises the property notifications after any change. The card screen exists only for invoices
 * and quotes, where a TEF terminal is configured from an ini file and connected behind a modal
 * wait dialog.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Design.Tecnologia.Enums;
using Mivorio.Empresarial.Design.Tecnologia.Eventos;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF.Administrativo;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Faturamento.Parametros;
using Mivorio.Empresarial.Entities.Financeiro.Cartoes;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Negocios.Configuracoes;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.TEF;
using Mivorio.TEF.Entidades.Base;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels
{
    public class PagamentosViewModel : Screen
    {
        #region Variáveis

        private RelayCommand _atalhoNavegacaoTelas;
        private RelayCommand _atalhoTelaAvista;
        private RelayCommand _atalhoTelaAPrazo;
        private RelayCommand _atalhoFecharTela;
        private RelayCommand _atalhoTelaCartao;
        private ICommand _atalhoFecharTelaManualmente;
        /// <summary>
        /// The card tab starts hidden and only CriarTelaCartao shows it. NavegarTelas reads it to
        /// decide whether the card screen is part of the cycle.
        /// </summary>
        private Visibility _visibilidadeAbaCartao = Visibility.Hidden;
        private AVistaViewModel _avista;
        private TransacoesTEFViewModel _cartao;
        /// <summary>
        /// Holds whichever child screen is shown (_avista, _cartao or _prazo). The three
        /// ImagemBotao properties and NavegarTelas test its runtime type.
        /// </summary>
        private object _formaPagamentoAtual;
        private ILancamento _lancamento;
        private Tef _tef;
        private PrazoViewModel _prazo;
        private readonly IRepositorioBase _repositorio;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly int _codigoUsuario;
        private readonly OrigemPagamento _origem;
        private readonly FinanceiroRepositorio _financeiroRepositorio;
        /// <summary>
        /// Assigned late in the constructor, after the child screens exist.
        /// ValidarPagamentoCartaoPOS and TituloBotaoCartao rely on it being set by then.
        /// </summary>
        private readonly FaturamentoRepositorio _faturamentoRepositorio;
        private readonly ICommand _abrirMenuTefCommand;
        private readonly string _laranjaMivorio = "#FA5A23";
        private ObservableCollection<MenuInformacao> _menuInformacao;
        /// <summary>
        /// The entry's latest card payment, loaded by ValidarPagamentoCartaoPOS. A debit payment
        /// here with an empty brand turns the paid colour orange and swaps the success message for
        /// a warning.
        /// </summary>
        private IPagamentoCartao _pagamentoCartao;
        private Entidade _cliente;
        /// <summary>
        /// Fixed by BuscarInformacoesLancamento and handed to each child screen when it is created,
        /// so it must be set before CriarTelas runs.
        /// </summary>
        private bool _modoEdicao;
        private Visibility _utilizarTroco;
        private Visibility _edicaoAVista;

        #endregion Variáveis

        public ICommand AbrirMenuTefCommand => _abrirMenuTefCommand;
        public string TituloBotaoCartao
        {
            get
            {
                // Queries the repository on every read. Any digital wallet payment form widens the
                // label to include Pix.
                if(_faturamentoRepositorio.ObterFormasPagamentoCarteiraDigital().Count > 0)
                    return "Cartão/Pix";
                return "Cartão";
            }
        }
        public ObservableCollection<MenuInformacao> ItensMenu
        {
            get { return _menuInformacao; }
            set
            {
                _menuInformacao = value;
                NotifyOfPropertyChange(() => ItensMenu);
            }
        }

        public Visibility UtilizarTroco
        {
            get { return _utilizarTroco; }
            set
            {
                _utilizarTroco = value;
                NotifyOfPropertyChange(() => UtilizarTroco);
            }
        }

        #region Atalhos

        public ICommand AtalhoFecharTelaManualmente
        {
            get { return _atalhoFecharTelaManualmente; }
            set
            {
                _atalhoFecharTelaManualmente = value;
                NotifyOfPropertyChange(() => AtalhoFecharTelaManualmente);
            }
        }

        public ICommand AtalhoNavegacaoTelas => _atalhoNavegacaoTelas;

        public ICommand AtalhoTelaCartao => _atalhoTelaCartao;

        public Visibility VisibilidadeAbaCartao
        {
            get { return _visibilidadeAbaCartao; }
            set
            {
                _visibilidadeAbaCartao = value;
                NotifyOfPropertyChange(() => VisibilidadeAbaCartao);
            }
        }

        public ICommand AtalhoTelaAVista => _atalhoTelaAvista;

        public ICommand AtalhoTelaAPrazo => _atalhoTelaAPrazo;

        public ICommand AtalhoFecharTela => _atalhoFecharTela;

        public Visibility EdicaoAVista
        {
            get { return _edicaoAVista; }
            set
            {
                _edicaoAVista = value;
                NotifyOfPropertyChange(() => EdicaoAVista);
            }
        }

        #endregion Atalhos

        #region Propriedade Caixa de Cores

        public string CorValorPago
        {
            get
            {
                // A debit card payment with no brand, once something has been paid, takes priority
                // over the full-payment colour.
                if (_pagamentoCartao != null &&
                    _pagamentoCartao.TipoPagamentoCartao == TipoPagamentoCartao.Debito &&
                    _pagamentoCartao.Bandeira == "" &&
                    CalcularValorPago() > decimal.Zero) return _laranjaMivorio;

                // Green only on exact equality with the entry value, e.g. 100.00 paid of 100.00.
                // Both underpayment and overpayment show grey.
                return CalcularValorPago() == _lancamento.Valor ? "#3FAE43" : "#888888";
            }
        }

        public string CorValorRestante
        {
            get
            {
                // Red whenever the paid total differs from the entry value, in either direction.
                return CalcularValorPago() == _lancamento.Valor ? "#888888" : "#F87272";
            }
        }

        public string CorValorTroco
        {
            get
            {
                // Orange as soon as any cash item carries change.
                return _avista.Itens.Sum(x => x.ValorTroco) > 0 ? _laranjaMivorio : "#888888";
            }
        }

        #endregion Propriedade Caixa de Cores

        #region Propriedade de Configuração da Tela de Pagamento

        public string ImagemBotaoAVista
        {
            get
            {
                if (_formaPagamentoAtual is AVistaViewModel)
                    return "/Mivorio.Empresarial.Design;component/Icones/dinheiroLaranja.png";
                else
                    return "/Mivorio.Empresarial.Design;component/Icones/dinheiroPreto.png";
            }
        }

        public string ImagemBotaoAPrazo
        {
            get
            {
                if (_formaPagamentoAtual is PrazoViewModel)
                    return "/Mivorio.Empresarial.Design;component/Icones/calendarioLaranja.png";
                else
                    return "/Mivorio.Empresarial.Design;component/Icones/calendarioPreto.png";
            }
        }

        public string ImagemBotaoCartao
        {
            get
            {
                if (_formaPagamentoAtual is TransacoesTEFViewModel)
                    return "/Mivorio.Empresarial.Design;component/Icones/cartaoLaranja.png";
                else
                    return "/Mivorio.Empresarial.Design;component/Icones/cartaoPreto.png";

            }
        }

        public object FormaPagamentoAtual
        {
            get { return _formaPagamentoAtual; }
            set
            {
                _formaPagamentoAtual = value;
                NotifyOfPropertyChange(() => FormaPagamentoAtual);
            }
        }

        public ILancamento Lancamento => _lancamento;

        public string NomeCliente => _cliente.Nome;

        public int CodigoCliente => _cliente.Codigo;

        public PrazoViewModel Prazo => _prazo;

        #endregion Propriedade de Configuração da Tela de Pagamento

        #region Propriedade de Totais dos Pagamentos

        /// <summary>
        /// Sums every cash item, including those whose payment code is 0, which CalcularValorPago
        /// leaves out.
        /// </summary>
        public string ValorTotalAVista => "R$ " + _avista.Itens.Sum(x => x.ValorPagamento).ToString("n2");

        public string ValorTotalCartao => "R$ " + CalcularValorCartao().ToString("n2");

        public string ValorAntecipado => "R$ " + CalcularValorAntecipado().ToString("n2");

        public string ValorTotalAPrazo => "R$ " + _prazo.Itens.Sum(x => x.Pagamento.RetornarPagamento().Valor).ToString("n2");

        public string ValorRestante => $"R$ {CalcularValorRestante():N2}";

        public string ValorTroco
        {
            get
            {
                return $"R$ {_avista.Itens.Sum(x => x.ValorTroco):N2}";
            }
            set
            {
                NotifyOfPropertyChange(() => value);
            }
        }

        public string ValorTrocoMoeda
        {
            get
            {
                return $"$ {_avista.Itens.Sum(x => x.ValorTrocoMoeda):N2}";
            }
            set
            {
                NotifyOfPropertyChange(() => value);
            }
        }

        public string ValorPago => $"R$ {CalcularValorPago():N2}";

        #endregion Propriedade de Totais dos Pagamentos

        #region Propriedade moeda estrangeira

        public string ValorTotalMoeda
        {
            get
            {
                // Only invoices have a foreign-currency total: the entry value is divided by the
                // invoice's exchange rate, e.g. 500.00 at a rate of 5 gives 100.00. Every other
                // origin shows 0.00, and the rate is fetched on each read.
                var valor = _origem == OrigemPagamento.NotaFiscal ? _lancamento.Valor / BuscarCotacao() : decimal.Zero;

                return (valor).ToString("N2");
            }
            set
            {
                NotifyOfPropertyChange(() => value);
            }
        }

        #endregion Propriedade moeda estrangeira

        #region Construtor

        /// <summary>
        /// Passing alterarLancamento as false forces read-only mode whatever the entry's status.
        /// </summary>
        public PagamentosViewModel(OrigemPagamento origem, int codigoEmpresa, int codigoFilial, int codigoLancamento, int codigoUsuario, IRepositorioBase repositorio, bool alterarLancamento = true)
        {
            _repositorio = repositorio;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _origem = origem;
            _codigoUsuario = codigoUsuario;
            _financeiroRepositorio = new FinanceiroRepositorio(_repositorio);

            // Must run first, because it loads _lancamento, _cliente and _modoEdicao, which the
            // child screens and every total depend on.
            BuscarInformacoesLancamento(origem, codigoLancamento, repositorio, alterarLancamento);
            CriarTelas(origem, codigoEmpresa, codigoFilial, codigoLancamento, codigoUsuario);
            CriarAtalhos();
            // Shows the cash screen by default. BuscarTipoFormaPagamento may then replace it with
            // the instalment screen.
            EditarPagamentosAVista();
            BuscarTipoFormaPagamento();

            // Change is offered only when the starting screen is cash and the company/branch
            // configuration permits change. Starting on instalments hides it.
            if (_formaPagamentoAtual is AVistaViewModel)
            {
                _utilizarTroco = _financeiroRepositorio.ObterConfiguracao(_codigoEmpresa, _codigoFilial).PermiteTroco ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                _utilizarTroco = Visibility.Hidden;
            }

            AtualizarIconesBotoes();
            // Runs after the default screen choice, so for other notes that generate payables it
            // overrides that choice with the instalment screen.
            ControlarVisiblidadeAVista();
            NotifyOfPropertyChange(() => ValorTotalMoeda);

            // Created only here, so any use of _faturamentoRepositorio above this point would see
            // null. ValidarPagamentoCartaoPOS below is its first user.
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorio);

            ValidarPagamentoCartaoPOS(codigoLancamento);

            DefinirMenus();

            // Both this command and the Shift+F7 menu item open the same administrative TEF
            // screen.
            _abrirMenuTefCommand = new RelayCommand(param =>
            {
                ChamarTelaTefAdminstrativo();
            });
        }

        #endregion Construtor

        #region Métodos

        private void DefinirMenus()
        {
            // Assigns the backing field directly, so the ItensMenu setter's notification is not
            // raised. This runs inside the constructor.
            _menuInformacao = new ObservableCollection<MenuInformacao>();

            _menuInformacao.Add(new MenuInformacao
            {
                Nome = "Shift + F7 - Tef Administrativo",
                Comando = new RelayCommand(param =>
                 {
                     ChamarTelaTefAdminstrativo();
                 })
            });
        }

        private void ChamarTelaTefAdminstrativo()
        {
            TefAdministrativoSelecionarFuncaoViewModel viewModel;
            try
            {
                // The screen's constructor rethrows a failed terminal connection.
                viewModel = new TefAdministrativoSelecionarFuncaoViewModel(_tef);
            }
            catch (Exception ex)
            {
                // A failed construction shows the exception message and opens no dialog.
                Notificador.ObterInstancia.ShowError(ex.Message);
                return;
            }
            var windowManager = new WindowManager();

            windowManager.ShowDialog(viewModel);
        }

        /// <summary>
        /// When the configuration reader returns null, _tef stays null and no connection is
        /// attempted. The card screen is still created afterwards.
        /// </summary>
        private void InicializarTef(TefDedicadoConfiguracao configuracoes)
        {
            if (configuracoes != null)
            {
                var paramentros = new InformacoesServidor()
                {
                    Endereco = configuracoes.Servidor,
                    CodigoLoja = configuracoes.LojaTef,
                    CodigoTerminal = configuracoes.TerminalTef,
                    TipoTef = (TipoTef)Enum.Parse(typeof(TipoTef), ObterCodigoEnumTipoTef(configuracoes.TipoTef))
                };

                _tef = new Tef(paramentros);

                IniciarConexaoTef();
            }
        }

        private string ObterCodigoEnumTipoTef(string tipoTef)
        {
            // Matching is exact and case-sensitive. Any other text, null included, falls back to
            // Sitef.
            switch (tipoTef)
            {
                case "SITEF":
                    return ((int)TipoTef.Sitef).ToString();
                case "DTEF":
                    return ((int)TipoTef.Dtef).ToString();
                default:
                    return ((int)TipoTef.Sitef).ToString();
            }
        }

        private void IniciarConexaoTef()
        {
            // The connection runs on a worker task while the UI thread sits in the modal wait
            // dialog. ShowDialog returns only when the continuation closes that dialog. The task
            // is disposed after that.
            using (var aguarde = new System.Threading.Tasks.Task(() => this._tef.IniciarConexao()))
            {
                var caixaAguarde = new ProcessamentoTransacaoViewModel(false, _tef);

                aguarde.Start();
                // The continuation runs even if the task has already finished or faulted, so the
                // dialog is always closed. It goes through the dispatcher because it runs off the
                // UI thread.
                aguarde.ContinueWith((x) => Application.Current.Dispatcher.Invoke(() => { caixaAguarde.TryClose(); }));

                caixaAguarde.Mensagem = "Conectando com Sitef";
                var windowManager = new WindowManager();
                windowManager.ShowDialog(caixaAguarde);
            }
        }

        private void ValidarPagamentoCartaoPOS(int codigoLancamento)
        {
            // Both the payment list and the card payment lookup use the invoice origin.
            var pagamentos = _faturamentoRepositorio.BuscarPagamentos(OrigemPagamento.NotaFiscal, TipoPagamento.Cartao, codigoLancamento);

            // With no card payments, the previous _pagamentoCartao is kept. Otherwise the last
            // payment in the returned list is used.
            if (pagamentos.Count > 0)
                _pagamentoCartao = _faturamentoRepositorio.BuscarPagamentoCartao(OrigemPagamento.NotaFiscal, pagamentos.LastOrDefault().Codigo);

        }

        private decimal CalcularValorCartao()
        {
            // Card transactions with a cancellation date are excluded. With no card screen the
            // total is zero.
            return _cartao?.Itens.Where(x => x.PagamentoLancamento.RetornarPagamentoCartao().DataCancelamento == null).Sum(x => x.Pagamento.Valor) ?? decimal.Zero;
        }

        private decimal CalcularValorAntecipado()
        {
            // Advance payments are read from the repository on every call and are not cached.
            return BuscarValorAdiantamento(_lancamento.Codigo);
        }

        private decimal CalcularValorRestante()
        {
            // Subtracts both the paid total and any advance, e.g. entry 100.00, paid 60.00,
            // advance 10.00 gives 30.00. With change enabled, the result is zero only when the
            // paid total is negative, because entry minus paid stays at or below the entry
            // whenever paid is zero or more.
            return (_utilizarTroco != Visibility.Visible || (_lancamento.Valor - CalcularValorPago()) <= _lancamento.Valor)
                ? _lancamento.Valor - CalcularValorPago() - CalcularValorAntecipado()
                : decimal.Zero;
        }

        private void ControlarVisiblidadeAVista()
        {
            // Only other notes are checked, and the document type's payables flag decides the
            // outcome. CodigoTipoDocumento must have a value here.
            if (_lancamento is OutrasNotas)
            {
                var faturamentoRepositorio = new FaturamentoRepositorio(_repositorio);

                if (faturamentoRepositorio.BuscarTipoDocumento((_lancamento as OutrasNotas).CodigoTipoDocumento.Value).GerarFinanceiroContasPagar)
                {
                    EdicaoAVista = Visibility.Visible;

                    EditarPagamentosPrazo();
                }
            }
        }

        private void AtualizarValores()
        {
            // Rebuilds the cash screen from the repository on each refresh and hooks the handlers
            // onto the new instance, so its items reflect saved data.
            CriarTelaAVista(_origem, _codigoEmpresa, _codigoFilial, _lancamento.Codigo, _codigoUsuario);

            NotifyOfPropertyChange(() => ValorTotalCartao);
            NotifyOfPropertyChange(() => ValorPago);
            NotifyOfPropertyChange(() => ValorTroco);
            NotifyOfPropertyChange(() => ValorTrocoMoeda);
            NotifyOfPropertyChange(() => ValorRestante);
            NotifyOfPropertyChange(() => ValorTotalAVista);
            NotifyOfPropertyChange(() => ValorTotalAPrazo);
            NotifyOfPropertyChange(() => CorValorPago);
            NotifyOfPropertyChange(() => UtilizarTroco);

            // Card items are refreshed before the colour notifications that read them.
            _cartao?.AtualizarPagamentos();

            NotifyOfPropertyChange(() => CorValorRestante);
            NotifyOfPropertyChange(() => CorValorTroco);

            // Reloads the latest card payment so the check below sees a transaction that was just
            // made.
            ValidarPagamentoCartaoPOS(_lancamento.Codigo);

            // Messages are marshalled to the UI thread through the dispatcher, so this works
            // whichever thread raised the child event.
            if (CalcularValorPago() == _lancamento.Valor)
            {
                // An exact full payment whose latest card payment is an unbranded debit shows the
                // warning instead of the success message.
                if (_pagamentoCartao != null && _pagamentoCartao.TipoPagamentoCartao == TipoPagamentoCartao.Debito && _pagamentoCartao.Bandeira == "")
                {
                    Application.Current.Dispatcher.Invoke(() => Notificador.ObterInstancia.ShowWarning("Transação sem retorno de Autorização"));
                    return;
                }
                Application.Current.Dispatcher.Invoke(() => Notificador.ObterInstancia.ShowSuccess("Valor restante zerado. Valor total pago."));
            }
        }

        private void VerificarAlteracaoPagamentoAVista(int codigo, decimal valor, ConfirmacaoEvento confirmacao)
        {
            VerificarAlteracaoPagamento(TipoPagamento.AVista, codigo, valor, confirmacao);
        }

        private void VerificarAltercaoPagamentoAPrazo(int codigo, decimal valor, ConfirmacaoEvento confirmacao)
        {
            VerificarAlteracaoPagamento(TipoPagamento.Prazo, codigo, valor, confirmacao);
        }

        /// <summary>
        /// Each branch totals the payments as if the edited item already held the new value: the
        /// item with the matching code adds valor, the others their saved value, and the other
        /// payment kinds add their current totals. Example: entry 100.00, card 30.00, instalments
        /// 20.00, and cash item 7 changed from 40.00 to 60.00 gives 110.00, so the check fails.
        /// </summary>
        private void VerificarAlteracaoPagamento(TipoPagamento tipoPagamento, int codigo, decimal valor, ConfirmacaoEvento confirmacao)
        {
            if (tipoPagamento == TipoPagamento.AVista)
            {
                var codigosPagamentos = _avista.Itens.Select(x => x.Pagamento.RetornarPagamento()).ToList();

                // With change enabled, a cash edit is always accepted.
                confirmacao.Sucesso = UtilizarTroco == Visibility.Visible || _lancamento.Valor >=
                   CalcularValorCartao() +
                   _prazo.Itens.Sum(x => x.Pagamento.RetornarPagamento().Valor) +
                   codigosPagamentos.Sum(x => x.Codigo == codigo ? valor : x.Valor);
            }
            else if (tipoPagamento == TipoPagamento.Cartao)
            {
                var codigosPagamentos = _cartao.Itens
                    .Where(x => x.PagamentoLancamento.RetornarPagamentoCartao().DataCancelamento == null)
                    .Select(x => x.Pagamento).ToList();

                // Card edits count every cash item, including those whose payment code is 0.
                confirmacao.Sucesso = _lancamento.Valor >=
                    _avista.Itens.Sum(x => x.ValorPagamento) +
                    _prazo.Itens.Sum(x => x.Pagamento.RetornarPagamento().Valor) +
                    codigosPagamentos.Sum(x => x.Codigo == codigo ? valor : x.Valor);
            }
            else if (tipoPagamento == TipoPagamento.Prazo)
            {
                var codigosPagamentos = _prazo.Itens.Select(x => x.Pagamento.RetornarPagamento()).ToList();

                // Instalment edits are checked against cash, card and instalments.
                confirmacao.Sucesso = _lancamento.Valor >=
                    _avista.Itens.Sum(x => x.ValorPagamento) +
                    CalcularValorCartao() +
                    codigosPagamentos.Sum(x => x.Codigo == codigo ? valor : x.Valor);
            }

            // The result is written into confirmacao so the child screen that raised the event can
            // read it after the event returns.
            if (!confirmacao.Sucesso)
            {
                Application.Current.Dispatcher.Invoke(() => Notificador.ObterInstancia.ShowWarning("Valor Superior ao Valor Restante!"));
                return;
            }

            Application.Current.Dispatcher.Invoke(() => Notificador.ObterInstancia.ShowSuccess("Valor Salvo!"));
        }

        private void BuscarInformacoesLancamento(OrigemPagamento origem, int codigoLancamento, IRepositorioBase repositorio, bool alterarLancamento)
        {
            var faturamentoRepositorio = new FaturamentoRepositorio(repositorio);
            _lancamento = faturamentoRepositorio.ObterLancamento(origem, codigoLancamento) as ILancamento;
            // Together with the status, the payment form decides whether a finished entry can
            // still be edited.
            FormaPagamento formaPagamento = faturamentoRepositorio.ObterFormaPagamento(_lancamento.CodigoFormaPagamento);
            _cliente = faturamentoRepositorio.BuscarEntidadeLancamento(_lancamento.CodigoEntidade);

            if (alterarLancamento)
            {
                // Edits are allowed on entries that are not finalized, and on finalized ones paid
                // by Pix or Sicoob.
                _modoEdicao = (_lancamento.Status != EStatusLancamento.Finalizado ||
               formaPagamento.FormaPagamentoNfe == ETipoPagamentoTefNfe.Pix ||
               formaPagamento.FormaPagamentoNfe == ETipoPagamentoTefNfe.Sicoob);
            }
            else
            {
                _modoEdicao = false;
            }

            // Raised now that _cliente and _lancamento are loaded.
            NotifyOfPropertyChange(() => NomeCliente);
            NotifyOfPropertyChange(() => CodigoCliente);
            NotifyOfPropertyChange(() => ValorAntecipado);
        }

        private void CriarAtalhos()
        {
            _atalhoNavegacaoTelas = new RelayCommand(param => NavegarTelas());
            _atalhoTelaAvista = new RelayCommand(param => EditarPagamentosAVista());
            _atalhoTelaAPrazo = new RelayCommand(param => EditarPagamentosPrazo());
            _atalhoTelaCartao = new RelayCommand(param => EditarPagamentosCartao());
            _atalhoFecharTela = new RelayCommand(param => FecharTelaEsc());
            // The manual close passes no context. FecharTela may still show the instalment dialog,
            // but its answer cannot stop the disposal.
            AtalhoFecharTelaManualmente = new RelayCommand(param => FecharTela(null));
        }

        private void CriarTelas(OrigemPagamento origem, int codigoEmpresa, int codigoFilial, int codigoLancamento, int codigoUsuario)
        {
            // All three screens read _modoEdicao. Building the card screen also connects TEF and
            // blocks on the wait dialog before the instalment screen exists.
            CriarTelaAVista(origem, codigoEmpresa, codigoFilial, codigoLancamento, codigoUsuario);
            CriarTelaCartao(origem, codigoLancamento, codigoUsuario);
            CriarTelaPrazo(origem, codigoLancamento, codigoUsuario);
        }

        private decimal CalcularValorPago()
        {
            // Refreshes the card items first so that newly authorised or cancelled transactions
            // are counted.
            _cartao?.AtualizarPagamentos();

            // The paid total is card, plus cash items that already have a payment code, plus
            // instalments, e.g. 30.00 + 50.00 + 20.00 = 100.00. Advances are not included here.
            return CalcularValorCartao() +
                _avista.Itens.Sum(x => x.CodigoPagamento == 0 ? 0 : x.ValorPagamento) +
                _prazo.Itens.Sum(x => x.Pagamento.RetornarPagamento().Valor);
        }

        private void AtualizarIconesBotoes()
        {
            NotifyOfPropertyChange(() => ImagemBotaoAVista);
            NotifyOfPropertyChange(() => ImagemBotaoAPrazo);
            NotifyOfPropertyChange(() => ImagemBotaoCartao);
        }

        private void CriarTelaAVista(OrigemPagamento origem, int codigoEmpresa, int codigoFilial, int codigoLancamento, int codigoUsuario)
        {
            _avista = new AVistaViewModel(origem, _modoEdicao, codigoEmpresa, codigoFilial, codigoLancamento, codigoUsuario, _repositorio);
            // The three subscriptions handle a refresh after a change, validation of an edited
            // amount, and a request for the paid total.
            _avista.EventoAtualizou += AtualizarValores;
            _avista.EventoVerificarAlteracao += VerificarAlteracaoPagamentoAVista;
            _avista.EventoBuscaValorPago += BuscarValorPago;
        }

        /// <summary>
        /// Fills the ref argument so the cash screen receives the current paid total synchronously.
        /// </summary>
        private void BuscarValorPago(ref decimal valor)
        {
            valor = CalcularValorPago();
        }

        private void CriarTelaPrazo(OrigemPagamento origem, int codigoLancamento, int codigoUsuario)
        {
            _prazo = new PrazoViewModel(origem, _modoEdicao, codigoLancamento, codigoUsuario, _repositorio, _codigoEmpresa);
            _prazo.EventoAtualizou += AtualizarValores;
            _prazo.EventoVerificarAlteracao += VerificarAltercaoPagamentoAPrazo;
            // The instalment screen asks for the remaining value, advances included, through this
            // event.
            _prazo.BuscarValorRestanteEvento += TratarEventoBuscarValorRestante;
        }

        private void CriarTelaCartao(OrigemPagamento origem, int codigoLancamento, int codigoUsuario)
        {
            if (origem == OrigemPagamento.NotaFiscal || origem == OrigemPagamento.Orcamento)
            {
                // The TEF settings file is read from the application's base directory.
                var configuracoes = new TefDedicadoConfiguracaoServico($@"{AppDomain.CurrentDomain.BaseDirectory.ToString()}\config_tef_dedicado.ini").LerArquivo();

                InicializarTef(configuracoes);

                // For an invoice that is not in edit mode, card edits are still allowed when the
                // note was imported. In every other case the screen's edit mode is used.
                _cartao = new TransacoesTEFViewModel(false, origem, codigoLancamento, codigoUsuario, _repositorio, origem == OrigemPagamento.NotaFiscal && !_modoEdicao ? ValidarModoEdicaoTef(codigoLancamento) : _modoEdicao, _codigoEmpresa, _codigoFilial);
                // Card changes trigger the full refresh, not amount validation.
                _cartao.EventoVerificarAlteracao += AtualizarValores;
                VisibilidadeAbaCartao = Visibility.Visible;
            }
        }

        private bool ValidarModoEdicaoTef(int codigoLancamento)
        {
            // A fresh repository is created on each call over the shared base repository.
            var repositorio = new FaturamentoRepositorio(_repositorio);
            return repositorio.BuscarExistenciaNotaImportada(codigoLancamento);
        }

        private decimal BuscarValorAdiantamento(int codigoLancamento)
        {
            var repositorio = new FaturamentoRepositorio(_repositorio);
            return repositorio.BuscarValorAdiantamento(codigoLancamento);
        }

        private void TratarEventoBuscarValorRestante(BuscarValorArgumentoEvento<decimal> valor)
        {
            valor.Valor = CalcularValorRestante();
        }

        private void BuscarTipoFormaPagamento()
        {
            var formaPagamento = _financeiroRepositorio.ObterFormaPagamento(_lancamento.CodigoFormaPagamento);

            // A payment form of the instalment type opens on the instalment screen. Every other
            // type opens on cash.
            if (formaPagamento.TipoPagamento == TipoPagamento.Prazo)
                EditarPagamentosPrazo();
            else
                EditarPagamentosAVista();
        }

        private string RetornarMensagemValidacaoValorParcelas()
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("       Valor da Parcelas não Confere ");
            builder.AppendLine("          com Total da Nota Fiscal. ");
            builder.AppendLine("Deseja fechar a tela de parcelas mesmo assim?");

            return builder.ToString();
        }

        private bool VerificarValorPagamentos()
        {
            // When the payment form's instalment check is set and the entry is underpaid, the user
            // is asked, and choosing "Sim" (Button1) lets closing go ahead.
            if (this._financeiroRepositorio.ObterFormaPagamento(_lancamento.CodigoFormaPagamento).VerificarParcelas && _lancamento.Valor > CalcularValorPago())
            {
                var viewModel = new CaixaMensagemViewModel(400, 750, RetornarMensagemValidacaoValorParcelas(), 14, "Sim", "Não", Visibility.Visible, Visibility.Visible);
                var windowManager = new WindowManager();
                windowManager.ShowDialog(viewModel);

                return viewModel.Resposta == CaixaMensagemResposta.Button1;
            }
            else if (!this._financeiroRepositorio.ObterFormaPagamento(_lancamento.CodigoFormaPagamento).VerificarParcelas)
            {
                // Without the check flag, closing always goes ahead. With the flag set and the
                // entry paid in full or over, the result is false and FecharTela depends on its
                // equality check.
                return true;
            }

            return false;
        }

        private decimal BuscarCotacao()
        {
            var faturamentoRepositorio = new FaturamentoRepositorio(_repositorio);

            var notaFiscal = faturamentoRepositorio.ObterLancamento(_origem, _lancamento.Codigo) as NotaFiscal;

            // A zero rate falls back to 1, so ValorTotalMoeda never divides by zero and shows the
            // entry value unchanged.
            if (notaFiscal.ValorCotacao != decimal.Zero)
                return notaFiscal.ValorCotacao;

            return decimal.One;
        }

        #endregion Métodos

        #region Métodos - Públicos

        public void EditarPagamentosAVista()
        {
            // Setting the property notifies the view to swap in the cash screen. The icons are
            // refreshed so the active button turns orange.
            FormaPagamentoAtual = _avista;
            AtualizarIconesBotoes();
        }

        public void EditarPagamentosCartao()
        {
            FormaPagamentoAtual = _cartao;
            AtualizarIconesBotoes();
        }

        public void EditarPagamentosPrazo()
        {
            FormaPagamentoAtual = _prazo;
            AtualizarIconesBotoes();
        }

        public void NavegarTelas()
        {
            // Cycles cash → instalments → card, with card included only when the card tab is
            // visible. From card, or any other state, it returns to cash.
            if (_formaPagamentoAtual is AVistaViewModel)
                EditarPagamentosPrazo();
            else if (_formaPagamentoAtual is PrazoViewModel && _visibilidadeAbaCartao == Visibility.Visible)
                EditarPagamentosCartao();
            else
                EditarPagamentosAVista();

            AtualizarIconesBotoes();
        }

        public void FecharTela(ActionExecutionContext context)
        {
            // When a context from the window's closing event is given, an unconfirmed instalment
            // check cancels the close, and an exact full payment then clears that cancel.
            if (!VerificarValorPagamentos() && context != null)
                (context.EventArgs as CancelEventArgs).Cancel = true;

            if (_lancamento.Valor == CalcularValorPago() && context != null)
                (context.EventArgs as CancelEventArgs).Cancel = false;

            // The card screen and the notifier are released only when closing goes ahead.
            if (context != null && (context.EventArgs as CancelEventArgs)?.Cancel == true)
                return;

            // Reached whenever context is null, whatever the check returned.
            if (_cartao != null) _cartao.Dispose();

            Notificador.Dispose();
        }

        public void FecharTelaEsc()
        {
            // Escape skips every payment check and closes immediately after releasing the card
            // screen and the notifier.
            if (_cartao != null) _cartao.Dispose();

            Notificador.Dispose();

            TryClose();
        }

        #endregion Métodos - Públicos
    }
}
