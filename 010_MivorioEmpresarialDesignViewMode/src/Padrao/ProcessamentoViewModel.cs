/*
 * Shows a progress screen with a message and an icon while an action runs on a task, and closes
 * itself when that action ends. DefinirProcesso starts the work and chains FinalizarProcessamento
 * to run after it. CarregarVisual, called from the view, closes the screen at once if the work has
 * already finished.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Mivorio.Empresarial.Design.ViewModels.Padrao
{
    public class ProcessamentoViewModel : Screen
    {
        #region Propriedades

        private string _mensagem;
        private string _imagem;
        private Task _processo;
        #endregion
        public Task Processo
        {
            get { return _processo; }
        }


        public string Mensagem
        {
            get { return _mensagem; }
            set
            {
                _mensagem = value;
                NotifyOfPropertyChange(() => Mensagem);
                NotifyOfPropertyChange(() => Imagem);
            }
        }

        public string Imagem
        {
            // Prefixes the stored file name with the assembly's Icones pack path, so the default
            // "carregar.png" becomes "/Mivorio.Empresarial.Design;component/Icones/carregar.png".
            get { return ("/Mivorio.Empresarial.Design;component/Icones/" + _imagem); }
            set
            {
                _imagem = value;
                NotifyOfPropertyChange(() => Imagem);
            }
        }

        public ProcessamentoViewModel(string mensagem, string imagem = "carregar.png")
        {
            Imagem = imagem;
            Mensagem = mensagem;
        }

        public void DefinirProcesso(Action processo)
        {
            // The continuation is attached before Start, so it is in place before the action can
            // finish; it runs whether the action completes, fails or is cancelled.
            _processo = new Task(processo);

            //serve para que quando terminar o processamento a janela vai fechar
            _processo.ContinueWith(x => FinalizarProcessamento ());

            _processo.Start();
        }

        #region Eventos

        //serve para verificar se o processo terminou
        public void CarregarVisual (Caliburn.Micro.ActionExecutionContext context)
        {
            // Needs DefinirProcesso to have run first, because _processo is null until then.
            if (_processo.IsCompleted)
            {
                TryClose();
            }
        }

        #endregion

        #region Metodos

        public void FinalizarProcessamento()
        {
            TryClose();
        }

        #endregion
    }
}
