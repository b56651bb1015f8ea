/*
 * Drives the login window by showing one child screen at a time in TelaAtual. It starts on the
 * user-login screen, and switches to the connection-settings screen when that screen asks for it
 * or when no conexao.xml sits in the application folder. The child screens report back through
 * events: a successful login stores DadosLoginRealizado and closes this screen, and leaving
 * settings returns to the login screen. ComandoSairTela backs out of settings or, from the login
 * screen, asks before shutting the application down.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Padroes.Enum;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.ViewModels.Login
{
    public class LoginViewModel : Screen
    {
        /// <summary>
        /// The child screen now shown; SairTela compares it by reference with the two screen fields
        /// to decide what exiting means.
        /// </summary>
        private object _telaAtual;

        private LoginUsuarioViewModel _telaLoginUsuario;

        /// <summary>
        /// Null until settings are first opened; CriarTelaConfiguracoes builds a new one on every
        /// visit from the configuration it is given.
        /// </summary>
        private LoginConfiguracoesViewModel _telaLoginConfiguracoes;

        private RelayCommand _comandoSairTela;

        private string _nomeAplicacao;

        private string _descricaoAplicacao;

        /// <summary>
        /// Passed to both child screens and used to decide whether the version text is visible.
        /// </summary>
        private readonly Sistema _sistema;

        /// <summary>
        /// Only the parameterized constructor sets it; when it is null or empty the assembly
        /// version is shown instead.
        /// </summary>
        private readonly string _versao;

        private string _descricaoVersao;

        /// <summary>
        /// Set only by FinalizarLogin, just before the screen closes, so the caller can read the
        /// login data once the window has gone.
        /// </summary>
        public DadosLogin DadosLoginRealizado { get; set; }

        /// <summary>
        /// Raised by SairTela while settings are shown; CriarTelaLoginUsuario subscribes
        /// AcessarTelaLoginUsuario to it, so raising it returns to the login screen.
        /// </summary>
        public event SairTelaEventHandle SairTelaEvento;

        public string NomeAplicacao
        {
            get
            {
                return _nomeAplicacao;
            }
            set
            {
                _nomeAplicacao = value;
                NotifyOfPropertyChange(() => NomeAplicacao);
            }
        }

        public string DescricaoAplicacao
        {
            get
            {
                return _descricaoAplicacao;
            }
            set
            {
                _descricaoAplicacao = value;
                NotifyOfPropertyChange(() => DescricaoAplicacao);
            }
        }

        public ICommand ComandoSairTela
        {
            get
            {
                return _comandoSairTela;
            }
        }

        public object TelaAtual
        {
            get
            {
                return _telaAtual;
            }
            set
            {
                _telaAtual = value;
                NotifyOfPropertyChange(() => TelaAtual);
            }
        }

        /// <summary>
        /// Hidden by default; CriarTelaLoginUsuario makes it visible for any system other than
        /// Produto.
        /// </summary>
        private Visibility _visibilidadeVersao = Visibility.Hidden;

        public Visibility VisibilidadeVersao
        {
            get { return _visibilidadeVersao; }
            set
            {
                _visibilidadeVersao = value;
                NotifyOfPropertyChange(() => VisibilidadeVersao);
            }
        }

        public string DescricaoVersao
        {
            get
            {
                return _descricaoVersao;
            }
            set
            {
                _descricaoVersao = value;
                NotifyOfPropertyChange(() => DescricaoVersao);
            }
        }

        private readonly string _nomeFixoAplicacao = "Gestão Empresarial";

        

        /// <summary>
        /// Order matters: _versao must be set before CarregarDescricaoVersao reads it, and the
        /// login screen must be created before it is shown. The connection-file check runs last so
        /// it can replace the login screen with settings.
        /// </summary>
        public LoginViewModel(Sistema sistema, string versao)
        {

            _sistema = sistema;
            _versao = versao;

			CarregarDescricaoVersao();				
			CriarTelaLoginUsuario();
			AcessarTelaLoginUsuario();
			CriarAtalhos();			
			CarregarInformacoesDescricao();

            NomeAplicacao = _nomeFixoAplicacao;

            VerificarExistenciaArquivoConexao();

            
        }

        public LoginViewModel()
        {
            // Runs while _versao is still null, so this constructor always shows the assembly
            // version.
            CarregarDescricaoVersao();

                

            // Without a system argument the screen behaves as Produto, which hides the version.
            _sistema = Sistema.Produto;
            CriarTelaLoginUsuario();
            AcessarTelaLoginUsuario();
            CriarAtalhos();
            CarregarInformacoesDescricao();

            NomeAplicacao = _nomeFixoAplicacao;
            VerificarExistenciaArquivoConexao();
        }

        private void CarregarDescricaoVersao()
        {
            // Example: a versao of "2.1" is shown as given, while null or "" shows the executing
            // assembly's version, such as 1.0.0.0.
            if (_versao != "" && _versao != null)
                DescricaoVersao = _versao;
            else
                DescricaoVersao = $"{Assembly.GetExecutingAssembly().GetName().Version.ToString()}";
        }


        private void VerificarExistenciaArquivoConexao()
        {
            var caminho = AppDomain.CurrentDomain.BaseDirectory.ToString() + @"\conexao.xml";
            if (!System.IO.File.Exists(caminho))
            {                
                // With no connection file, the settings screen opens first with a new default
                // configuration instead of the login screen.
                CriarTelaConfiguracoes(new ConexaoConfiguracao());
            }            
        }


        private void AcessarTelaLoginUsuario()
        {
            TelaAtual = _telaLoginUsuario;
            // Called on every return to the login screen, including after settings, so
            // RecarregarConfiguracoes runs each time it is shown.
            _telaLoginUsuario.RecarregarConfiguracoes();
        }

        private void CriarTelaLoginUsuario()
        {
            _telaLoginUsuario = new LoginUsuarioViewModel(_sistema);
            // The login screen can ask for settings by passing a configuration, and it reports
            // success by passing the login data.
            _telaLoginUsuario.AcessarConfiguracoesEvento += CriarTelaConfiguracoes;
            _telaLoginUsuario.LoginEfetuadoSucesso += FinalizarLogin;
            // Each call adds another handler, so this method is meant to run once per instance.
            SairTelaEvento += AcessarTelaLoginUsuario;

            if (_sistema == Sistema.Produto)
                VisibilidadeVersao = Visibility.Hidden;
            else
                VisibilidadeVersao = Visibility.Visible;
        }

        private void CriarTelaConfiguracoes(ConexaoConfiguracao configuracao)
        {
            // Replaces any earlier settings screen; its own exit event also leads back to the
            // login screen.
            _telaLoginConfiguracoes = new LoginConfiguracoesViewModel(_sistema, configuracao);
            _telaLoginConfiguracoes.SairTelaEvento += AcessarTelaLoginUsuario;
            TelaAtual = _telaLoginConfiguracoes;
        }

        private void CriarAtalhos()
        {
            // The command parameter is ignored; every invocation goes through SairTela.
            _comandoSairTela = new RelayCommand((param) =>
                                                {
                                                    SairTela();
                                                });
        }

        private void FinalizarLogin(DadosLogin dadosLogin)
        {
            // Stored before TryClose so it is available once the screen has closed.
            DadosLoginRealizado = dadosLogin;
            
            TryClose();
        }

        private void SairTela()
        {
            // From settings, exiting goes back to the login screen instead of closing anything.
            if (TelaAtual == _telaLoginConfiguracoes)
            {
                SairTelaEvento();
            }
            else
            {
                if (TelaAtual == _telaLoginUsuario)
                {
                    // From the login screen, exiting first asks for confirmation in a modal
                    // message box with Sim and Não buttons.
                    var telaCaixaMensagem = new CaixaMensagemViewModel(400, 750,
                                                                "Deseja fechar o sistema?", 14, "Sim", "Não",
                                                                System.Windows.Visibility.Visible, System.Windows.Visibility.Visible);
                    var windowManager = new WindowManager();
                    windowManager.ShowDialog(telaCaixaMensagem);
                    // Only a Sim answer shuts the application down; any other answer leaves the
                    // login screen open. If TelaAtual is neither screen, exiting does nothing.
                    if (telaCaixaMensagem.Resposta == Mivorio.Empresarial.Design.Tecnologia.Enums.CaixaMensagemResposta.Sim)
                    {
                        Application.Current.Shutdown();
                    }
                }
            }
        }

        public delegate void SairTelaEventHandle();

        /// <summary>
        /// Each module goes on its own line through AppendLine, so the text ends with a line break.
        /// </summary>
        public void CarregarInformacoesDescricao()
        {
            var informacao = new StringBuilder();
            informacao.AppendLine("Faturamento");
            informacao.AppendLine("Financeiro");
            informacao.AppendLine("Estoque");
            informacao.AppendLine("Compras");
            informacao.AppendLine("Contabilidade");
            informacao.AppendLine("Frente de Caixa");
            informacao.AppendLine("Cereais");
            informacao.AppendLine("Conhecimento de Transportes");

            DescricaoAplicacao = informacao.ToString();
        }
        
        public void AcessarNotasVersao()
        {
            // Appends the displayed version to the address and hands the result to Process.Start.
            var url = "http://central.example/?r=planejamento/versao/ajuda" +
                               "&produto=5000&versao=" + DescricaoVersao;
            Process.Start(url);
        }
    }
}
