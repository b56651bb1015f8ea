/*
 * Runs the tax-integration classes against a PostgreSQL test database. The constructor seeds
 * company 9101, branch 1, mapped to tax company 77, branch 3, and a tax connection that points
 * back at the same database, so business and tax tables share it. It then creates an AppDomain
 * with its own configuration file. Each test creates its source tables and runs an integration
 * through an Executor proxy living in that domain. It then reads the written rows back with Npgsql
 * and compares them. Dispose unloads the domain and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.IntegracaoTributario;
using Mivorio.Empresarial.IntegracaoTributario.ContextoIntegracao;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.IntegracaoTributario
{
    /// <summary>
    /// An integration on the PostgreSQL stand-in: the business database is the "Empresarial"
    /// connection string, the tax database the connection the company's configuration names. The
    /// integration runs in a domain of its own whose configuration file holds both settings.
    /// </summary>
    public class IntegracaoFilaTestes : IDisposable
    {
        /// <summary>
        /// Every setup deletes rows of this company first, so rows of other companies in the shared
        /// tables are left alone.
        /// </summary>
        private const int Empresa = 9101, Filial = 1;
        /// <summary>
        /// Path of the configuration file that BancoTeste.DominioEmpresarial writes for the domain.
        /// Dispose deletes it once the domain is unloaded.
        /// </summary>
        private readonly string _arquivo;
        private readonly AppDomain _dominio;

        /// <summary>
        /// Derives from MarshalByRefObject, so CreateInstanceAndUnwrap hands back a proxy and each
        /// method runs inside _dominio, reading that domain's configuration. Each method builds one
        /// integration for Empresa and Filial, runs it to completion and returns one figure of its
        /// result.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            /// <summary>
            /// The session id is stored on the queue row, which LinhaFila reads back to check which
            /// run owns it.
            /// </summary>
            public bool Exportar(string sessao) =>
                new IntegracaoExportacaoDuplicataSaida(Empresa, Filial, 5, sessao, TipoIntegracao.ExportacaoDuplicataSaida).ExecutarIntegracaoCompleta().SucessoTotal;

            /// <summary>
            /// Returns how many records the grouped receivables run reports as successful.
            /// </summary>
            public int IntegrarAgrupadasReceber() =>
                new IntegracaoDuplicatasAgrupadas(Empresa, Filial, 5, "sessao-a", TipoIntegracao.DuplicatasAgrupadasContasAReceber).ExecutarIntegracaoCompleta().TotalSucesso;

            public int IntegrarDuplicatasPagar() =>
                new IntegracaoDuplicatas(Empresa, Filial, 5, "sessao-d", TipoIntegracao.DuplicatasPagar).ExecutarIntegracaoCompleta().TotalSucesso;

            public int IntegrarDebitos() =>
                new IntegracaoTributosDebitos(Empresa, Filial, 5, "sessao-t").ExecutarIntegracaoCompleta().TotalSucesso;
        }

        /// <summary>
        /// xUnit builds a new instance for every test, so this setup runs before each one.
        /// TBL_EMPRESAS_FILIAIS is dropped and recreated, which fixes its columns. The other tables
        /// are created only when missing and are cleared of this company's rows. The connection row
        /// stores the password enciphered by CriptografiaServico, and the last insert links the
        /// company to that connection through CD_CONEXAO = Empresa.
        /// </summary>
        public IntegracaoFilaTestes()
        {
            var cripto = new CriptografiaServico();
            // Parsed only to copy host, database, port, user and password into the tax connection
            // row.
            var banco = new NpgsqlConnectionStringBuilder(BancoTeste.ConnectionString);
            BancoTeste.Executar(
                "DROP TABLE IF EXISTS TBL_EMPRESAS_FILIAIS",
                "CREATE TABLE TBL_EMPRESAS_FILIAIS(CD_EMPRESA int, CD_FILIAL int, CD_EMPRESA_MIVORIO int, CD_FILIAL_MIVORIO int)",
                "CREATE TABLE IF NOT EXISTS TBL_EMPRESAS_INTEGRACAO_CONEXAO_TRIBUTARIO(CD_CONEXAO int, DS_CONEXAO varchar(60), DS_SERVIDOR varchar(60), DS_NOME_BANCO varchar(60), NR_PORTA int, DS_SENHA varchar(100), DS_USUARIO varchar(60))",
                "CREATE TABLE IF NOT EXISTS TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO(CD_EMPRESA int, CD_FILIAL int, CD_CONEXAO_INTEGRACAO int)",
                "CREATE TABLE IF NOT EXISTS TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA(CD_CODIGO serial, CD_EMPRESA int, CD_FILIAL int, DS_ID_SESSAO varchar(100), NR_TIPO_INTEGRACAO int, X_FINALIZADA int, DT_CADASTRO timestamp, DT_ATUALIZACAO timestamp, DT_FINALIZACAO timestamp)",
                $"DELETE FROM TBL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {Empresa}",
                $"DELETE FROM TBL_EMPRESAS_INTEGRACAO_CONEXAO_TRIBUTARIO WHERE CD_CONEXAO = {Empresa}",
                $"DELETE FROM TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO WHERE CD_EMPRESA = {Empresa}",
                $"DELETE FROM TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA WHERE CD_EMPRESA = {Empresa}",
                $"INSERT INTO TBL_EMPRESAS_FILIAIS VALUES({Empresa}, {Filial}, 77, 3)",
                $"INSERT INTO TBL_EMPRESAS_INTEGRACAO_CONEXAO_TRIBUTARIO VALUES({Empresa}, 'PG_TRIBUTARIO', '{banco.Host}', '{banco.Database}', {banco.Port}, '{cripto.Cifra(banco.Password)}', '{banco.Username}')",
                $"INSERT INTO TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO VALUES({Empresa}, {Filial}, {Empresa})");

            // Created after the rows exist, since the integrations in this domain read them.
            _dominio = BancoTeste.DominioEmpresarial("IntegracaoTributario", out _arquivo);
        }

        /// <summary>
        /// The COUNT(*) OVER () column puts the total number of matching rows on every row, so
        /// reading one row also shows whether the run left duplicates. The query filters on
        /// integration type 9 only. It fails the test when there is no row, and otherwise returns
        /// the count (a long), session, finished flag and finishing time.
        /// </summary>
        private static object[] LinhaFila()
        {
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            using (var sql = new NpgsqlCommand($"SELECT COUNT(*) OVER (), DS_ID_SESSAO, X_FINALIZADA, DT_FINALIZACAO FROM TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA WHERE CD_EMPRESA = {Empresa} AND NR_TIPO_INTEGRACAO = 9", conexao))
            {
                conexao.Open();
                using (var leitor = sql.ExecuteReader())
                {
                    Assert.True(leitor.Read());
                    var linha = new object[4];
                    leitor.GetValues(linha);
                    return linha;
                }
            }
        }

        /// <summary>
        /// Each call makes a fresh Executor proxy in the same domain and returns SucessoTotal.
        /// </summary>
        private bool Exportar(string sessao) =>
            ((Executor)_dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).Exportar(sessao);

        /// <summary>
        /// A finished run leaves its session on the row, X_FINALIZADA at 1 and a finishing time
        /// that is a DateTime rather than DBNull.
        /// </summary>
        [Fact]
        public void Exportacao_de_duplicatas_de_saida_deixa_a_fila_finalizada()
        {
            Assert.True(Exportar("sessao-1"));

            var linha = LinhaFila();
            Assert.Equal("sessao-1", linha[1]);
            Assert.Equal(1, linha[2]);
            Assert.IsType<DateTime>(linha[3]);
        }

        /// <summary>
        /// Two runs with different sessions still leave exactly one row, now holding the second
        /// session, so the later run takes over the existing row instead of adding one. The runs'
        /// return values are not checked here.
        /// </summary>
        [Fact]
        public void Nova_execucao_assume_a_linha_da_fila_da_empresa()
        {
            Exportar("sessao-1");
            Exportar("sessao-2");

            var linha = LinhaFila();
            Assert.Equal(1L, linha[0]);
            Assert.Equal("sessao-2", linha[1]);
        }

        /// <summary>
        /// Business tables other test classes may also use: made when missing, given the columns
        /// these tests write, and cleared of this company's rows only.
        /// </summary>
        private static string[] TabelaComum(string tabela, string colunas, string limpeza) => new[]
        {
            $"CREATE TABLE IF NOT EXISTS {tabela}()",
            $"ALTER TABLE {tabela} " + string.Join(", ", System.Text.RegularExpressions.Regex.Split(colunas, @",(?![^(]*\))").Select(c => "ADD COLUMN IF NOT EXISTS " + c.Trim())),
            $"DELETE FROM {tabela} WHERE {limpeza}"
        };

        /// <summary>
        /// Drops instalments and titles, then recreates both through TabelaComum, which splits the
        /// column list only on commas outside parentheses, so numeric(15,2) stays one column. The
        /// "FALSE" clearing deletes no title rows, as the table was just dropped anyway. The
        /// entidade argument names the party column, CD_CLIENTE or CD_FORNECEDOR.
        /// </summary>
        private static string[] TitulosComuns(string tabela, string entidade) =>
            // Made anew (another class makes the same tables with other keys); the title table
            // comes first, since clearing the instalments reads it.
            new[] { $"DROP TABLE IF EXISTS {tabela}_PARCELAS", $"DROP TABLE IF EXISTS {tabela}" }.Concat(TabelaComum(tabela, $"CD_LANCAMENTO serial, CD_EMPRESA int, CD_FILIAL int, {entidade} int, CD_FORMA_PAGAMENTO int, CD_CARTEIRA int, " +
                    "DS_ESPECIE varchar(10), DS_REFERENTE varchar(200), DS_OBS varchar(200), NR_DOCUMENTO int, NR_CHAVE_NFE varchar(44), NR_PARCELAS int, VL_TITULO numeric(15,2), " +
                    "DT_EMISSAO timestamp, DT_LANCAMENTO timestamp, CD_USUARIO int, CD_USUARIOAT int, DT_CADASTRO timestamp, DT_ATUALIZACAO timestamp, CD_REGISTRO_INTEGRACAO int, NR_ORIGEM_INTEGRACAO int",
                    "FALSE"))
            .Concat(TabelaComum($"{tabela}_PARCELAS", "CD_ID serial, CD_LANCAMENTO int, NR_PARCELA int, DS_NUMERO_PARCELA_TRIBUTARIO varchar(10), DT_VENCIMENTO timestamp, " +
                    "VL_PARCELA numeric(15,2), VL_SALDO numeric(15,2), CD_CARTEIRA int, CD_USUARIO int, CD_USUARIOAT int, DT_CADASTRO timestamp, DT_ATUALIZACAO timestamp",
                    $"CD_LANCAMENTO IN (SELECT CD_LANCAMENTO FROM {tabela} WHERE CD_EMPRESA = {Empresa})"))
            .ToArray();

        /// <summary>
        /// The table is shared, so only the given payment form is deleted, which lets each test
        /// insert that code again without duplicates.
        /// </summary>
        private static string[] FormasPagamentoComuns(int codigo) =>
            TabelaComum("TBL_FINANCEIRO_FORMAS_PAGAMENTO", "CD_FORMA_PAGAMENTO int, CD_ENTIDADE_TEF int, CD_CARTEIRA_PDV int", $"CD_FORMA_PAGAMENTO = {codigo}");

        /// <summary>
        /// Sales 1 and 2 (payment means 3) add up to 100.50 + 49.50 = 150.00 on 2024-03-05, so
        /// grouping yields one title. Sale 3 (means 4, 80.00) is left out, since only the credit
        /// card form is configured.
        /// </summary>
        [Fact]
        public void Vendas_no_cartao_de_credito_do_dia_viram_um_titulo_a_receber_agrupado()
        {
            // The columns are added only when missing, as the table is shared. The duplicate
            // tables are created empty, so every sale here has no duplicate.
            BancoTeste.Executar(
                "ALTER TABLE TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO " + string.Join(", ", new[] { "CARTAO_CREDITO", "CARTAO_DEBITO", "VALE_ALIMENTACAO",
                    "VALE_REFEICAO", "VALE_PRESENTE", "VALE_COMBUSTIVEL" }.Select(x => $"ADD COLUMN IF NOT EXISTS CD_FORMA_PAGAMENTO_DUPLICATA_{x} int")) +
                    ", ADD COLUMN IF NOT EXISTS CD_FORMA_PAGAMENTO_LANCAMENTO_SEM_DUPLICATA int, ADD COLUMN IF NOT EXISTS X_AGRUPAR_DUPLICATAS_CARTAO boolean" +
                    ", ADD COLUMN IF NOT EXISTS X_IMPORTAR_LANCAMENTO_SEM_DUPLICATA boolean",
                "DROP TABLE IF EXISTS LCTOFISSAI, DUPLICATASAI, DUPLICATASAIPARCELA",
                "CREATE TABLE LCTOFISSAI(CHAVELCTOFISSAI int, CODIGOEMPRESA int, DATALCTOFIS timestamp, VALORCONTABIL numeric(15,2), INDPAGTO int, MEIOPAGAMENTO int)",
                "CREATE TABLE DUPLICATASAI(CHAVEDUPLICATASAI int, CHAVELCTOFISSAI int, CODIGOEMPRESA int)",
                "CREATE TABLE DUPLICATASAIPARCELA(CHAVEDUPLICATASAI int, CODIGOEMPRESA int, DATAVENCIMENTO timestamp, VALORPARCELA numeric(15,2))");
            BancoTeste.Executar(FormasPagamentoComuns(9130).Concat(TitulosComuns("TBL_FINANCEIRO_TITULOS_ARECEBER", "CD_CLIENTE")).ToArray());
            BancoTeste.Executar(
                $"UPDATE TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO SET CD_FORMA_PAGAMENTO_DUPLICATA_CARTAO_CREDITO = 9130, X_AGRUPAR_DUPLICATAS_CARTAO = true, X_IMPORTAR_LANCAMENTO_SEM_DUPLICATA = false WHERE CD_EMPRESA = {Empresa}",
                "INSERT INTO TBL_FINANCEIRO_FORMAS_PAGAMENTO(CD_FORMA_PAGAMENTO, CD_ENTIDADE_TEF, CD_CARTEIRA_PDV) VALUES(9130, 700, 8)",
                // two credit card sales and one debit card sale (debit not configured) on the same day of the tax company 77
                "INSERT INTO LCTOFISSAI VALUES(1, 77, '2024-03-05 10:00', 100.50, 1, 3), (2, 77, '2024-03-05 16:00', 49.50, 1, 3), (3, 77, '2024-03-05 11:00', 80, 1, 4)");

            // One grouped title counts as one success.
            Assert.Equal(1, NovoExecutor().IntegrarAgrupadasReceber());

            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            using (var sql = new NpgsqlCommand("SELECT T.CD_CLIENTE, T.CD_FORMA_PAGAMENTO, T.VL_TITULO, T.NR_ORIGEM_INTEGRACAO, T.DT_EMISSAO, P.DS_NUMERO_PARCELA_TRIBUTARIO, P.VL_SALDO, P.CD_CARTEIRA, COUNT(*) OVER () " +
                $"FROM TBL_FINANCEIRO_TITULOS_ARECEBER T INNER JOIN TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS P ON P.CD_LANCAMENTO = T.CD_LANCAMENTO WHERE T.CD_EMPRESA = {Empresa}", conexao))
            {
                conexao.Open();
                using (var leitor = sql.ExecuteReader())
                {
                    Assert.True(leitor.Read());
                    // Expected values trace back to the setup. The client 700 comes from
                    // CD_ENTIDADE_TEF of form 9130 and the wallet 8 from its CD_CARTEIRA_PDV. The
                    // emission date is the sales day at midnight, dropping the 10:00 and 16:00
                    // times. The single instalment "001" has its balance equal to the whole
                    // 150.00, and the final 1L is the row count.
                    Assert.Equal(new object[] { 700, 9130, 150.00m, 14, new DateTime(2024, 3, 5), "001", 150.00m, 8, 1L },
                        Enumerable.Range(0, 9).Select(leitor.GetValue).ToArray());
                }
            }
        }

        /// <summary>
        /// Same creation as in Exportar, but returns the proxy so a test can call any integration.
        /// </summary>
        private Executor NovoExecutor() =>
            (Executor)_dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName);

        private static void CriarTitulosAPagar() => BancoTeste.Executar(TitulosComuns("TBL_FINANCEIRO_TITULOS_APAGAR", "CD_FORNECEDOR"));

        /// <summary>
        /// Joins each row's columns with ";" and the rows with " | ", in reader order. No rows
        /// gives an empty string, and values print through their ToString.
        /// </summary>
        private static string Linhas(string sql)
        {
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            using (var comando = new NpgsqlCommand(sql, conexao))
            {
                conexao.Open();
                using (var leitor = comando.ExecuteReader())
                {
                    var linhas = new System.Collections.Generic.List<string>();
                    while (leitor.Read())
                        linhas.Add(string.Join(";", Enumerable.Range(0, leitor.FieldCount).Select(leitor.GetValue)));
                    return string.Join(" | ", linhas);
                }
            }
        }

        /// <summary>
        /// The supplier is found by tax number. Duplicate 500's person 15 has CNPJ
        /// 11.222.333/0001-44, which matches entity 9321, so CD_FORNECEDOR is 9321.
        /// </summary>
        [Fact]
        public void Duplicata_de_entrada_vira_titulo_a_pagar_do_fornecedor_e_nova_execucao_so_atualiza_o_valor()
        {
            CriarTitulosAPagar();
            BancoTeste.Executar(
                "ALTER TABLE TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO ADD COLUMN IF NOT EXISTS CD_FORMA_PAGAMENTO_DUPLICATA_PAGAR int",
                "DROP TABLE IF EXISTS DUPLICATAENT, DUPLICATAENTPARCELA, PESSOA",
                "CREATE TABLE DUPLICATAENT(CHAVEDUPLICATAENT int, NUMERODUPLICATAENT varchar(20), CODIGOEMPRESA int, CODIGOESTAB int, DATALCTOFIS date, DATAHORALCTOFIS timestamp, OBSERVDUPLICATA varchar(100), CODIGOPESSOA int)",
                "CREATE TABLE DUPLICATAENTPARCELA(CODIGOEMPRESA int, CHAVEDUPLICATAENT int, NUMEROPARCELA varchar(3), DATAVENCIMENTO date, VALORPARCELA numeric(15,2))",
                "CREATE TABLE PESSOA(CODIGOPESSOA int, INSCRFEDERAL varchar(20))",
                $"UPDATE TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO SET CD_FORMA_PAGAMENTO_DUPLICATA_PAGAR = 9140 WHERE CD_EMPRESA = {Empresa}");
            // TBL_ENTIDADES is shared, so only rows with this test's CNPJ are cleared.
            BancoTeste.Executar(FormasPagamentoComuns(9140).Concat(TabelaComum("TBL_ENTIDADES", "CD_ENTIDADE int, NR_CPFCNPJ varchar(20)", "NR_CPFCNPJ = '11.222.333/0001-44'")).ToArray());
            BancoTeste.Executar(
                "INSERT INTO TBL_FINANCEIRO_FORMAS_PAGAMENTO(CD_FORMA_PAGAMENTO, CD_CARTEIRA_PDV) VALUES(9140, 6)",
                "INSERT INTO PESSOA VALUES(15, '11.222.333/0001-44')",
                "INSERT INTO TBL_ENTIDADES(CD_ENTIDADE, NR_CPFCNPJ) VALUES(9321, '11.222.333/0001-44')",
                "INSERT INTO DUPLICATAENT VALUES(500, '1234', 77, 3, '2024-03-05', now(), 'nota 1234', 15)",
                "INSERT INTO DUPLICATAENTPARCELA VALUES(77, 500, '001', '2024-04-05', 60), (77, 500, '002', '2024-05-05', 40)");

            // The first run creates the title with instalments 60 + 40 = 100.
            Assert.Equal(1, NovoExecutor().IntegrarDuplicatasPagar());
            // Raises instalment 002 from 40 to 50 so the second run has a changed value to carry
            // over.
            BancoTeste.Executar("UPDATE DUPLICATAENTPARCELA SET VALORPARCELA = 50 WHERE NUMEROPARCELA = '002'");
            // The second run also reports one success, while the single title row checked below
            // shows it updated rather than added.
            Assert.Equal(1, NovoExecutor().IntegrarDuplicatasPagar());

            // One row only, with 60 + 50 = 110.00. CD_REGISTRO_INTEGRACAO keeps the duplicate key
            // 500, NR_DOCUMENTO 1234 comes from NUMERODUPLICATAENT and CD_CARTEIRA 6 from
            // CD_CARTEIRA_PDV of form 9140.
            Assert.Equal("9321;9140;6;1234;2;110.00;500;12",
                Linhas("SELECT CD_FORNECEDOR, CD_FORMA_PAGAMENTO, CD_CARTEIRA, NR_DOCUMENTO, NR_PARCELAS, VL_TITULO, CD_REGISTRO_INTEGRACAO, NR_ORIGEM_INTEGRACAO FROM TBL_FINANCEIRO_TITULOS_APAGAR WHERE CD_EMPRESA = " + Empresa));
            // Each instalment keeps its tax numbering in DS_NUMERO_PARCELA_TRIBUTARIO and starts
            // with its balance equal to its value.
            Assert.Equal("1;001;60.00;60.00 | 2;002;50.00;50.00",
                Linhas("SELECT NR_PARCELA, DS_NUMERO_PARCELA_TRIBUTARIO, VL_PARCELA, VL_SALDO FROM TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS " +
                    $"WHERE CD_LANCAMENTO IN (SELECT CD_LANCAMENTO FROM TBL_FINANCEIRO_TITULOS_APAGAR WHERE CD_EMPRESA = {Empresa}) ORDER BY NR_PARCELA"));
        }

        [Fact]
        public void Debitos_de_tributos_configurados_viram_titulos_a_pagar_uma_vez_com_a_origem_do_tributo()
        {
            CriarTitulosAPagar();
            // Seven groups times three settings gives 21 columns, but only FEDERAL and SINDICAL
            // are filled in.
            var grupos = new[] { "FEDERAL", "ESTADUAL", "MUNICIPAL", "SINDICAL", "GPS", "FGTS", "FOLHA" };
            BancoTeste.Executar(
                "ALTER TABLE TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO " + string.Join(", ", grupos.SelectMany(g => new[] { "ENTIDADE", "FORMA_PAGAMENTO", "CARTEIRA" }
                    .Select(c => $"ADD COLUMN IF NOT EXISTS CD_{c}_TRIBUTO_{g} int"))),
                $"UPDATE TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO SET CD_ENTIDADE_TRIBUTO_FEDERAL = 901, CD_FORMA_PAGAMENTO_TRIBUTO_FEDERAL = 41, CD_CARTEIRA_TRIBUTO_FEDERAL = 2, " +
                    $"CD_ENTIDADE_TRIBUTO_SINDICAL = 902, CD_FORMA_PAGAMENTO_TRIBUTO_SINDICAL = 42, CD_CARTEIRA_TRIBUTO_SINDICAL = 3 WHERE CD_EMPRESA = {Empresa}",
                "DROP TABLE IF EXISTS DEBITOFEDERAL, DEBITOSINDICAL",
                "CREATE TABLE DEBITOFEDERAL(CHAVEDEBITOFED int, CODIGOEMPRESA int, CODIGOESTAB int, VALORDEBITO numeric(15,2), DATAVENCIMENTO date, DATALCTOCTR date)",
                "CREATE TABLE DEBITOSINDICAL(CHAVEDEBITOSIND int, CODIGOEMPRESA int, CODIGOESTAB int, VALORDEBITO numeric(15,2), DATAVENCIMENTO date, DATALCTOCTR date, TIPODEBITO int)",
                "INSERT INTO DEBITOFEDERAL VALUES(10, 77, 3, 250.30, '2024-04-20', current_date), (11, 88, 3, 99, '2024-04-20', current_date)",
                "INSERT INTO DEBITOSINDICAL VALUES(20, 77, 3, 35, '2024-04-10', current_date, 2)");

            // Federal debit 10 and union debit 20 give two successes. The second run also reports
            // 2 while the query below still finds only two titles, so a repeated run does not
            // duplicate them.
            Assert.Equal(2, NovoExecutor().IntegrarDebitos());
            Assert.Equal(2, NovoExecutor().IntegrarDebitos());

            // ORDER BY 1 sorts by the debit key. Each title carries its group's supplier, form and
            // wallet (901/41/2 and 902/42/3), its own origin number, the debit value and the
            // debit's due date on the instalment.
            Assert.Equal("10;1;901;41;2;250.30;2024-04-20 | 20;5;902;42;3;35.00;2024-04-10",
                Linhas("SELECT T.CD_REGISTRO_INTEGRACAO, T.NR_ORIGEM_INTEGRACAO, T.CD_FORNECEDOR, T.CD_FORMA_PAGAMENTO, T.CD_CARTEIRA, T.VL_TITULO, to_char(P.DT_VENCIMENTO, 'YYYY-MM-DD') " +
                    $"FROM TBL_FINANCEIRO_TITULOS_APAGAR T INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS P ON P.CD_LANCAMENTO = T.CD_LANCAMENTO WHERE T.CD_EMPRESA = {Empresa} ORDER BY 1"));
        }

        /// <summary>
        /// xUnit calls this after each test. The domain is unloaded before its configuration file
        /// is deleted.
        /// </summary>
        public void Dispose()
        {
            AppDomain.Unload(_dominio);
            File.Delete(_arquivo);
        }
    }
}
