/*
 * Runs the automatic collection letter end to end. It seeds the company, branch, financial and
 * e-mail settings, the client and one overdue receivable, then runs the service against a local
 * TCP listener that captures one SMTP conversation. The e-mail settings must name the listener's
 * port before the service runs, and the listener must already be accepting when the letter is
 * sent. The test checks the recipient and the document number in what the listener received.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Email;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.Negocios.Financeiro.CartaCobranca;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Tests.Repositorio;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The automatic collection letter of a branch on the PostgreSQL stand-in (tables made from their
    /// mappings), sent to the one-message SMTP server of <see cref="EnvioEmailServicoTestes"/>.
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class CartaCobrancaServiceTestes
    {
        [Fact]
        public async Task DocumentoComBarraSaiNaCartaDeCobranca()
        {
            // Port 0 lets the operating system choose a free port, which is then read back from
            // LocalEndpoint for the e-mail settings.
            var servidor = new TcpListener(IPAddress.Loopback, 0);
            servidor.Start();
            try
            {
                DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
                BancoTeste.RecriarTabela(new Empresa { Codigo = 1, CnpjCpf = "CNPJ-CIFRADO", Nome = "Mercado Exemplo" });
                BancoTeste.RecriarTabela(new Filial { Codigo = 2, CodigoEmpresa = 1 });
                BancoTeste.RecriarTabela(new ConfiguracoesFinanceiro { CodigoEmpresa = 1, CodigoFilial = 2, CodigoConfiguracaoEmail = 3, EmailCobrancaAutomatica = true, DiasVencimentoCartaCobranca = 5 });
                BancoTeste.RecriarTabela(new ConfiguracaoEmail { CodigoConfiguracao = 3, EmailCobranca = "cobranca@exemplo.com.br", SenhaEmailCobranca = "senha",
                    SmtpEmailCobranca = "127.0.0.1", PortaEmailCobranca = ((IPEndPoint)servidor.LocalEndpoint).Port, TituloEmailCobranca = "em atraso" });
                // The client table is built with raw SQL and holds client 20 with the collection
                // address that the letter must be sent to.
                using (var repositorio = RepositoriosDapperTestes.NovoRepositorioBase())
                    foreach (var sql in new[] { "DROP TABLE IF EXISTS TBL_ENTIDADES", "CREATE TABLE TBL_ENTIDADES (CD_ENTIDADE int, DS_EMAIL_COBRANCA text)",
                        "INSERT INTO TBL_ENTIDADES VALUES (20, 'cliente@exemplo.com.br')" })
                        repositorio.Query(sql);
                // The receivable belongs to company 1, branch 2 and client 20, which ties it to
                // the seeded settings and e-mail address; its document number contains a slash.
                RepositoriosDapperTestes.CriarTabela<Mivorio.Empresarial.Entities.Financeiro.TituloReceber>("TBL_FINANCEIRO_TITULOS_ARECEBER",
                    "INSERT INTO TBL_FINANCEIRO_TITULOS_ARECEBER (CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, CD_CLIENTE, NR_DOCUMENTO) VALUES (70, 1, 2, 20, '1002/2')");
                // The single installment has a balance and a positive delay, so it counts as
                // overdue.
                RepositoriosDapperTestes.CriarTabela<Mivorio.Empresarial.Entities.Financeiro.TituloReceberParcela>("TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS",
                    "INSERT INTO TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS (CD_LANCAMENTO, NR_PARCELA, DT_VENCIMENTO, VL_SALDO, NR_ATRASO) VALUES (70, 1, '2026-01-10', 80, 9)");
                // The letters go out only in the minute the settings name.
                if (DateTime.Now.Second > 55) Thread.Sleep(5000);
                // The run hour is read after the possible wait, so it falls in the same minute as
                // the service call below.
                BancoTeste.RecriarTabela(new ConfiguracoesPadraoSistema { Codigo = 1, HoraExecutarCartaCobranca = DateTime.Now.TimeOfDay });

                // The receive task starts before the service sends, so the listener is already
                // waiting for the connection.
                var recebendo = EnvioEmailServicoTestes.ReceberUmEmail(servidor);
                // A nonzero return is taken as a sign that the run did work; the e-mail content
                // itself is checked below.
                using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
                    Assert.NotEqual(0, await new CartaCobrancaService(contexto, RepositoriosDapperTestes.NovoRepositorioBase(),
                        "CNPJ-CIFRADO", new EnvioEmailServico(null)).EnvioCartaCobrancaAutomatico());

                // The 10-second delay limits the wait; if the delay finishes first, Assert.Same
                // fails instead of the test hanging.
                Assert.Same(recebendo, await Task.WhenAny(recebendo, Task.Delay(10000)));
                var conversa = await recebendo;
                // The recipient comes from the client's collection address, not from the sender
                // set in the e-mail settings.
                Assert.Contains("RCPT TO:<cliente@exemplo.com.br>", conversa);
                Assert.Contains("1002/2", conversa);
            }
            finally
            {
                // The listener is stopped in finally, so its port is released even when an
                // assertion fails.
                servidor.Stop();
            }
        }
    }
}
