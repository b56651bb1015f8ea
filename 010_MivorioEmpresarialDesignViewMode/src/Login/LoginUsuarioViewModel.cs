/*
 * RecarregarConfiguracoes fills Conexoes from conexao.xml and restores the previous pick by name,
 * and ComandoEntrar stays disabled until a connection is selected. Entrar builds a RepositorioBase
 * on that connection's string and validates the user through LoginServico. Only after validation
 * succeeds does it store the repository and the connection in the two static holders and raise
 * LoginEfetuadoSucesso. AcessarConfiguracoes only raises an event, so opening the settings screen
 * and returning from it are up to the subscriber.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Padroes.Enum;
using Mivorio.Empresarial.Negocios.Configuracoes;
using Mivorio.Empresarial.Negocios.Usuarios;
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Login
{
    /// <summary>
    /// User login: picks one of the connections saved in conexao.xml, checks the user and password
    /// on that database and, when they match, makes it the program's database and reports the login.
    /// </summary>
    public class LoginUsuarioViewModel : Screen
    {
        private readonly Sistema _sistema;

        /// <summary>
        /// Same file and folder that LoginConfiguracoesViewModel writes, so a connection saved
        /// there is what RecarregarConfiguracoes reads here.
        /// </summary>
        private readonly ConexaoConfiguracaoServico _conexaoConfiguracaoServico =
            new ConexaoConfiguracaoServico(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conexao.xml"));

        private BindableCollection<ConexaoConfiguracao> _conexoes = new BindableCollection<ConexaoConfiguracao>();

        private ConexaoConfiguracao _conexaoSelecionada;

        private string _usuario;

        private string _senha;

        public event Action<ConexaoConfiguracao> AcessarConfiguracoesEvento;

        public event Action<DadosLogin> LoginEfetuadoSucesso;

        public BindableCollection<ConexaoConfiguracao> Conexoes
        {
            get { return _conexoes; }
            set
            {
                _conexoes = value;
                NotifyOfPropertyChange(() => Conexoes);
            }
        }

        public ConexaoConfiguracao ConexaoSelecionada
        {
            get { return _conexaoSelecionada; }
            set
            {
                _conexaoSelecionada = value;
                NotifyOfPropertyChange(() => ConexaoSelecionada);
            }
        }

        public string Usuario
        {
            get { return _usuario; }
            set
            {
                _usuario = value;
                NotifyOfPropertyChange(() => Usuario);
            }
        }

        public string Senha
        {
            get { return _senha; }
            set
            {
                _senha = value;
                NotifyOfPropertyChange(() => Senha);
            }
        }

        public ICommand ComandoEntrar { get; }

        public ICommand ComandoAcessarConfiguracoes { get; }

        public LoginUsuarioViewModel(Sistema sistema)
        {
            _sistema = sistema;
            // The second lambda is CanExecute: with no connection selected the button is off,
            // which matters because Entrar reads ConexaoSelecionada without a null check.
            ComandoEntrar = new RelayCommand(param => Entrar(), param => ConexaoSelecionada != null);
            ComandoAcessarConfiguracoes = new RelayCommand(param => AcessarConfiguracoes());
        }

        /// <summary>
        /// Reads conexao.xml again, so a connection just saved on the settings screen is listed.
        /// </summary>
        public void RecarregarConfiguracoes()
        {
            // The name is kept before Conexoes is replaced because the pick is matched by Nome,
            // not by object: if "loja" is still in the file it stays selected, if it was removed
            // the first connection is taken, and an empty file leaves null, which disables
            // ComandoEntrar.
            var nomeSelecionado = ConexaoSelecionada?.Nome;
            Conexoes = new BindableCollection<ConexaoConfiguracao>(_conexaoConfiguracaoServico.LerArquivoConfiguracoes());
            ConexaoSelecionada = Conexoes.FirstOrDefault(x => x.Nome == nomeSelecionado) ?? Conexoes.FirstOrDefault();
        }

        public void Entrar()
        {
            var repositorio = new RepositorioBase(ConexaoSelecionada.RetornarStringConexaoBancoDados);
            var login = new LoginServico(repositorio, Usuario, Senha, "dmy", "", null);

            // Both failure paths return before anything static changes, so a wrong password leaves
            // the program on whatever database it already used; UsuarioLoginExcecao must be caught
            // before Exception, and it gets a fixed message while any other error shows its own.
            try
            {
                login.ValidarUsuario();
            }
            catch (UsuarioLoginExcecao)
            {
                Notificador.ObterInstancia.ShowError("Usuário ou Senha Incorreto!");
                return;
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError(ex.Message);
                return;
            }

            // From here on the program's repository and every BancoContexto taken from the IoC
            // kernel use the connection chosen here.
            RepositorioBaseEmpresarial.InjetarInstancia(repositorio);
            // Until this call ConexaoAtualSingleton.ObterInstancia hands out a blank
            // ConexaoConfiguracao.
            ConexaoAtualSingleton.InjetarInstancia(ConexaoSelecionada);

            // The user comes from the same LoginServico that just validated, so it is the account
            // that was checked.
            LoginEfetuadoSucesso?.Invoke(new DadosLogin
            {
                Usuario = login.RetornarUsuarioLogado(),
                ConexaoConfiguracao = ConexaoSelecionada
            });
        }

        public void AcessarConfiguracoes()
        {
            // With nothing selected a blank connection is sent, so the settings screen always has
            // an object to bind to.
            AcessarConfiguracoesEvento?.Invoke(ConexaoSelecionada ?? new ConexaoConfiguracao());
        }
    }
}
