/*
 * Lists the digital-wallet payment forms, loaded once from the repository when the object is
 * built. The user picks one from an autocomplete box, either by selecting an item or by typing a
 * numeric code followed by Enter or Tab. Every pick is checked again against the repository. A
 * found form updates the current form and its name. A missing one shows a warning and restores the
 * previous name. Two exit commands both close the screen, but only FecharTela sets TelaFechada
 * first.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF.Pix
{
    public class SelecionarCarteiraDigitalViewModel : Screen
    {
        #region Atributos

        protected readonly FaturamentoRepositorio _repositorioFaturamento;
        protected string _nomeFormaPagamento;

        private readonly RelayCommand _comandoSairTela;
        private readonly RelayCommand _comandoFecharTela;

        protected FormaPagamento _formaPagamentoAtual;

        #endregion

        /// <summary>
        /// Becomes true only through FecharTela; SairTela leaves it unchanged.
        /// </summary>
        public bool TelaFechada { get; set; }

        public ICommand ComandoSairTela
        {
            get { return _comandoSairTela; }
        }

        public ICommand ComandoFecharTela
        {
            get { return _comandoFecharTela; }
        }

        public ObservableCollection<FormaPagamento> FormasPagamento
        {
            get
            {
                return _formasPagamento;
            }
            set
            {
                _formasPagamento = value;
                NotifyOfPropertyChange(() => FormasPagamento);
            }
        }

        public string NomeFormaPagamento
        {
            get { return _nomeFormaPagamento; }
            set
            {
                _nomeFormaPagamento = value;
                NotifyOfPropertyChange(() => NomeFormaPagamento);
            }
        }

        public FormaPagamento FormaPagamentoAtual
        {
            get { return _formaPagamentoAtual; }
            set
            {
                _formaPagamentoAtual = value;
                NotifyOfPropertyChange(() => FormaPagamentoAtual);
            }
        }

        #region Construtor

        /// <summary>
        /// Field initializers run before the constructor body, so this collection already exists
        /// when the constructor fills it.
        /// </summary>
        protected ObservableCollection<FormaPagamento> _formasPagamento = new ObservableCollection<FormaPagamento>();

        public SelecionarCarteiraDigitalViewModel(IRepositorioBase repositorioBase)
        {
            _comandoSairTela = new RelayCommand(param => SairTela());
            _comandoFecharTela = new RelayCommand(param => FecharTela());

            _repositorioFaturamento = new FaturamentoRepositorio(repositorioBase);

            // The list is added item by item into the existing collection. No setter runs, so
            // FormasPagamento raises no change notification here.
            _repositorioFaturamento.ObterFormasPagamentoCarteiraDigital().ForEach(x => _formasPagamento.Add(x));
        }

        #endregion

        #region Métodos

        private void SairTela()
        {
            TryClose();
        }

        public void FecharTela()
        {
            TelaFechada = true;
            TryClose();
        }

        #region Forma de Pagamento

        protected void VerificarCodigoFormaPagamento(int codigoFormaPagamento)
        {
            // The repository is queried before the zero check, so code 0 still triggers a lookup
            // whose result is then ignored.
            FormaPagamento formaPagamentoBanco = _repositorioFaturamento.ObterFormaPagamento(codigoFormaPagamento);

            // Code 0 leaves the current form and its displayed name untouched.
            if (codigoFormaPagamento == 0)
            {
                return;
            }

            if (formaPagamentoBanco != null)
            {
                // The field is set directly, so no FormaPagamentoAtual notification is raised.
                // Only NomeFormaPagamento notifies.
                _formaPagamentoAtual = formaPagamentoBanco;
                NomeFormaPagamento = formaPagamentoBanco.Descricao;
            }
            else
            {
                Notificador.ObterInstancia.ShowWarning("Forma de Pagamento Inexistente!");
                // Reverts the displayed name to the previous form, or to null if nothing was
                // chosen before.
                NomeFormaPagamento = _formaPagamentoAtual?.Descricao;
            }
        }

        #endregion

        public void SelecionarItem(ActionExecutionContext context)
        {
            // Uses the code of the item selected in the autocomplete box, so a selection goes
            // through the same repository check as a typed code.
            this.VerificarCodigoFormaPagamento(((FormaPagamento)((Controles.AutoCompleteTextBox)context.Source).ItemSelecionado).Codigo);
        }

        public void BuscarFormaPagamentoCodigo(ActionExecutionContext context)
        {
            // Only Enter and Tab trigger a lookup; other keys are ignored.
            if ((context.EventArgs as System.Windows.Input.KeyEventArgs).Key == Key.Return ||
                (context.EventArgs as System.Windows.Input.KeyEventArgs).Key == Key.Tab)
            {
                string textoBuscado = ((Controles.AutoCompleteTextBox)context.Source).Text;

                if (textoBuscado != string.Empty)
                {
                    // Text made only of digits is treated as a code. For example, "12" looks up
                    // form 12 and returns, skipping the description check below.
                    if (!textoBuscado.AsEnumerable().Any(x => !char.IsDigit(x)))
                    {
                        this.VerificarCodigoFormaPagamento(int.Parse(textoBuscado));
                        return;
                    }
                }

                // Empty or non-numeric text that differs from the current description is rejected.
                // For example, typing "abc" while "Carteira X" is selected shows a warning and
                // puts "Carteira X" back. With no current form, nothing happens.
                if (_formaPagamentoAtual != null && textoBuscado != _formaPagamentoAtual.Descricao)
                {
                    Notificador.ObterInstancia.ShowWarning("Forma de Pagamento Inexistente!");
                    NomeFormaPagamento = _formaPagamentoAtual.Descricao;
                }
            }
        }

        #endregion
    }
}
