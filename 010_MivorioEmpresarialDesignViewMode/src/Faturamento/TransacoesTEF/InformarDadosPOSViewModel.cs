/*
 * Collects the card brand and NSU for a payment made on a separate POS terminal, or looks the
 * payment up through the Stone webhook service. Typing in NomeBandeira reloads the list of credit
 * brands from the repository, and choosing an autocomplete item sets Bandeira. Pressing Enter in
 * ContinuarProcessameno checks both values and closes with Sucesso true. The exit command closes
 * with Sucesso false; if a value is missing and no webhook payment was found, it first calls
 * FechamentoPedidos and deletes the multiple payment forms record. PesquisarWebHook runs the
 * lookup on a background task behind a modal wait dialog, and the caller reads Sucesso and
 * ConsultaWebHook once the screen closes.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Controles;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Integracoes.Stone.Empresarial;
using Mivorio.Empresarial.Negocios.Integracoes.Stone.Pdv;
using Mivorio.Empresarial.Repositorio.Financeiro;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    public class InformarDadosPOSViewModel : Screen
    {
        /// <summary>
        /// Set only by PesquisarWebHook, after the lookup reports a payment, so the caller can tell
        /// a webhook close from a manual one.
        /// </summary>
        public bool ConsultaWebHook { get; private set; }
        /// <summary>
        /// True only when ContinuarProcessameno closes the screen; every path through SairTela
        /// leaves it false.
        /// </summary>
        public bool Sucesso { get; private set; }
        public ICommand ComandoSairTela => _comandoSairTela;
        public Visibility VisibilidadeWebHook
        {
            get => _visibilidadeWebHook;
            set
            {
                _visibilidadeWebHook = value;
                NotifyOfPropertyChange(() => VisibilidadeWebHook);
            }
        }

        public string Nsu
        {
            get => _nsu;
            set
            {
                _nsu = value;
                NotifyOfPropertyChange(() => Nsu);
            }
        }

        public string NomeBandeira
        {
            get => _nomeBandeira;
            set
            {
                _nomeBandeira = value;
                // The list is reloaded on every change to this text, so each edit bound here runs
                // a repository query.
                BuscarBandeiras();
                NotifyOfPropertyChange(() => NomeBandeira);
            }
        }

        public BandeiraCartao Bandeira
        {
            get => _bandeiraSelecionada;
            set
            {
                _bandeiraSelecionada = value;
                NotifyOfPropertyChange(() => Bandeira);
            }
        }

        public ObservableCollection<BandeiraCartao> Bandeiras
        {
            get => _bandeiras;
            set
            {
                _bandeiras = value;
                NotifyOfPropertyChange(() => Bandeiras);
            }
        }

        private ObservableCollection<BandeiraCartao> _bandeiras = new ObservableCollection<BandeiraCartao>();
        private string _nsu;
        private string _nomeBandeira;
        private BandeiraCartao _bandeiraSelecionada;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly IntegracaoStonePdvServico _integracaoStonePdvServico;
        private readonly int _idFormasPagamentoMultiplas;
        private readonly RelayCommand _comandoSairTela;
        private readonly IntegracaoStoneWebHookServico _integracaoStoneWebHookServico;
        private readonly int _codigoLancamento;
        /// <summary>
        /// Result of the last webhook lookup; while it is true, SairTela skips the PDV and
        /// repository cleanup calls.
        /// </summary>
        private bool _verificaPagamentoCartaoBandeiraNsu;
        private Visibility _visibilidadeWebHook = Visibility.Hidden;

        /// <summary>
        /// Sets only the repository and the exit command; the services, launch code and payment
        /// forms id keep their default values.
        /// </summary>
        public InformarDadosPOSViewModel(IRepositorioBase repositorio)
        {
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
            _comandoSairTela = new RelayCommand(_ => { SairTela(); });
        }

        public InformarDadosPOSViewModel(IRepositorioBase repositorio, int codigoLancamento, int idFormasPagamentoMultiplas, IntegracaoStonePdvServico integracaoStonePdvServico, long codigoEmpresa, long codigoFilial)
        {
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
            _comandoSairTela = new RelayCommand(_ => { SairTela(); });
            _codigoLancamento = codigoLancamento;
            // The company and branch codes arrive as long and are narrowed with Convert.ToInt32,
            // which throws OverflowException for values outside the int range.
            _integracaoStoneWebHookServico = new IntegracaoStoneWebHookServico(Convert.ToInt32(codigoEmpresa), Convert.ToInt32(codigoFilial), repositorio);
            _idFormasPagamentoMultiplas = idFormasPagamentoMultiplas;
            _integracaoStonePdvServico = integracaoStonePdvServico;
        }

        private void SairTela()
        {
            // Nsu is tested only for null here, so an empty NSU counts as present and skips the
            // cleanup branch.
            if (_bandeiraSelecionada == null || Nsu == null)
            {
                if (!_verificaPagamentoCartaoBandeiraNsu)
                {
                    _integracaoStonePdvServico.FechamentoPedidos(_codigoLancamento, true);
                    _repositorioFinanceiro.DeletarFormasPagamentoMultiplas(_idFormasPagamentoMultiplas);
                }
            }
            Sucesso = false;
            TryClose();
        }

        private void BuscarBandeiras()
        {
            // The same collection instance is cleared and refilled rather than replaced, so
            // anything bound to Bandeiras keeps its reference.
            _bandeiras.Clear();
            // Only credit card brands are requested, filtered by the text typed so far.
            _repositorioFinanceiro.BuscarBandeirasFormasPagamento(TipoPagamentoCartao.Credito, _nomeBandeira).ForEach(a => { _bandeiras.Add(a); });
            NotifyOfPropertyChange(() => NomeBandeira);
            NotifyOfPropertyChange(() => Bandeiras);
        }

        public void ContinuarProcessameno(ActionExecutionContext context)
        {
            // The cast assumes the action is bound to a key event; any key other than Enter is
            // ignored.
            if (((KeyEventArgs)context.EventArgs).Key != Key.Return)
                return;

            if (_bandeiraSelecionada == null)
            {
                Notificador.ObterInstancia.ShowWarning("Selecione uma bandeira");
                return;
            }
            if (string.IsNullOrEmpty(_nsu))
            {
                Notificador.ObterInstancia.ShowWarning("Informe o Nsu");
                return;
            }
            Sucesso = true;
            TryClose();
        }

        public void SelecionarItem(ActionExecutionContext context)
        {
            // The source must be an AutoCompleteTextBox; a null selected item is ignored by
            // VerificarBandeira.
            VerificarBandeira((BandeiraCartao)((AutoCompleteTextBox)context.Source).ItemSelecionado);
        }

        private void VerificarBandeira(BandeiraCartao impressora)
        {
            if (impressora != null)
            {
                Bandeira = impressora;
                NotifyOfPropertyChange(() => Bandeira);
            }
        }

        public void BuscarBandeiraCodigo(ActionExecutionContext context)
        {
            if (((KeyEventArgs)context.EventArgs).Key == Key.Return || ((KeyEventArgs)context.EventArgs).Key == Key.Tab)
            {
                string nome = ((AutoCompleteTextBox)context.Source).Text;
                // Empty text or text with any non-digit is treated as a name. Example: a selected
                // brand named "Visa" and typed text "Vis" gives a warning, and the text is reset
                // to "Visa", which also reloads the list; all-digit text such as "12" is left
                // alone.
                if (nome == "" || nome.AsEnumerable().Any(x => !Char.IsDigit(x)))
                {
                    // With no brand selected yet, nothing is checked or reset.
                    if (_bandeiraSelecionada != null && nome != _bandeiraSelecionada.Nome)
                    {
                        Notificador.ObterInstancia.ShowWarning("Bandeira Inexistente!");
                        NomeBandeira = _bandeiraSelecionada.Nome;
                    }
                }
            }
        }

        public void PesquisarWebHook()
        {
            // The dialog is created before the task so that the continuation can close it.
            var caixa = new ProcessamentoTransacaoViewModel { Mensagem = "Buscando Pagamento!" };
            var tarefaCadastra = new Task(() =>
            {
                // Runs on a thread pool thread and writes the field that is read after the dialog
                // returns.
                _verificaPagamentoCartaoBandeiraNsu = _integracaoStoneWebHookServico.AtualizarWebHookStonePdv(_codigoLancamento, true);
            });
            tarefaCadastra.Start();
            // The continuation runs whatever the task's outcome and is not on the UI thread, so
            // the close is sent through the dispatcher; a faulted lookup still closes the dialog
            // and leaves the flag unchanged.
            tarefaCadastra.ContinueWith(x =>
            {
                Application.Current.Dispatcher.Invoke(delegate { caixa.TryClose(); });
            });
            // ShowDialog blocks until the continuation closes the dialog, and that happens only
            // after the task has finished writing the flag.
            new WindowManager().ShowDialog(caixa);

            if (_verificaPagamentoCartaoBandeiraNsu)
            {
                // With the flag true, SairTela skips the cleanup and closes with Sucesso false;
                // ConsultaWebHook is then set to mark the webhook close.
                SairTela();
                ConsultaWebHook = true;
            }
        }

        public void ValidarVisibilidadeWebHook(bool visibilidade)
        {
            // Hidden rather than Collapsed, so the element keeps its layout space.
            VisibilidadeWebHook = visibilidade ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
