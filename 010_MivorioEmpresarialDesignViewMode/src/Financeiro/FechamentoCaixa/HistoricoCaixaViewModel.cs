/*
 * Lists the cash-register history grouped by register number and lets a supervisor mark or unmark
 * a register as checked. The constructor loads the logged-in user, fills the grid with no filter,
 * and loads users and current accounts for the autocomplete boxes. Key handlers resolve typed
 * codes into _usuarioAtual and _contaCorrenteAtual. RetornarFiltros turns those values, the dates
 * and the status into AND clauses, and PesquisarDadosGrid passes them to the repository.
 * ConferirCaixa treats a row's Conferido flag as the requested new state, runs the confirmation
 * and user-validation dialogs, writes or clears the check, and reloads the grid.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using Caliburn.Micro;
using DevExpress.Mvvm;
using Mivorio.Empresarial.Controles;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Enums;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Usuarios;
using Mivorio.Empresarial.Utilitarios;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Financeiro.FechamentoCaixa
{
    public class HistoricoCaixaViewModel : Screen
    {
        #region Propriedades

        #region Commands
        /// <summary>
        /// The cell's Row must be a DadosHistoricoCaixa for the closing screen of that register to
        /// open.
        /// </summary>
        public ICommand<CellValue> AbrirFechamentoCaixaComando { get; private set; }
        /// <summary>
        /// Receives the row whose Conferido flag already holds the state the user asked for; see
        /// ConferirCaixa.
        /// </summary>
        public ICommand<DadosHistoricoCaixa> ConferirCaixaComando { get; private set; }
        /// <summary>
        /// Exposes the RelayCommand built in the constructor, which runs FecharTela.
        /// </summary>
        public System.Windows.Input.ICommand AtalhoFecharTela => _atalhoFecharTela;
        #endregion

        #region Grids

        /// <summary>
        /// Holds one line per register number, built by grouping the repository rows. Each search
        /// clears it and fills it again in place.
        /// </summary>
        private BindableCollection<DadosHistoricoCaixa> _historicosCaixa = new BindableCollection<DadosHistoricoCaixa>();
        public BindableCollection<DadosHistoricoCaixa> HistoricosCaixa
        {
            get { return _historicosCaixa; }
            set
            {
                _historicosCaixa = value;
                NotifyOfPropertyChange(() => HistoricosCaixa);
            }
        }

        /// <summary>
        /// Filled once in the constructor with users that have a current account. VerificarUsuario
        /// looks typed codes up here.
        /// </summary>
        private ObservableCollection<Usuario> _usuarios = new ObservableCollection<Usuario>();
        public ObservableCollection<Usuario> Usuarios
        {
            get { return _usuarios; }
            set
            {
                _usuarios = value;
                NotifyOfPropertyChange(() => Usuarios);

            }
        }

        /// <summary>
        /// Filled once in the constructor with every current account. VerificarContaCorrente looks
        /// typed codes up here.
        /// </summary>
        private ObservableCollection<ContaCorrente> _contasCorrente = new ObservableCollection<ContaCorrente>();
        public ObservableCollection<ContaCorrente> ContasCorrente
        {
            get { return _contasCorrente; }
            set
            {
                _contasCorrente = value;
                NotifyOfPropertyChange(() => ContasCorrente);
            }
        }

        #endregion

        #region Combos

        /// <summary>
        /// Zero disables the date filter. Any other value is cast to FiltroData, and the
        /// description of that enum value becomes the column the dates are compared against.
        /// </summary>
        private int _tipoFiltroData;
        public int TipoFiltroData
        {
            get { return _tipoFiltroData; }
            set
            {
                _tipoFiltroData = value;
                NotifyOfPropertyChange(() => TipoFiltroData);
            }
        }

        /// <summary>
        /// Compared against the StatusHistoricoCaixa values. A value that matches none of Aberto,
        /// Fechado or Conferido adds no status clause.
        /// </summary>
        private int _tipoFiltroStatus;
        public int TipoFiltroStatus
        {
            get { return _tipoFiltroStatus; }
            set
            {
                _tipoFiltroStatus = value;
                NotifyOfPropertyChange(() => TipoFiltroStatus);
            }
        }

        #endregion

        #region TextBoxes

        /// <summary>
        /// Used as a filter only when the text is not empty and converts to a positive integer.
        /// </summary>
        private string _codigoCaixa;
        public string CodigoCaixa
        {
            get { return _codigoCaixa; }
            set
            {
                _codigoCaixa = value;
                NotifyOfPropertyChange(() => CodigoCaixa);
            }
        }

        /// <summary>
        /// Starts as today. When it is null and DataFinal is set, only the upper bound is applied.
        /// </summary>
        private DateTime? _dataInicial;
        public DateTime? DataInicial
        {
            get { return _dataInicial; }
            set
            {
                _dataInicial = value;
                NotifyOfPropertyChange(() => DataInicial);
            }
        }

        /// <summary>
        /// Empty text turns the operator filter off, even while _usuarioAtual still holds a user.
        /// </summary>
        private string _nomeOperador;
        public string NomeOperador
        {
            get { return _nomeOperador; }
            set
            {
                _nomeOperador = value;
                NotifyOfPropertyChange(() => NomeOperador);
            }
        }

        /// <summary>
        /// Empty text turns the account filter off, even while _contaCorrenteAtual still holds an
        /// account.
        /// </summary>
        private string _nomeContaCorrente;
        public string NomeContaCorrente
        {
            get { return _nomeContaCorrente; }
            set
            {
                _nomeContaCorrente = value;
                NotifyOfPropertyChange(() => NomeContaCorrente);
            }
        }

        private DateTime? _dataFinal;
        public DateTime? DataFinal
        {
            get { return _dataFinal; }
            set
            {
                _dataFinal = value;
                NotifyOfPropertyChange(() => DataFinal);
            }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Set either by picking an item in the autocomplete or by typing a code. It stays set
        /// until another user replaces it.
        /// </summary>
        private Usuario _usuarioAtual;
        private ContaCorrente _contaCorrenteAtual;
        private int _codigoEmpresa;
        private int _codigoFilial;
        private int _codigoUsuarioLogadoSistema;
        /// <summary>
        /// Its ValorMargemConferenciaCaixa decides how ValidarDivergencias labels each register.
        /// </summary>
        private Usuario _usuarioLogadoSistema;
        private RelayCommand _atalhoFecharTela;
        /// <summary>
        /// Passed on to the child dialogs so they use the same data access.
        /// </summary>
        private IRepositorioBase _repositorioBase;

        private readonly FinanceiroRepositorio _financeiroRepositorio;
        private readonly UsuarioRepositorio _usuarioRepositorio;

        #endregion

        #endregion

        #region Construtor
        /// <summary>
        /// _usuarioLogadoSistema must be loaded before ObterHistoricosCaixa runs, because building
        /// each row calls ValidarDivergencias, and that method reads this user's margin.
        /// </summary>
        public HistoricoCaixaViewModel(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _repositorioBase = repositorioBase;
            DataInicial = DateTime.Now.Date;
            DataFinal = DateTime.Now.Date;
            _financeiroRepositorio = new FinanceiroRepositorio(repositorioBase);
            _usuarioRepositorio = new UsuarioRepositorio(repositorioBase);
            _codigoUsuarioLogadoSistema = codigoUsuario;
            _usuarioLogadoSistema = _usuarioRepositorio.ObterUsuario(_codigoUsuarioLogadoSistema);
            ObterHistoricosCaixa();
            ObterUsuarios();
            ObterContasCorrente();
            _atalhoFecharTela = new RelayCommand(param => FecharTela());

            AbrirFechamentoCaixaComando = new DelegateCommand<CellValue>(AbrirFechamentoCaixa);
            ConferirCaixaComando = new DelegateCommand<DadosHistoricoCaixa>(arg => ConferirCaixa(arg));
        }

        private void ObterUsuarios()
        {
            // Items are added into the existing collection, so anything bound to Usuarios keeps
            // the same instance.
            _usuarioRepositorio.ObterEntidades<Usuario>("CD_CONTA_CORRENTE IS NOT NULL").ToList().ForEach(x => _usuarios.Add(x));
        }

        private void ObterContasCorrente()
        {
            // An empty filter string loads every current account.
            _financeiroRepositorio.ObterContasCorrente("").ToList().ForEach(x => _contasCorrente.Add(x));
        }

        private void ObterHistoricosCaixa()
        {
            // An empty filter loads every history row, and grouping by Caixa makes each register a
            // single grid line. Most fields come from the group's first row. The divergence flag
            // is true if any row says "Sim", and the first and last rows' ValorDivergencia are
            // passed as the drawer and balance amounts.
            _financeiroRepositorio.ObterHistoricosCaixa("").GroupBy(x => x.Caixa).ToList().ForEach(x =>
            {
                HistoricosCaixa.Add(new DadosHistoricoCaixa
                {
                    Conferente = x.First().Conferente,
                    DataAbertura = x.First().DataAbertura,
                    DataConferencia = x.First().DataConferencia,
                    DataFechamento = x.First().DataFechamento,
                    Divergencias = ValidarDivergencias(x.Any(y => y.Divergencias == "Sim"), x.FirstOrDefault().ValorDivergencia, x.LastOrDefault().ValorDivergencia, x.First().Caixa),
                    Conferido = x.First().Conferido,
                    ContaCorrente = x.First().ContaCorrente,
                    Caixa = x.First().Caixa,
                    Operador = x.First().Operador,
                    StatusHistoricoCaixa = x.First().StatusHistoricoCaixa
                });
            });
        }
        #endregion

        #region Diversos

        /// <summary>
        /// A null code does nothing. A code that is found becomes the current operator. A code that
        /// is not found shows a warning and leaves the previous _usuarioAtual in place. In both
        /// cases that user's name is written back to NomeOperador.
        /// </summary>
        protected void VerificarUsuario(int? codigoUsuario)
        {
            if (codigoUsuario == null) return;
            var usuario = _usuarios.Where(x => x.Codigo == codigoUsuario).FirstOrDefault();
            if (usuario != null)
            {
                _usuarioAtual = usuario;
            }
            else
            {
                Notificador.ObterInstancia.ShowWarning("Usuario Inexistente!");
            }

            NomeOperador = _usuarioAtual.NomeUsuario;
            NotifyOfPropertyChange(() => NomeOperador);
        }

        /// <summary>
        /// Works like VerificarUsuario, but for current accounts, and writes Descricao back to
        /// NomeContaCorrente.
        /// </summary>
        private void VerificarContaCorrente(int? codigoContaCorrente)
        {
            if (codigoContaCorrente == null) return;
            var usuario = _contasCorrente.Where(x => x.Codigo == codigoContaCorrente).FirstOrDefault();
            if (usuario != null)
            {
                _contaCorrenteAtual = usuario;
            }
            else
            {
                Notificador.ObterInstancia.ShowWarning("Conta Corrente Inexistente!");
            }

            NomeContaCorrente = _contaCorrenteAtual.Descricao;
            NotifyOfPropertyChange(() => NomeContaCorrente);
        }

        /// <summary>
        /// Each clause goes on its own line and starts with AND. When no filter is active, the
        /// result is an empty string.
        /// </summary>
        private string RetornarFiltros()
        {
            StringBuilder stbFiltro = new StringBuilder();

            //Codigo Caixa
            if (CodigoCaixa != "" && CodigoCaixa != null && Convert.ToInt32(CodigoCaixa) > 0)
            {
                // Reached only for positive numbers. Text that is not numeric makes the Convert in
                // the condition throw, and Pesquisar reports the exception as an error.
                stbFiltro.AppendLine("AND TBL_FINANCEIRO_HISTORICO_CAIXA.CD_CODIGO = " + CodigoCaixa); ;
            }
            // Needs both a resolved user and display text that is not empty, so clearing the box
            // turns this filter off.
            if (_usuarioAtual != null && NomeOperador != "")
            {
                stbFiltro.AppendLine(string.Format("AND TBL_USUARIOS.CD_CODUSUARIO = {0}", _usuarioAtual.Codigo));
            }

            if (_contaCorrenteAtual != null && NomeContaCorrente != "")
            {
                stbFiltro.AppendLine(string.Format("AND TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE = {0}", _contaCorrenteAtual.Codigo));
            }

            //Filtros por datas
            if (TipoFiltroData != 0)
            {
                if (DataInicial != null || DataFinal != null)
                {
                    // Writes only the column name. The comparison is appended on the next line.
                    // For example, with both dates set the output is "AND <column> " followed by a
                    // "BETWEEN CONVERT(DATE,'yyyy-MM-dd') AND CONVERT(DATE,'yyyy-MM-dd')" line.
                    stbFiltro.AppendLine("AND " + UtilitarioEnumerador.BuscarDescricaoEnumerador<FiltroData>((FiltroData)TipoFiltroData) + " ");
                }

                //Filtro por data inicial e final preenchidos
                if (DataInicial != null && DataFinal != null)
                {
                    // Both bounds are inclusive and are formatted as dates only, so the time of
                    // day is dropped.
                    stbFiltro.AppendLine(string.Format("BETWEEN CONVERT(DATE,'{0:yyyy-MM-dd}') AND CONVERT(DATE,'{1:yyyy-MM-dd}')", DataInicial.Value, DataFinal.Value));
                }
                else if (DataInicial != null && DataFinal == null)
                {
                    // Only a lower bound is set, so the range stays open at the end.
                    stbFiltro.AppendLine(string.Format(">= CONVERT(DATETIME,'{0:yyyy-MM-dd}')", DataInicial.Value));
                }
                else if (DataInicial == null && DataFinal != null)
                {
                    // Only an upper bound is set, so the range stays open at the start.
                    stbFiltro.AppendLine(string.Format("<= CONVERT(DATETIME,'{0:yyyy-MM-dd}')", DataFinal.Value));
                }
            }


            //Filtros por status

            if (TipoFiltroStatus == (int)StatusHistoricoCaixa.Aberto)
            {
                // Aberto means opened but not yet closed or checked. Fechado means closed but not
                // checked. Conferido means checked, whatever the other dates are.
                stbFiltro.AppendLine("AND DT_ABERTURA IS NOT NULL AND DT_FECHAMENTO IS NULL AND DT_CONFERENCIA_SUPERVISOR IS NULL");
            }
            if (TipoFiltroStatus == (int)StatusHistoricoCaixa.Fechado)
            {
                stbFiltro.AppendLine("AND DT_FECHAMENTO IS NOT NULL AND DT_CONFERENCIA_SUPERVISOR IS NULL");
            }
            if (TipoFiltroStatus == (int)StatusHistoricoCaixa.Conferido)
            {
                stbFiltro.AppendLine("AND DT_CONFERENCIA_SUPERVISOR IS NOT NULL");
            }

            return stbFiltro.ToString();
        }

        /// <summary>
        /// Uses the same grouping and mapping as ObterHistoricosCaixa, but with the current
        /// filters. Exceptions propagate to the caller; Pesquisar catches them and ConferirCaixa
        /// does not.
        /// </summary>
        protected void PesquisarDadosGrid()
        {
            HistoricosCaixa.Clear();
            _financeiroRepositorio.ObterHistoricosCaixa(RetornarFiltros()).GroupBy(x => x.Caixa).ToList().ForEach(x =>
            {
                HistoricosCaixa.Add(new DadosHistoricoCaixa
                {
                    Conferente = x.First().Conferente,
                    DataAbertura = x.First().DataAbertura,
                    DataConferencia = x.First().DataConferencia,
                    DataFechamento = x.First().DataFechamento,
                    Divergencias = ValidarDivergencias(x.Any(y => y.Divergencias == "Sim"), x.FirstOrDefault().ValorDivergencia, x.LastOrDefault().ValorDivergencia, x.First().Caixa),
                    Conferido = x.First().Conferido,
                    ContaCorrente = x.First().ContaCorrente,
                    Caixa = x.First().Caixa,
                    Operador = x.First().Operador,
                    StatusHistoricoCaixa = x.First().StatusHistoricoCaixa
                });
            });
        }

        /// <summary>
        /// Both amounts are made positive, and then the absolute difference is taken. Example:
        /// gaveta -120 and saldo 100 give 120 - 100 = 20. With a margin of 50 the result is "Sim -
        /// Dentro Do Limite"; with a margin of 10 it is "Sim - Fora Do Limite". A positive margin
        /// ignores the divergencia flag. With a margin of zero or a zero difference, the result is
        /// "Sim" only if the flag is set and the difference is above zero; otherwise it is "Não".
        /// </summary>
        private string ValidarDivergencias(bool divergencia, decimal valorGaveta, decimal valorSaldo, int caixa)
        {
            if (valorSaldo < 0) valorSaldo = valorSaldo * -1;
            if (valorGaveta < 0) valorGaveta = valorGaveta * -1;

            decimal valorDivergencia = valorGaveta - valorSaldo;

            if (valorDivergencia < 0) valorDivergencia = valorDivergencia * -1;

            if (_usuarioLogadoSistema.ValorMargemConferenciaCaixa > 0 && valorDivergencia != 0)
            {
                if (valorDivergencia <= _usuarioLogadoSistema.ValorMargemConferenciaCaixa)
                {
                    return "Sim - Dentro Do Limite";
                }
                else
                {
                    return "Sim - Fora Do Limite";
                }
            }
            else
            {
                if (divergencia && valorDivergencia > 0)
                {
                    return "Sim";
                }
                else
                {
                    return "Não";
                }

            }
        }

        /// <summary>
        /// Returns true when the row was ticked as checked while its status is still Aberto. It
        /// then warns and reloads the grid, which replaces the ticked row with the stored data.
        /// </summary>
        protected bool ValidarCaixaAbertoConferido(DadosHistoricoCaixa historicoCaixa)
        {
            if (historicoCaixa.Conferido == true && historicoCaixa.StatusHistoricoCaixa == StatusHistoricoCaixa.Aberto)
            {
                Notificador.ObterInstancia.ShowWarning($"Caixa número {historicoCaixa.Caixa} não está fechado, impossível realizar a conferência!");
                PesquisarDadosGrid();
                return true;
            }

            return false;
        }

        /// <summary>
        /// A confirmation dialog comes first, then user validation. Only a validated user with
        /// ConfereCaixa set records the check, with the current time and that user's code. If the
        /// validation is cancelled or the user lacks permission, the row is unticked. If the first
        /// dialog is cancelled, nothing changes here, and the reload in ConferirCaixa restores the
        /// row.
        /// </summary>
        protected void ValidarCaixaConferido(DadosHistoricoCaixa historicoCaixa)
        {
            CaixaMensagemViewModel mensagem = new CaixaMensagemViewModel(400, 750, "Deseja colocar o Caixa como Conferido?", 14, "Confirmar", "Cancelar", System.Windows.Visibility.Visible, System.Windows.Visibility.Visible);
            new WindowManager().ShowDialog(mensagem);
            if (mensagem.Resposta == CaixaMensagemResposta.OK)
            {
                ValidacaoUsuarioViewModel validacaoUsuarioViewModel = new ValidacaoUsuarioViewModel(_repositorioBase, true);
                new WindowManager().ShowDialog(validacaoUsuarioViewModel);
                if (validacaoUsuarioViewModel.Resposta == CaixaMensagemResposta.OK && validacaoUsuarioViewModel.UsuarioInformado.ConfereCaixa == true)
                {
                    // The "s" format gives yyyy-MM-ddTHH:mm:ss, and replacing the T with a space
                    // yields "yyyy-MM-dd HH:mm:ss".
                    _financeiroRepositorio.AtualizarHistoricoConferencia(DateTime.Now.ToString("s").Replace("T", " "), validacaoUsuarioViewModel.UsuarioInformado.Codigo, historicoCaixa.Caixa);
                }
                if (validacaoUsuarioViewModel.Resposta == CaixaMensagemResposta.Cancelar || (validacaoUsuarioViewModel.Resposta == CaixaMensagemResposta.OK && validacaoUsuarioViewModel.UsuarioInformado.ConfereCaixa == false))
                {
                    // Single needs exactly one grid line with this register number, which the
                    // grouping by Caixa provides.
                    HistoricosCaixa.Single(a => a.Caixa == historicoCaixa.Caixa).Conferido = false;
                }

            }
        }


        /// <summary>
        /// Mirrors ValidarCaixaConferido. An authorized user clears the check by passing an empty
        /// date and user code 0. Only an unauthorized user causes the row to be ticked again here;
        /// a cancelled validation is left to the reload in ConferirCaixa.
        /// </summary>
        protected void DesmarcarCaixaConferido(DadosHistoricoCaixa historicoCaixa)
        {
            CaixaMensagemViewModel mensagem = new CaixaMensagemViewModel(400, 750, "Deseja colocar o Caixa como Não Conferido?", 14, "Confirmar", "Cancelar", System.Windows.Visibility.Visible, System.Windows.Visibility.Visible);
            new WindowManager().ShowDialog(mensagem);
            if (mensagem.Resposta == CaixaMensagemResposta.OK)
            {
                ValidacaoUsuarioViewModel validacaoUsuarioViewModel = new ValidacaoUsuarioViewModel(_repositorioBase, true);
                new WindowManager().ShowDialog(validacaoUsuarioViewModel);
                if (validacaoUsuarioViewModel.Resposta == CaixaMensagemResposta.OK && validacaoUsuarioViewModel.UsuarioInformado.ConfereCaixa == true)
                {
                    _financeiroRepositorio.AtualizarHistoricoConferencia("", 0, historicoCaixa.Caixa);
                }
                if (validacaoUsuarioViewModel.Resposta == CaixaMensagemResposta.OK && validacaoUsuarioViewModel.UsuarioInformado.ConfereCaixa == false)
                {
                    HistoricosCaixa.Single(a => a.Caixa == historicoCaixa.Caixa).Conferido = true;
                }

            }
        }
        #endregion

        #region Ações da Tela

        #region Busca
        /// <summary>
        /// Only stores the picked user. The next search applies it.
        /// </summary>
        public void SelecionarUsuario(ActionExecutionContext context)
        {
            _usuarioAtual = (Usuario)((AutoCompleteTextBox)context.Source).ItemSelecionado;
        }

        /// <summary>
        /// Only stores the picked account. The next search applies it.
        /// </summary>
        public void SelecionarContaCorrente(ActionExecutionContext context)
        {
            _contaCorrenteAtual = (ContaCorrente)((AutoCompleteTextBox)context.Source).ItemSelecionado;
        }

        /// <summary>
        /// Acts only on Return or Tab. Any exception, including a failed cast of the event
        /// arguments, is shown as an error toast.
        /// </summary>
        public void BuscarUsuarioCodigo(ActionExecutionContext context)
        {

            try
            {
                if ((((System.Windows.Input.KeyEventArgs)context.EventArgs).Key == System.Windows.Input.Key.Return || ((System.Windows.Input.KeyEventArgs)context.EventArgs).Key == System.Windows.Input.Key.Tab))
                {
                    string valor = ((AutoCompleteTextBox)context.Source).Text;

                    //Caso tenha algo digitado que sejam todos digitos
                    if (valor != string.Empty && valor.AsEnumerable().Any(x => !char.IsDigit(x)) == false)
                    {
                        // Text made only of digits is treated as a user code. For example, "12"
                        // calls VerificarUsuario(12), while "12a" goes to the else branch.
                        VerificarUsuario(Convert.ToInt32(valor));
                    }
                    else
                    {
                        // Text that is not a code and differs from the current user's name shows a
                        // warning and puts that user's name back in the box.
                        if (_usuarioAtual != null && valor != string.Empty && valor != _usuarioAtual.NomeUsuario)
                        {
                            if (_usuarioAtual.NomeUsuario != null || !string.IsNullOrEmpty(valor))
                            {
                                Notificador.ObterInstancia.ShowWarning("Usuário Inexistente!");
                                NomeOperador = _usuarioAtual.NomeUsuario;
                            }
                        }
                    }
                }
            }
            catch (Exception excecao)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + excecao.Message);
            }
        }

        /// <summary>
        /// Works like BuscarUsuarioCodigo, but resolves current-account codes and restores
        /// Descricao.
        /// </summary>
        public void BuscarContaCorrenteCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((((System.Windows.Input.KeyEventArgs)context.EventArgs).Key == System.Windows.Input.Key.Return || ((System.Windows.Input.KeyEventArgs)context.EventArgs).Key == System.Windows.Input.Key.Tab))
                {
                    string valor = ((AutoCompleteTextBox)context.Source).Text;

                    //Caso tenha algo digitado que sejam todos digitos
                    if (valor != string.Empty && valor.AsEnumerable().Any(x => !char.IsDigit(x)) == false)
                    {
                        // Text made only of digits is treated as an account code. For example, "7"
                        // calls VerificarContaCorrente(7).
                        VerificarContaCorrente(Convert.ToInt32(valor));
                    }
                    else
                    {
                        if (_contaCorrenteAtual != null && valor != string.Empty && valor != _contaCorrenteAtual.Descricao)
                        {
                            if (_contaCorrenteAtual.Descricao != null || !string.IsNullOrEmpty(valor))
                            {
                                Notificador.ObterInstancia.ShowWarning("Conta Corrente Inexistente!");
                                NomeContaCorrente = _contaCorrenteAtual.Descricao;
                            }
                        }
                    }
                }
            }
            catch (Exception excecao)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + excecao.Message);
            }
        }

        /// <summary>
        /// Opens the closing screen modally for the clicked register. A null value or a row of
        /// another type is ignored.
        /// </summary>
        public void AbrirFechamentoCaixa(CellValue value)
        {
            if (value != null && value.Row is DadosHistoricoCaixa)
            {
                FechamentoCaixaViewModel fechamentoCaixaViewModel = new FechamentoCaixaViewModel(_repositorioBase, _codigoUsuarioLogadoSistema, _codigoEmpresa, _codigoFilial, (value.Row as DadosHistoricoCaixa).Caixa);
                new WindowManager().ShowDialog(fechamentoCaixaViewModel);
            }
        }

        /// <summary>
        /// Rejects registers that are still open, then branches on the requested Conferido state.
        /// Afterwards it always reloads, so the grid matches the stored data whatever the dialogs
        /// answered. On the early return, ValidarCaixaAbertoConferido has already reloaded the
        /// grid.
        /// </summary>
        public void ConferirCaixa(DadosHistoricoCaixa historicoCaixa)
        {
            if (ValidarCaixaAbertoConferido(historicoCaixa))
            {
                return;
            }


            if (historicoCaixa.Conferido == true)
            {
                ValidarCaixaConferido(historicoCaixa);
            }
            else
            {
                DesmarcarCaixaConferido(historicoCaixa);
            }
            PesquisarDadosGrid();
        }

        /// <summary>
        /// Runs the filtered search and shows any failure, such as a non-numeric register code, as
        /// an error toast.
        /// </summary>
        public void Pesquisar()
        {
            try
            {
                PesquisarDadosGrid();
            }
            catch (Exception e)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + e.Message);
            }
        }
        #endregion

        #region Botoes Rodapé

        /// <summary>
        /// Disposes the notifier before the screen closes.
        /// </summary>
        public void FecharTela()
        {
            Notificador.Dispose();
            TryClose();
        }


        #endregion

        #endregion
    }
}
