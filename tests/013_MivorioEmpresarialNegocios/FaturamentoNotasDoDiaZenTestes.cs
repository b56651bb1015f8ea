/*
 * Runs two service tests on a BancoContexto that is built in the constructor and disposed after
 * each test. The first test recreates the notes and ServerApp tables, sets series 3 in the
 * configuration, and inserts five notes that differ in series, day and status. It then checks
 * which notes the grouped billing service lists and which of them it bills. The second test points
 * the branch's Zen URL at a local HttpListener on a free port, which serves two XML records. It
 * then checks both the parsed XMLs and the query string the service sent.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Negocios.Nfe;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// On the PostgreSQL stand-in, tables created from their linq2db mappings: the day's invoices
    /// the automatic grouped billing picks, and the NF-e XML import from the Zen API (a local
    /// listener at the branch's address).
    /// </summary>
    public class FaturamentoNotasDoDiaZenTestes : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own context.
        /// </summary>
        private readonly BancoContexto _contexto;

        public FaturamentoNotasDoDiaZenTestes()
        {
            // Set before the context is built.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            _contexto = new BancoContexto(BancoTeste.Opcoes());
        }

        public void Dispose() => _contexto.Dispose();

        [Fact]
        public void NotasAFaturarSaoAsAbertasDeHojeDaSerieDoServerApp()
        {
            BancoTeste.Recriar<NotaFiscal>(); BancoTeste.Recriar<ConfiguracoesServerApp>();
            BancoTeste.Inserir(new ConfiguracoesServerApp { Codigo = 1, CodigoSerie = 3 });
            // Nine in the morning keeps the note inside today's date.
            var hoje = DateTime.Now.Date.AddHours(9);
            BancoTeste.Inserir(new NotaFiscal { Codigo = 1, CodigoSerieNotaFiscal = 3, DataEmissao = hoje, Status = EStatusLancamento.Aberto });
            BancoTeste.Inserir(new NotaFiscal { Codigo = 2, CodigoSerieNotaFiscal = 3, DataEmissao = hoje, Status = EStatusLancamento.Faturada });
            BancoTeste.Inserir(new NotaFiscal { Codigo = 3, CodigoSerieNotaFiscal = 3, DataEmissao = hoje.AddDays(-1), Status = EStatusLancamento.Aberto });
            BancoTeste.Inserir(new NotaFiscal { Codigo = 4, CodigoSerieNotaFiscal = 4, DataEmissao = hoje, Status = EStatusLancamento.Aberto });
            BancoTeste.Inserir(new NotaFiscal { Codigo = 5, CodigoSerieNotaFiscal = 3, DataEmissao = hoje, Status = EStatusLancamento.Cancelada });

            var servico = new FaturamentoAgrupadoAutomaticoServico(_contexto);

            // Of notes 1 to 5, note 3 is from yesterday, note 4 has series 4 instead of the
            // configured 3, and note 5 is cancelled. That leaves 1 (open) and 2 (billed). The
            // result is sorted because its order is not part of the check.
            Assert.Equal(new[] { 1, 2 }, servico.ObterNotasFiscais().Select(n => n.Codigo).OrderBy(c => c));
            // Of the two, only note 1 is still open, so it alone is billed.
            Assert.Equal(new[] { 1 }, servico.ObterNotasFiscaisFaturar().Select(n => n.Codigo));
        }

        [Fact]
        public void ImportacaoZenConsultaPeloCnpjDaFilialEDevolveOsXmls()
        {
            BancoTeste.Recriar<Filial>(); BancoTeste.Recriar<Entidade>();
            var porta = ServidorHttpTeste.PortaLivre();
            // Branch 2 of company 1 uses entity 7, which matches the arguments (2, 1) given to
            // ImportarDadoNfeServico below.
            BancoTeste.Inserir(new Filial { Codigo = 2, CodigoEmpresa = 1, CodigoEntidade = 7, DescricaoUrlIntegracaoZen = $"http://127.0.0.1:{porta}/registros" });
            BancoTeste.Inserir(new Entidade { NumeroCPFCNPJ = "12.345.678/0001-90" });
            using (var db = new DataConnection(BancoTeste.Opcoes()))
                db.Execute("UPDATE \"TBL_ENTIDADES\" SET \"CD_ENTIDADE\" = 7"); // the code is the database's identity

            // The listener task writes this value, and the asserts read it once the using block
            // has ended.
            string consulta = null;
            using (var servidor = new HttpListener())
            {
                servidor.Prefixes.Add($"http://127.0.0.1:{porta}/");
                servidor.Start();
                // GetContext blocks until the service makes its request; the task serves that one
                // request and then closes the response.
                Task.Run(() =>
                {
                    var contexto = servidor.GetContext();
                    consulta = contexto.Request.Url.Query;
                    // The body is a JSON array of objects, each carrying the XML text in an "xml"
                    // field.
                    var resposta = Encoding.UTF8.GetBytes("[{\"xml\":\"<nfeProc><NFe>1</NFe></nfeProc>\"},{\"xml\":\"<nfeProc><NFe>2</NFe></nfeProc>\"}]");
                    contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                    contexto.Response.Close();
                });

                var xmls = new ImportarDadoNfeServico(_contexto, 2, 1).RetornarListaRegistrosXmlZen(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));

                // Each returned document has nfeProc as its root, so its NFe child gives "1" and
                // "2" in response order.
                Assert.Equal(new[] { "1", "2" }, xmls.Select(x => x.Root.Element("NFe").Value));
            }
            // Uri.Query keeps the escaped form: the CNPJ's slash arrives as %2F, while its dots
            // and dash stay literal.
            Assert.Contains("cnpj=12.345.678%2F0001-90", consulta);
            // Both dates are sent in yyyy-MM-dd form, start first.
            Assert.Contains("dataInicial=2026-03-01&dataFinal=2026-03-31", consulta);
        }
    }
}
