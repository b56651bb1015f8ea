/*
 * Shows a TEF transaction error message until Concluir closes the screen. The one-argument
 * constructor sets the text through the property, so the view is notified of the initial message.
 */
using Caliburn.Micro;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    public class MostrarErroTransacaoTefViewModel : Screen
    {
        private string _mensagemErro;

        public string MensagemErro
        {
            get { return _mensagemErro; }
            set
            {
                _mensagemErro = value;
                NotifyOfPropertyChange(() => MensagemErro);
            }
        }

        public MostrarErroTransacaoTefViewModel()
        {
            NotifyOfPropertyChange(() => MensagemErro);
        }

        public MostrarErroTransacaoTefViewModel(string mensagemErro)
        {
            MensagemErro = mensagemErro;
        }

        public void Concluir()
        {
            TryClose();
        }
    }
}
