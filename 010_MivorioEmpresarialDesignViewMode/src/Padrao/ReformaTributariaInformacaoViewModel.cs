/*
 * Backs a notice screen about the tax reform. The view binds the terms-accepted flag, opens links
 * through AbrirUrlNavegadorCommand, and finishes through FinalizarCommand, which records the
 * notice for the logged-in user in the user repository. A failure while recording is shown as a
 * warning toast and is not thrown.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Repositorio.Usuarios;
using System;
using System.Diagnostics;
using System.Windows.Input;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Padrao
{
    public class ReformaTributariaInformacaoViewModel : Screen
    {
        private UsuarioRepositorio _usuarioRepositorio;
        private bool _isTermosAceitos;
        private long _codigoUsuarioLogado;

        public bool IsTermosAceitos
        {
            get
            {
                return _isTermosAceitos;
            }
            set
            {
                _isTermosAceitos = value;
                NotifyOfPropertyChange(() => IsTermosAceitos);
            }
        }

        public ICommand AbrirUrlNavegadorCommand
        {
            // A new command is built on each read. Its parameter is the address, which goes to the
            // shell so the system's default handler opens it.
            get => new RelayCommand(url => AbrirUrlNavegador(url.ToString()));
        }
        
        public ICommand FinalizarCommand
        {
            get => new RelayCommand(param => Finalizar());
        }


        public ReformaTributariaInformacaoViewModel(IRepositorioBase repositorio, long codigoUsuarioLogado = 0)
        {
            _usuarioRepositorio = new UsuarioRepositorio(repositorio);
            _codigoUsuarioLogado = codigoUsuarioLogado;

            Notificador.Dispose();
        }

        private void AbrirUrlNavegador(string url)
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });           
        }

        private void Finalizar()
        {
            try
            {
                // The user code is 0 when the constructor gets none, and it is cast to int for the
                // repository call.
                _usuarioRepositorio.AtualizarAvisoReformaTributaria((int)_codigoUsuarioLogado);
            }
            catch (Exception)
            {
                // Any exception from the update is caught and shown as a warning instead of
                // propagating out of the command.
                WarningExtensions.ShowWarning(Notificador.ObterInstancia, 
                    "Ocorreu uma falha ao atualizar o usuário logado!");
            }
        }
    }
}
