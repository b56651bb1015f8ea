/*
 * Runs the brand integration job against the shared local test server and a PostgreSQL test
 * database, then checks both the HTTP request it sent and the rows it wrote. Each test first drops
 * and recreates the brand and log tables from TabelasMarca and sets the server fixture's reply. It
 * then runs the job inside the server's Executar so the job's calls reach that server. The first
 * test sends a brand and expects the store's id written back along with a success log. The second
 * only reprocesses an error log under pt-BR and expects it marked resolved with today's date.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao;
using Mivorio.Empresarial.Tests.Ecommerce;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.IntegracaoEcommerce
{
    /// <summary>
    /// The brand job: brands marked for the store are sent to the Loja Integrada server on
    /// 127.0.0.1 (006's test server) and the store's code is written back to TBL_MATERIAIS_MARCA.
    /// </summary>
    public class ServicoMarcaTestes : IClassFixture<LojaIntegradaTestes.ServidorTeste>
    {
        /// <summary>
        /// IClassFixture gives both tests the same server instance, and each test sets its reply
        /// with Responder before running.
        /// </summary>
        private readonly LojaIntegradaTestes.ServidorTeste _servidor;

        public ServicoMarcaTestes(LojaIntegradaTestes.ServidorTeste servidor) => _servidor = servidor;

        /// <summary>
        /// Opens its own connection for each query and returns the first column of the first row,
        /// so assertions read the database independently of the job's repository.
        /// </summary>
        private static object Consultar(string sql)
        {
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Open();
                using (var comando = new NpgsqlCommand(sql, conexao))
                    return comando.ExecuteScalar();
            }
        }

        /// <summary>
        /// Brand 4 is marked for integration and brand 5 is not, so a correct run sends exactly one
        /// brand; the success log table starts empty.
        /// </summary>
        private static readonly string[] TabelasMarca =
        {
            "DROP TABLE IF EXISTS TBL_MATERIAIS_MARCA",
            "CREATE TABLE TBL_MATERIAIS_MARCA (CD_MARCA int, DS_MARCA varchar(60), DS_URL_ECOMMERCE varchar(200), DS_URL_IMAGEM varchar(200), CD_MARCA_ECOMMERCE bigint, DS_DESCRICAO_ECOMMERCE varchar(200), X_INTEGRAR_ECOMMERCE int, DT_ATUALIZACAO timestamp, CD_USUARIOAT int)",
            "INSERT INTO TBL_MATERIAIS_MARCA (CD_MARCA, DS_MARCA, X_INTEGRAR_ECOMMERCE) VALUES (4, 'Marca Boa', 1), (5, 'Fora da Loja', 0)",
            "DROP TABLE IF EXISTS TBL_EMPRESAS_ECOMMERCE_LOG_SUCESSO",
            "CREATE TABLE TBL_EMPRESAS_ECOMMERCE_LOG_SUCESSO (CD_EMPRESA int, CD_FILIAL int, NR_SERVICO int, NR_QUANTIDADE_REGISTROS int, DT_CADASTRO timestamp, DT_ATUALIZACAO timestamp, CD_USUARIO int, CD_USUARIOAT int)"
        };

        /// <summary>
        /// A 201 reply with id 55 and id_externo 4; the job is expected to store 55 as
        /// CD_MARCA_ECOMMERCE of brand 4.
        /// </summary>
        private static readonly Tuple<int, string> MarcaCadastrada = Tuple.Create(201, "{\"id\": 55, \"id_externo\": 4, \"nome\": \"Marca Boa\", \"apelido\": \"marca_boa\", \"resource_uri\": \"/api/v1/marca/55\"}");

        [Fact]
        public void ExecutarIntegracao_CadastraMarcaNaLojaEGravaCodigoExterno()
        {
            BancoTeste.Executar(TabelasMarca);
            var servidor = _servidor.Responder(MarcaCadastrada);

            bool semErros = servidor.Executar(api => new ServicoMarca(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL),
                new ConfiguracaoPedido { CodigoEmpresa = 1, CodigoFilial = 2, ChaveApi = "chave-api", ChaveAplicacao = "chave-app", ChaveApiNota = "chave-nota" }, 9)
                .ExecutarIntegracao(OpcaoIntegracao.SemRegistrosLog));

            Assert.True(semErros);
            // Single fails if brand 5 was also sent or if no request reached the server.
            var requisicao = servidor.Requisicoes.Single();
            Assert.Equal("POST", requisicao.Metodo);
            Assert.Equal("/v1/marca", requisicao.Caminho);
            Assert.Contains("\"marca_boa\"", requisicao.Corpo);
            Assert.Equal(55L, Convert.ToInt64(Consultar("SELECT CD_MARCA_ECOMMERCE FROM TBL_MATERIAIS_MARCA WHERE CD_MARCA = 4")));
            // Sending one brand means one record counted in the success log for company 1, branch
            // 2.
            Assert.Equal(1, Convert.ToInt32(Consultar("SELECT NR_QUANTIDADE_REGISTROS FROM TBL_EMPRESAS_ECOMMERCE_LOG_SUCESSO WHERE CD_EMPRESA = 1 AND CD_FILIAL = 2")));
        }

        [Fact]
        public void ExecutarIntegracao_ApenasLogs_SobCulturaPtBr_GravaADataDeHojeNoLogResolvido()
        {
            // The program runs under pt-BR (the Bootstrapper sets it), which writes dates day first.
            BancoTeste.Executar(TabelasMarca.Concat(new[] {
                "DROP TABLE IF EXISTS TBL_EMPRESAS_ECOMMERCE_LOG_ERROS",
                "CREATE TABLE TBL_EMPRESAS_ECOMMERCE_LOG_ERROS (CD_CODIGO bigint, CD_REGISTRO int, CD_REGISTRO_PAI int, DT_CADASTRO timestamp, DS_RETORNO text, NR_SERVICO int, DT_ATUALIZACAO timestamp, CD_USUARIO int, CD_USUARIOAT int, X_RESOLVIDA int)",
                "INSERT INTO TBL_EMPRESAS_ECOMMERCE_LOG_ERROS VALUES (3, 4, 0, '2026-01-02', 'falhou', 1, '2026-01-02', 9, 9, 0)" }).ToArray());

            bool semErros = _servidor.Responder(MarcaCadastrada).Executar(api =>
            {
                // The culture is changed inside the lambda, on the thread that runs the job, and
                // restored in finally so it does not leak into later tests.
                var cultura = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
                try
                {
                    return new ServicoMarca(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL),
                        new ConfiguracaoPedido { CodigoEmpresa = 1, CodigoFilial = 2, ChaveApi = "chave-api", ChaveAplicacao = "chave-app", ChaveApiNota = "chave-nota" }, 9)
                        .ExecutarIntegracao(OpcaoIntegracao.ApenasRegistrosLog);
                }
                finally { Thread.CurrentThread.CurrentCulture = cultura; }
            });

            Assert.True(semErros);
            Assert.Equal(1, Convert.ToInt32(Consultar("SELECT X_RESOLVIDA FROM TBL_EMPRESAS_ECOMMERCE_LOG_ERROS WHERE CD_CODIGO = 3")));
            // Only the date part is compared with DateTime.Today, so the time the job writes does
            // not matter.
            Assert.Equal(DateTime.Today, Convert.ToDateTime(Consultar("SELECT DT_ATUALIZACAO FROM TBL_EMPRESAS_ECOMMERCE_LOG_ERROS WHERE CD_CODIGO = 3")).Date);
        }
    }
}
