using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using LinqToDB;
using LinqToDB.Configuration;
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
        private readonly BancoContexto _contexto;

        public FaturamentoNotasDoDiaZenTestes()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            _contexto = new BancoContexto(Opcoes());
        }

        public void Dispose() => _contexto.Dispose();

        private static LinqToDbConnectionOptions Opcoes()
        {
            var builder = new LinqToDbConnectionOptionsBuilder();
            builder.UseSqlServer(BancoTeste.ConnectionString);
            return builder.Build();
        }

        internal static void Recriar<T>() where T : class
        {
            using (var db = new DataConnection(Opcoes()))
            {
                var descritor = db.MappingSchema.GetEntityDescriptor(typeof(T));
                var colunas = descritor.Columns.Where(c => !c.SkipOnEntityFetch).GroupBy(c => c.ColumnName).Select(g => g.First())
                    .Select(c => $"\"{c.ColumnName}\" {Tipo(Nullable.GetUnderlyingType(c.MemberType) ?? c.MemberType)}");
                db.Execute($"DROP TABLE IF EXISTS \"{descritor.Name.Name}\"");
                db.Execute($"CREATE TABLE \"{descritor.Name.Name}\" ({string.Join(", ", colunas)})");
            }
        }

        private static string Tipo(Type tipo) =>
            tipo == typeof(string) ? "text" : tipo == typeof(bool) ? "boolean" : tipo == typeof(DateTime) ? "timestamp" :
            tipo == typeof(decimal) || tipo == typeof(double) ? "numeric" : tipo == typeof(byte[]) ? "bytea" :
            tipo == typeof(long) ? "bigint" : tipo == typeof(TimeSpan) ? "interval" : "integer";

        private static void Inserir<T>(T registro) where T : class
        {
            using (var db = new DataConnection(Opcoes()))
                db.Insert(registro);
        }

        [Fact]
        public void NotasAFaturarSaoAsAbertasDeHojeDaSerieDoServerApp()
        {
            Recriar<NotaFiscal>(); Recriar<ConfiguracoesServerApp>();
            Inserir(new ConfiguracoesServerApp { Codigo = 1, CodigoSerie = 3 });
            var hoje = DateTime.Now.Date.AddHours(9);
            Inserir(new NotaFiscal { Codigo = 1, CodigoSerieNotaFiscal = 3, DataEmissao = hoje, Status = EStatusLancamento.Aberto });
            Inserir(new NotaFiscal { Codigo = 2, CodigoSerieNotaFiscal = 3, DataEmissao = hoje, Status = EStatusLancamento.Faturada });
            Inserir(new NotaFiscal { Codigo = 3, CodigoSerieNotaFiscal = 3, DataEmissao = hoje.AddDays(-1), Status = EStatusLancamento.Aberto });
            Inserir(new NotaFiscal { Codigo = 4, CodigoSerieNotaFiscal = 4, DataEmissao = hoje, Status = EStatusLancamento.Aberto });
            Inserir(new NotaFiscal { Codigo = 5, CodigoSerieNotaFiscal = 3, DataEmissao = hoje, Status = EStatusLancamento.Cancelada });

            var servico = new FaturamentoAgrupadoAutomaticoServico(_contexto);

            Assert.Equal(new[] { 1, 2 }, servico.ObterNotasFiscais().Select(n => n.Codigo).OrderBy(c => c));
            Assert.Equal(new[] { 1 }, servico.ObterNotasFiscaisFaturar().Select(n => n.Codigo));
        }

        [Fact]
        public void ImportacaoZenConsultaPeloCnpjDaFilialEDevolveOsXmls()
        {
            Recriar<Filial>(); Recriar<Entidade>();
            var porta = PortaLivre();
            Inserir(new Filial { Codigo = 2, CodigoEmpresa = 1, CodigoEntidade = 7, DescricaoUrlIntegracaoZen = $"http://127.0.0.1:{porta}/registros" });
            Inserir(new Entidade { NumeroCPFCNPJ = "12.345.678/0001-90" });
            using (var db = new DataConnection(Opcoes()))
                db.Execute("UPDATE \"TBL_ENTIDADES\" SET \"CD_ENTIDADE\" = 7"); // the code is the database's identity

            string consulta = null;
            using (var servidor = new HttpListener())
            {
                servidor.Prefixes.Add($"http://127.0.0.1:{porta}/");
                servidor.Start();
                Task.Run(() =>
                {
                    var contexto = servidor.GetContext();
                    consulta = contexto.Request.Url.Query;
                    var resposta = Encoding.UTF8.GetBytes("[{\"xml\":\"<nfeProc><NFe>1</NFe></nfeProc>\"},{\"xml\":\"<nfeProc><NFe>2</NFe></nfeProc>\"}]");
                    contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                    contexto.Response.Close();
                });

                var xmls = new ImportarDadoNfeServico(_contexto, 2, 1).RetornarListaRegistrosXmlZen(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));

                Assert.Equal(new[] { "1", "2" }, xmls.Select(x => x.Root.Element("NFe").Value));
            }
            Assert.Contains("cnpj=12.345.678%2F0001-90", consulta);
            Assert.Contains("dataInicial=2026-03-01&dataFinal=2026-03-31", consulta);
        }

        private static int PortaLivre()
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            var porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }
    }
}
