/*
 * Shows a notice about transmission options that the user dismisses with one command. Dismissing
 * records through the user repository that the notice was seen for the given user code, then
 * closes the screen.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Repositorio.Usuarios;
using System;
using System.Windows.Input;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Login
{
    public class AvisoOpcoesTransmissaoViewModel : Screen
    {
        private readonly UsuarioRepositorio _usuarioRepositorio;
        private readonly int _codigoUsuario;

        /// <summary>
        /// The command parameter is ignored, and each read of the property builds a new command.
        /// </summary>
        public ICommand EntendiCommand => new RelayCommand(url => Finalizar());

        public AvisoOpcoesTransmissaoViewModel(IRepositorioBase repositorio, int codigoUsuario)
        {
            _usuarioRepositorio = new UsuarioRepositorio(repositorio);
            _codigoUsuario = codigoUsuario;
        }

        private void Finalizar()
        {
            // If the update throws, the screen stays open and a warning toast is shown instead.
            try
            {
                _usuarioRepositorio.AtualizarAvisoNfse(_codigoUsuario);
                TryClose();
            }
            catch (Exception)
            {
                    Notificador.ObterInstancia.ShowWarning("Ocorreu uma falha ao atualizar o usuário logado!");
            }
        }
    }
}
