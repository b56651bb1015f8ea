using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Padroes.Enum;
using Mivorio.Empresarial.Negocios.Configuracoes;
using System;
using System.IO;
using System.Windows.Input;
using System.Xml;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Login
{
    /// <summary>
    /// Connection settings: edits one connection and saves it in conexao.xml under its name (a
    /// connection of the same name is replaced), then returns to the user login.
    /// </summary>
    public class LoginConfiguracoesViewModel : Screen
    {
        private readonly Sistema _sistema;

        private readonly ConexaoConfiguracaoServico _conexaoConfiguracaoServico =
            new ConexaoConfiguracaoServico(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conexao.xml"));

        public event Action SairTelaEvento;

        public ConexaoConfiguracao Conexao { get; }

        public ICommand ComandoSalvar { get; }

        public LoginConfiguracoesViewModel(Sistema sistema, ConexaoConfiguracao configuracao)
        {
            _sistema = sistema;
            Conexao = configuracao;
            ComandoSalvar = new RelayCommand(param => Salvar());
        }

        public void Salvar()
        {
            if (string.IsNullOrWhiteSpace(Conexao.Nome))
            {
                Notificador.ObterInstancia.ShowWarning("Informe o nome da conexão.");
                return;
            }

            // The name becomes the element name "conection_<nome>" of conexao.xml.
            if (!XmlReader.IsName("conection_" + Conexao.Nome.TrimEnd()) || Conexao.Nome.Contains(":"))
            {
                Notificador.ObterInstancia.ShowWarning("O nome da conexão aceita só letras, números, '_', '-' e '.', sem espaços.");
                return;
            }

            _conexaoConfiguracaoServico.GravarConfiguracao(Conexao);
            Notificador.ObterInstancia.ShowSuccess("Conexão gravada.");
            SairTelaEvento?.Invoke();
        }
    }
}
