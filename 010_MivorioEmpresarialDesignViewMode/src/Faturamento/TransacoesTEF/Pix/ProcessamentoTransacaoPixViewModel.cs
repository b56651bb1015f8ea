/*
 * Backs a waiting screen for a Pix transaction, showing a message, the transaction and a fixed
 * loading image. The Tef is optional. Without one, the cancel command does nothing. FecharTela
 * closes the screen and always reports true, so a hosting controller always records a cancellation
 * when it cancels through this screen.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.TEF;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF.Pix
{
    public class ProcessamentoTransacaoPixViewModel : Screen
    {
        #region Atributos

        private string _mensagem;
        private TransacaoTEFViewModel _transacao;
        private readonly Tef _tef;
        private ICommand _cancelCommand;
        #endregion

        #region Construtor

        /// <summary>
        /// The default null is allowed; PermiteCancelmanto checks for it before any Tef call.
        /// </summary>
        public ProcessamentoTransacaoPixViewModel(Tef tef = null)
        {
            _tef = tef;
        }
        #endregion

        #region Propriedades

        public ICommand CancelCommand
        {
            get
            {
                // Created on first read and then reused, so every binding receives the same
                // command instance.
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand(param => CancelObject());
                }
                return _cancelCommand;
            }
        }

        public bool FecharTela()
        {
            // Closing is requested, but true is returned whatever TryClose does.
            TryClose();
            return true;
        }

        private void CancelObject()
        {
            if (PermiteCancelmanto())
            {
                _tef.CancelarOperacao();
            }
        }

        /// <summary>
        /// The only condition for cancelling is that a Tef was supplied.
        /// </summary>
        private bool PermiteCancelmanto()
        {
            return _tef != null;
        }

        public string Mensagem
        {
            get
            {
                return _mensagem;
            }
            set
            {
                _mensagem = value;
                NotifyOfPropertyChange(() => Mensagem);
                // Also raises Imagem so its binding refreshes along with the message, even though
                // the path never changes.
                NotifyOfPropertyChange(() => Imagem);
            }
        }

        public TransacaoTEFViewModel Transacao
        {
            get
            {
                return _transacao;
            }
            set
            {
                _transacao = value;
                NotifyOfPropertyChange(() => Transacao);
            }
        }

        public string Imagem
        {
            get
            {
                // Pack URI pointing to an image resource compiled into the
                // Mivorio.Empresarial.Design assembly.
                return "/Mivorio.Empresarial.Design;component/Icones/carregar.png";
            }
        }

        #endregion
    }
}
