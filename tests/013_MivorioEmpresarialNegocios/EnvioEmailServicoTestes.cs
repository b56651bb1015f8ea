/*
 * Tests EnvioEmailServico.EnviarEmailAsync against a minimal SMTP server on the loopback address.
 * The first test listens on a free port and starts ReceberUmEmail before sending, so an accept is
 * already pending when the client connects. It then awaits the recorded transcript and looks in it
 * for both recipients and the subject header. The second test removes the password and expects one
 * configuration error in place of success.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Servicos;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class EnvioEmailServicoTestes
    {
        // A one-message SMTP server on 127.0.0.1 that answers every command and returns what the client sent.
        internal static async Task<string> ReceberUmEmail(TcpListener servidor)
        {
            // Only one client is accepted, and the using blocks close it once QUIT is answered or
            // the client disconnects.
            using (var conexao = await servidor.AcceptTcpClientAsync())
            using (var fluxo = conexao.GetStream())
            using (var leitor = new StreamReader(fluxo, Encoding.ASCII))
            using (var escritor = new StreamWriter(fluxo, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
            {
                var recebido = new StringBuilder();
                // An SMTP client waits for this 220 greeting before it sends its first command.
                await escritor.WriteLineAsync("220 localhost");
                bool dados = false;
                string linha;
                // ReadLineAsync returns null when the client closes the stream, which also ends
                // the loop.
                while ((linha = await leitor.ReadLineAsync()) != null)
                {
                    recebido.AppendLine(linha);
                    // Each line is recorded before this check, so message headers such as Subject
                    // end up in the transcript. In data mode no line gets an answer until a lone
                    // "." arrives, which gets 250.
                    if (dados) { if (linha == ".") { dados = false; await escritor.WriteLineAsync("250 OK"); } continue; }
                    // Any command other than DATA and QUIT (EHLO, MAIL, RCPT and so on) is
                    // answered with 250 OK.
                    if (linha.StartsWith("DATA")) { dados = true; await escritor.WriteLineAsync("354 go"); }
                    else if (linha.StartsWith("QUIT")) { await escritor.WriteLineAsync("221 bye"); break; }
                    else await escritor.WriteLineAsync("250 OK");
                }
                return recebido.ToString();
            }
        }

        /// <summary>
        /// Host and Porta point at the test listener. Senha is filled in so that the authentication
        /// settings are complete, and the second test clears it.
        /// </summary>
        private static EnviarEmailDto Email(int porta) => new EnviarEmailDto
        {
            Remetente = "vendas@empresa.com.br",
            Destinatario = "cliente@exemplo.com.br",
            Assunto = "Pedido 15",
            Corpo = "Segue o pedido.",
            Host = "127.0.0.1",
            Porta = porta,
            Senha = "senha",
            Copias = new[] { "copia@exemplo.com.br" }
        };

        [Fact]
        public async Task EnviaPorSmtpComDestinatarioCopiaEAssunto()
        {
            // With port 0 the system picks a free port, which is read back from LocalEndpoint.
            var servidor = new TcpListener(IPAddress.Loopback, 0);
            servidor.Start();
            try
            {
                // This task is not awaited yet: it accepts the connection while the send below
                // runs.
                var recebendo = ReceberUmEmail(servidor);
                var resposta = await new EnvioEmailServico(null).EnviarEmailAsync(Email(((IPEndPoint)servidor.LocalEndpoint).Port));
                var conversa = await recebendo;

                Assert.True(resposta.IsSucesso);
                Assert.Contains("RCPT TO:<cliente@exemplo.com.br>", conversa);
                Assert.Contains("RCPT TO:<copia@exemplo.com.br>", conversa);
                Assert.Contains("Subject: Pedido 15", conversa);
            }
            finally
            {
                // Stops the listener even when an assertion fails.
                servidor.Stop();
            }
        }

        [Fact]
        public async Task SemSenhaNaoEnviaEDevolveOErroDeConfiguracao()
        {
            var dto = Email(25);
            // Only the password is removed, so the configuration error can only come from it.
            dto.Senha = null;

            var resposta = await new EnvioEmailServico(null).EnviarEmailAsync(dto);

            Assert.False(resposta.IsSucesso);
            // Assert.Single requires exactly one error.
            Assert.StartsWith("Configurações de autenticação básica incompletas", Assert.Single(resposta.Erros).MensagemErro);
        }
    }
}
