/*
 * Asks for a login and password and checks whether that user has ConfereCaixa set. ClicarConfirmar
 * runs the check through LoginServico, which either yields the logged-in user or throws for a bad
 * password or an unknown user. The private _senhaIncorreta flag carries that outcome from the
 * check back to the click handler. Resposta records which button closed the dialog and
 * UsuarioInformado the user found, for the caller to read after closing.
 */
using System;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Enums;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Negocios.Usuarios;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Padrao
{
    public class ValidacaoUsuarioViewModel : Screen
    {

        #region

        private String _usuario;
        private String _senha;
        private bool _senhaIncorreta;
        private Usuario _usuarioInformado;
        private bool _conferenciaCaixa;
        /// <summary>
        /// Repository handed to LoginServico on each check.
        /// </summary>
        private IRepositorioBase _repositorioBase;
        #endregion

        #region Propriedades

        /// <summary>
        /// Shortcut command set in the constructor; it runs the same path as a click on Confirmar.
        /// </summary>
        private ICommand _atalhoConfirmar;
        public ICommand AtalhoConfirmar
        {
            get { return _atalhoConfirmar; }
            set
            {
                _atalhoConfirmar = value;
                NotifyOfPropertyChange(() => AtalhoConfirmar);
            }
        }

        public String Usuario
        {
            get { return _usuario; }
            set
            {
                _usuario = value;
                NotifyOfPropertyChange(() => Usuario);
            }
        }

        public String Senha
        {
            get { return _senha; }
            set
            {
                _senha = value;
                NotifyOfPropertyChange(() => Senha);
            }
        }

        private CaixaMensagemResposta _resposta;
        public CaixaMensagemResposta Resposta
        {
            get { return _resposta; }
            set
            {
                _resposta = value;
                NotifyOfPropertyChange(() => Resposta);
            }
        }

        public Usuario UsuarioInformado
        {
            get { return _usuarioInformado; }
            set
            {
                _usuarioInformado = value;
                NotifyOfPropertyChange(() => UsuarioInformado);
            }
        }

        #endregion

        public ValidacaoUsuarioViewModel(IRepositorioBase repositorioBase, bool conferenciaCaixa)
        {
            _repositorioBase = repositorioBase;
            _conferenciaCaixa = conferenciaCaixa;

            AtalhoConfirmar = new RelayCommand(param => ClicarConfirmar());
        }

        #region Metodos

        private bool ValidaUsarioConferenciaCaixa()
        {
            // A new LoginServico is built on every attempt from the current Usuario and Senha
            // values; the other arguments are fixed values passed as they stand.
            var login = new LoginServico(_repositorioBase, _usuario, Senha, "dmy", "", null);
            try
            {
                // Reset first, so a failure from an earlier attempt does not carry into this one.
                _senhaIncorreta = false;
                login.ValidarUsuario();
                UsuarioInformado = login.RetornarUsuarioLogado();
                // On success UsuarioInformado is set even when the user lacks ConfereCaixa, so the
                // caller can still see who was entered.
                return UsuarioInformado.ConfereCaixa;
            }
            catch (SenhaInvalidaExcecao)
            {
                _senhaIncorreta = true;
                return false;
            }
            catch (UsuarioInvalidoExcecao)
            {
                _senhaIncorreta = true;
                return false;
            }

        }

        public void ClicarConfirmar()
        {
            // Sim is set before validation, so every path out of this method leaves Resposta as
            // Sim, including the no-permission path that closes the dialog.
            Resposta = CaixaMensagemResposta.Sim;
            // Three outcomes follow. A valid user without permission gets an error and the dialog
            // closes. Wrong credentials get an error and the dialog stays open for another try. A
            // valid user with permission falls through to close.
            if (ValidaUsarioConferenciaCaixa() == false && _senhaIncorreta == false)
            {
                ErrorExtensions.ShowError(Notificador.ObterInstancia, "Usuário Informado Sem permissão Para Conferir Caixa!");
                TryClose();
                return;
            }
            else if (_senhaIncorreta)
            {
                ErrorExtensions.ShowError(Notificador.ObterInstancia, "Usuário ou Senha Incorreto!");
                return;
            }

            TryClose();
        }


        public void ClicarCancelar()
        {
            Resposta = CaixaMensagemResposta.Nao;
            TryClose();
        }
        #endregion
    }
}
