/*
 * Tests that run the system's repositories against a PostgreSQL database reached through
 * BancoTeste.ConnectionString. They reach the database in two ways. NovoRepositorioBase hands a
 * Dapper RepositorioBase straight to a repository. ConsultasTeste.UsarConsultas replaces the
 * shared RepositorioBaseEmpresarial instance so that each query goes to a callback, which either
 * rewrites the query for PostgreSQL and runs it through BancoTeste.ConsultarTSql, or just records
 * it. Tables are dropped and recreated at the start of each test, either by CriarTabela from the
 * mapper's columns or by explicit statements in BancoTeste.Executar. Every test that replaces the
 * shared instance puts it back with InjetarInstancia(null) in a finally block, so a failing
 * assertion cannot leave a later test talking to the wrong callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Entities.Contabilidade.Complementares;
using Mivorio.Empresarial.Entities.Contabilidade.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Padroes;
using Mivorio.Empresarial.Repositorio.Agco;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Danfe;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.NotaCompra;
using Mivorio.Empresarial.Repositorio.FilialRepositorio;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Padroes;
using Mivorio.Empresarial.Repositorio.Relatorios;
using Mivorio.Empresarial.Repositorio.ServerApp;
using Mivorio.Empresarial.Tests.SpedFiscal;
using Mivorio.Mapper;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.Repositorio
{
    /// <summary>
    /// Repositories of part 014 over RepositorioBase (Dapper) on the PostgreSQL stand-in; each table
    /// is created from the columns the mapper selects for its entity.
    /// </summary>
    public class RepositoriosDapperTestes
    {
        /// <summary>
        /// A new base on each call, so no connection state carries from one test to the next.
        /// </summary>
        internal static RepositorioBase NovoRepositorioBase() => new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL);

        /// <summary>Made anew from the columns the mapper selects for the entity; a column mapped twice is made once.</summary>
        internal static void CriarTabela<T>(string tabela, params string[] inserts)
        {
            // Each match pairs a column of the given table (group 1) with the property it is read
            // into (group 2). A select item such as TBL_X.CD_Y AS Codigo, with a property of type
            // int?, becomes "CD_Y integer". An alias with no public property of that name makes
            // GetProperty return null and the PropertyType access throw.
            var colunas = Regex.Matches(new GeradorSql().GerarSqlSelecaoControles<T>(""), tabela + @"\.(.+?) AS (\w+)")
                .Cast<Match>()
                .Select(m => m.Groups[1].Value.Trim() + " " + TipoColuna(typeof(T).GetProperty(m.Groups[2].Value).PropertyType))
                .Distinct();

            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Open();
                // Drop, create and the caller's inserts run in that order on one open connection,
                // so the inserts always meet a table built from the current mapping.
                foreach (var sql in new[] { "DROP TABLE IF EXISTS " + tabela, "CREATE TABLE " + tabela + " (" + string.Join(", ", colunas) + ")" }.Concat(inserts))
                    using (var comando = new NpgsqlCommand(sql, conexao))
                        comando.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The system's repository (also RepositorioBaseEmpresarial's) answering each T-SQL query with the
        /// rows BancoTeste.ConsultarTSql gives for it; reset the instance after.
        /// </summary>
        private static IRepositorioBase RepositorioTSql()
        {
            // The callback stays installed after this returns, so the caller must reset the
            // instance in a finally block.
            ConsultasTeste.UsarConsultas(BancoTeste.ConsultarTSql);
            return RepositorioBaseEmpresarial.ObterInstancia;
        }

        private static string TipoColuna(Type tipo)
        {
            // Unwraps nullable types, so int? gets the same column type as int.
            tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
            // Enums are stored as integer because the mapper reads their numeric value; any type
            // not listed here, strings included, becomes text.
            return tipo == typeof(int) || tipo.IsEnum ? "integer" : tipo == typeof(long) ? "bigint" : tipo == typeof(bool) ? "boolean"
                : tipo == typeof(decimal) ? "numeric" : tipo == typeof(DateTime) ? "timestamp" : "text";
        }

        [Fact]
        public void PadroesRepositorioLeAsConfiguracoesPadraoDoSistema()
        {
            CriarTabela<ConfiguracoesPadraoSistema>("TBL_CONFIGURACOES_PADRAO_SISTEMA",
                "INSERT INTO TBL_CONFIGURACOES_PADRAO_SISTEMA (CD_CONFIGURACAO, X_CONTABILIZAR, DS_DIRETORIO_GERACAO_ARQUIVOS_DANFE) VALUES (1, TRUE, '/danfe')");

            // Only the three inserted columns are checked; every other column of the one row is
            // null.
            var configuracoes = new PadroesRepositorio(NovoRepositorioBase()).ObterConfiguracoesPadraoSistema();

            Assert.Equal(1, configuracoes.Codigo);
            Assert.True(configuracoes.Contabilizar);
            Assert.Equal("/danfe", configuracoes.DiretorioGeracaoArquivosDanfe);
        }

        [Fact]
        public void ImpostoVariacaoRepositorioLeOImpostoRetidoPeloCodigo()
        {
            CriarTabela<ImpostoVariacao>("TBL_IMPOSTOS_RETIDOS",
                "INSERT INTO TBL_IMPOSTOS_RETIDOS (CD_IMPOSTO, DS_IMPOSTO, NR_PERIODO_APURACAO, VL_VARIACAO_IMPOSTO) VALUES (3, 'IRRF', 2, 10)",
                "INSERT INTO TBL_IMPOSTOS_RETIDOS (CD_IMPOSTO, DS_IMPOSTO, NR_PERIODO_APURACAO, VL_VARIACAO_IMPOSTO) VALUES (4, 'CSRF', 1, 5)");

            var repositorio = new ImpostoVariacaoRepositorio(NovoRepositorioBase());
            // Code 4 picks the second of the two rows; code 9 matches none, and the repository
            // returns null for it.
            var imposto = repositorio.ObterImpostoVariacao(4);

            Assert.Equal("CSRF", imposto.Descricao);
            Assert.Equal(1, imposto.NumeroPeriodoApuracao);
            Assert.Equal(5, imposto.ValorVariacaoImposto);
            Assert.Null(repositorio.ObterImpostoVariacao(9));
        }

        [Fact]
        public void FilialRepositorioObtemAFilialDaEmpresa()
        {
            CriarTabela<Mivorio.Empresarial.Entities.Filial.Filial>("TBL_EMPRESAS_FILIAIS",
                "INSERT INTO TBL_EMPRESAS_FILIAIS (CD_EMPRESA, CD_FILIAL, DS_FILIAL) VALUES (1, 1, 'Matriz')",
                "INSERT INTO TBL_EMPRESAS_FILIAIS (CD_EMPRESA, CD_FILIAL, DS_FILIAL) VALUES (2, 1, 'Outra empresa')",
                "INSERT INTO TBL_EMPRESAS_FILIAIS (CD_EMPRESA, CD_FILIAL, DS_FILIAL) VALUES (2, 3, 'Loja')");

            var repositorio = new FilialRepositorio(NovoRepositorioBase());

            // The row returned is (empresa 2, filial 1), which shows the first argument is the
            // branch and the second is the company; the matriz of company 1 is not it.
            Assert.Equal("Outra empresa", repositorio.ObterFilial(1, 2).NomeFilial);
            // Both branches of company 2, and none of company 1, come back; they are sorted by
            // name because the repository's order is not what is tested.
            Assert.Equal(new[] { "Loja", "Outra empresa" }, repositorio.ObterFiliais(2).Select(f => f.NomeFilial).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void FormasDePagamentoPorCodigosSaoTodasDoTipoPedido()
        {
            CriarTabela<Mivorio.Empresarial.Entities.FormaPagamento>("TBL_FINANCEIRO_FORMAS_PAGAMENTO",
                "INSERT INTO TBL_FINANCEIRO_FORMAS_PAGAMENTO (CD_FORMA_PAGAMENTO, CD_TIPO_PAGAMENTO) VALUES (1, 1)",
                "INSERT INTO TBL_FINANCEIRO_FORMAS_PAGAMENTO (CD_FORMA_PAGAMENTO, CD_TIPO_PAGAMENTO) VALUES (2, 0)",
                "INSERT INTO TBL_FINANCEIRO_FORMAS_PAGAMENTO (CD_FORMA_PAGAMENTO, CD_TIPO_PAGAMENTO) VALUES (3, 1)");

            var formas = new FaturamentoRepositorio(NovoRepositorioBase())
                .ObterListaFormaPagamento(new List<int> { 1, 2, 3 }, Mivorio.Empresarial.Entities.Faturamento.Enumeradores.TipoPagamento.Cheques);

            // Of codes 1, 2 and 3, only the two rows with CD_TIPO_PAGAMENTO 1 come back, so the
            // type filter is applied on top of the code list.
            Assert.Equal(new[] { 1, 3 }, formas.Select(f => f.Codigo).OrderBy(c => c).ToArray());
        }

        [Fact]
        public void ServicoVinculadoGravaOCodigoDoArquivoNoServicoDoFornecedor()
        {
            CriarTabela<Mivorio.Empresarial.Entities.Entidades.ServicoFornecedor>("TBL_SERVICO_FORNECEDOR",
                "INSERT INTO TBL_SERVICO_FORNECEDOR (CD_ID, CD_SERVICO, CD_FORNECEDOR, CD_SERVICO_FORNECEDOR) VALUES (1, 10, 5, 77)",
                "INSERT INTO TBL_SERVICO_FORNECEDOR (CD_ID, CD_SERVICO, CD_FORNECEDOR, CD_SERVICO_FORNECEDOR) VALUES (2, 99, 5, 88)");
            var repositorio = new NotaCompraRepositorio(NovoRepositorioBase());

            // The file code "99" is written to the row with service 10 and supplier 5 only.
            repositorio.AtualizarServicoVinculado(10, 5, "99");

            // Looking it up by service 10, supplier 5 and "99" now finds row 1. Row 2 is still
            // found by its old code 88, so the update did not touch it.
            Assert.Equal(1, repositorio.ObterCodigoFornecedorVinculado(10, 5, "99"));
            Assert.Equal(2, repositorio.ObterCodigoFornecedorVinculado(99, 5, "88"));
        }
        [Fact]
        public void ContabilidadeSomaOsItensDaNotaPelaContaDoMaterial()
        {
            BancoTeste.Executar("DROP TABLE IF EXISTS TBL_NOTAS_FATURAMENTO_ITENS, TBL_MATERIAIS",
                "CREATE TABLE TBL_NOTAS_FATURAMENTO_ITENS (CD_LANCAMENTO integer, CD_MATERIAL integer, VL_TOTAL numeric)",
                "CREATE TABLE TBL_MATERIAIS (CD_MATERIAL integer, CD_CONTA_CTB_APRAZO integer)",
                "INSERT INTO TBL_MATERIAIS VALUES (1, 300), (2, 300), (3, NULL)",
                "INSERT INTO TBL_NOTAS_FATURAMENTO_ITENS VALUES (5, 1, 10), (5, 2, 15.5), (5, 3, 7), (6, 1, 100)");

            // Note 5 has materials 1 and 2 on account 300, giving 10 + 15.5 = 25.5. Material 3 has
            // no account and yields no group, and note 6 is outside the filter, so one total is
            // expected.
            var totais = new ContabilidadeRepositorio(NovoRepositorioBase()).BuscarTotalProdutosPorContaContabil<NotaFiscalItem>(OrigemDadosContabeis.ProdutoServico, 5);

            var total = Assert.Single(totais);
            Assert.Equal(300, total.CodigoContaContabil);
            Assert.Equal(25.5m, total.ValorTotal);
        }

        [Fact]
        public void SaidasDoEstoqueCdoDividemPeloIndiceComoAsEntradas()
        {
            // month and year are defined because the repository's T-SQL calls them and PostgreSQL
            // has no built-in functions with those names.
            BancoTeste.Executar("DROP TABLE IF EXISTS TBL_NOTAS_FATURAMENTO_ITENS, TBL_NOTAS_FATURAMENTO, TBL_MATERIAIS",
                "CREATE OR REPLACE FUNCTION month(timestamp) RETURNS int AS 'SELECT EXTRACT(MONTH FROM $1)::int' LANGUAGE SQL",
                "CREATE OR REPLACE FUNCTION year(timestamp) RETURNS int AS 'SELECT EXTRACT(YEAR FROM $1)::int' LANGUAGE SQL",
                "CREATE TABLE TBL_NOTAS_FATURAMENTO_ITENS (CD_LANCAMENTO integer, CD_MATERIAL integer, NR_QUANTIDADE numeric)",
                "CREATE TABLE TBL_NOTAS_FATURAMENTO (CD_LANCAMENTO integer, CD_STATUS integer, DT_EMISSAO timestamp)",
                "CREATE TABLE TBL_MATERIAIS (CD_MATERIAL integer, CD_NCM text, NR_INDICE numeric)",
                "INSERT INTO TBL_MATERIAIS VALUES (1, '10063021', 60)",
                "INSERT INTO TBL_NOTAS_FATURAMENTO VALUES (5, 2, '2026-03-10')",
                "INSERT INTO TBL_NOTAS_FATURAMENTO_ITENS VALUES (5, 1, 1200)");

            // The repository is built for March 2026, the month in which note 5 (status 2) was
            // issued.
            var saidas = new RelatorioEstoqueCdoRepositorio(NovoRepositorioBase(), 3, 2026).RetornarValorSaldoSaidas(
                Mivorio.Empresarial.Entities.Faturamento.Enumeradores.TipoDestinoMovimentacao.Todos, new List<string> { "10063021" });

            // 1200 kg sold of a material with index 60 are 20 sacks, the unit of the entry and return queries.
            Assert.Equal(20m, saidas);
        }

        [Fact]
        public void FormaPagamentoAgrupadaDeOutrasNotasContaUmaVezANotaComItensDeVendedoresDiferentes()
        {
            // The temporary table is dropped separately, so that it is recreated with exactly the
            // columns the generated insert fills.
            BancoTeste.Executar("DROP TABLE IF EXISTS TBL_NOTAS_EMITIDAS_ITENS, TBL_MATERIAIS_SUBGRUPO, TBL_MATERIAIS, TBL_MATERIAIS_GRUPO, TBL_NOTAS_EMITIDAS, TBL_ENTIDADES, TBL_ENDERECO_CIDADES, TBL_TIPO_DOCUMENTOS, TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO, TBL_NOTAS_EMITIDAS_PARCELAS",
                "DROP TABLE IF EXISTS TMP_FATURAMENTO_CARTEIRA_FORMA_PAGAMENTO",
                "CREATE TABLE TBL_NOTAS_EMITIDAS_ITENS (CD_NOTA integer, CD_MATERIAL integer, CD_VENDEDOR integer)",
                "CREATE TABLE TBL_MATERIAIS_SUBGRUPO (CD_SUBGRUPO integer, CD_GRUPO integer)",
                "CREATE TABLE TBL_MATERIAIS (CD_MATERIAL integer, CD_SUBGRUPO integer)",
                "CREATE TABLE TBL_MATERIAIS_GRUPO (CD_GRUPO integer)",
                "CREATE TABLE TBL_NOTAS_EMITIDAS (CD_NOTA integer, VL_TOTAL numeric, VL_TOTAL_ADICIONAL_RATEAR numeric, VL_DESCONTO numeric, VL_DESCONTO_ITENS numeric, VL_FRETE numeric, VL_OUTRAS numeric, CD_EMPRESA integer, CD_STATUS integer, DT_EMISSAO timestamp, CD_FILIAL integer, CD_ENTIDADE integer, CD_CARTEIRA integer, CD_FORMA_PAGAMENTO integer, CD_FRETE integer, CD_TRANSPORTADOR integer, CD_VENDEDOR integer, NR_DOCUMENTO integer, CD_OBRA integer, CD_SERIE_NF integer, VL_PRODUTOS numeric, VL_SERVICOS numeric, CD_TIPODOCUMENTO integer)",
                "CREATE TABLE TBL_ENTIDADES (CD_ENTIDADE integer, CD_CIDADE integer, CD_REGIAO integer, CD_GRUPO integer, CD_CLASSIFICACAO integer, CD_TIPO integer)",
                "CREATE TABLE TBL_ENDERECO_CIDADES (CD_CIDADE integer, CD_ESTADO integer)",
                "CREATE TABLE TBL_TIPO_DOCUMENTOS (CD_TIPODOCUMENTO integer, X_EXIBIR_REL_FATURAMENTO integer)",
                "CREATE TABLE TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO (CD_LANCAMENTO integer, CD_PAGAMENTO integer, CD_FORMA_PAGAMENTO integer, VL_VALOR numeric)",
                "CREATE TABLE TBL_NOTAS_EMITIDAS_PARCELAS (CD_PAGAMENTO integer, VL_PARCELA numeric)",
                "CREATE TABLE TMP_FATURAMENTO_CARTEIRA_FORMA_PAGAMENTO (CD_USUARIO integer, CD_STATUS integer, CD_LANCAMENTO integer, CD_EMPRESA integer, CD_FILIAL integer, CD_CLIENTE integer, CD_CARTEIRA integer, CD_FORMA_PAGAMENTO integer, DT_EMISSAO timestamp, NR_DOCUMENTO integer, VL_TOTAL numeric, VL_TOTAL_LANCAMENTO numeric, VL_PRODUTOS numeric, VL_SERVICOS numeric, VL_ACRESCIMO numeric, VL_ACRESCIMO_ITEM numeric, VL_DESCONTO numeric, VL_DESCONTO_ITEM numeric, CD_NOME_PROMOCAO integer, DT_INICIO_PROMOCAO integer, DT_FIM_PROMOCAO integer, DS_ORIGEM text, VL_FRETE numeric, VL_OUTRAS numeric, CD_CLASSIFICACAO integer, VL_IMPOSTO_RETIDO_SERVICOS numeric, CD_OBRA integer, CD_ENTIDADE_PDV_FORMAS_PAGAMENTO_MULTIPLAS integer)",
                "INSERT INTO TBL_MATERIAIS_GRUPO VALUES (1)",
                "INSERT INTO TBL_MATERIAIS_SUBGRUPO VALUES (1, 1)",
                "INSERT INTO TBL_MATERIAIS VALUES (10, 1), (11, 1)",
                "INSERT INTO TBL_NOTAS_EMITIDAS VALUES (7, 100, 0, 10, 0, 5, 0, 1, 2, '2026-03-10', 1, 50, 1, 1, 0, 0, 5, 123, 0, 1, 100, 0, 3)",
                "INSERT INTO TBL_NOTAS_EMITIDAS_ITENS VALUES (7, 10, 5), (7, 11, 6)",
                "INSERT INTO TBL_ENTIDADES VALUES (50, 9, 0, 0, 0, 0)",
                "INSERT INTO TBL_ENDERECO_CIDADES VALUES (9, 43)",
                "INSERT INTO TBL_TIPO_DOCUMENTOS VALUES (3, 1)",
                "INSERT INTO TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO VALUES (7, 1, 1, 100)");
            // Only the private SQL builder is needed, so the object is made without running its
            // constructor. The method is given the company filter "(CD_EMPRESA = 1)" and an empty
            // second argument.
            var repositorio = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(FaturamentoRelatoriosRepositorio));
            var sql = (string)typeof(FaturamentoRelatoriosRepositorio).GetMethod("RetornarSqlInsercaoFaturamentoFormaPagamentoAgrupadaOutrasNotas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(repositorio, new object[] { "(CD_EMPRESA = 1)", "" });

            // The generated statement fills the temporary table; its DBO. schema prefix is
            // lowercased before it runs.
            BancoTeste.ConsultarTSql(sql.Replace("DBO.", "dbo."));

            // Note 7 has two items sold by vendors 5 and 6. A join through the items that counted
            // each vendor would give two rows, so Single is the real check here.
            var linha = Assert.Single(BancoTeste.ConsultarTSql("SELECT VL_TOTAL, VL_DESCONTO, VL_FRETE FROM TMP_FATURAMENTO_CARTEIRA_FORMA_PAGAMENTO").Rows.Cast<System.Data.DataRow>());
            // Convert.ToDecimal makes the comparison independent of the numeric type the provider
            // returns, so the note's 100, 10 and 5 are compared as decimals.
            Assert.Equal(new object[] { 100m, 10m, 5m }, linha.ItemArray.Select(Convert.ToDecimal).Cast<object>().ToArray());
        }

        [Fact]
        public void AberturaDeCaixaDeUsuarioSemContaCorrenteEZero()
        {
            CriarTabela<Mivorio.Empresarial.Dominio.Entidades.Usuario>("TBL_USUARIOS", "INSERT INTO TBL_USUARIOS (CD_CODUSUARIO) VALUES (5)");
            // Both tables are left empty: the user has no current account and the temporary
            // balance table has no rows, and the expected opening value is 0.
            BancoTeste.Executar("DROP TABLE IF EXISTS TBL_FINANCEIRO_CONTA_CORRENTE, TMP_SALDO_CONTA_CORRENTE",
                "CREATE TABLE TBL_FINANCEIRO_CONTA_CORRENTE (CD_CONTA_CORRENTE integer)",
                "CREATE TABLE TMP_SALDO_CONTA_CORRENTE (CD_USUARIO integer, CD_CONTA_CORRENTE integer, VL_ENTRADA numeric, VL_SAIDA numeric)");
            try
            {
                // The repository is given the shared instance that routes each T-SQL query to
                // BancoTeste.ConsultarTSql.
                Assert.Equal(0m, new FinanceiroRepositorio(RepositorioTSql()).ObterValorAberturaCaixa(5));
            }
            finally
            {
                RepositorioBaseEmpresarial.InjetarInstancia(null);
            }
        }

        [Fact]
        public void LotesComSaldoPositivoDeixamDeForaOLoteQueSaiuTodo()
        {
            BancoTeste.Executar("DROP TABLE IF EXISTS TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES, TBL_LOTES",
                "CREATE TABLE TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES (CD_LOTE integer, CD_MATERIAL integer, CD_EMPRESA integer, CD_FILIAL integer, NR_ENTRADA numeric, NR_SAIDA numeric)",
                "CREATE TABLE TBL_LOTES (CD_LOTE integer, DT_ENTRADA timestamp, DT_VENCIMENTO timestamp)",
                "INSERT INTO TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES VALUES (1, 7, 1, 1, 10, 0), (1, 7, 1, 1, 0, 4), (2, 7, 1, 1, 5, 0), (2, 7, 1, 1, 0, 5)");
            // Called only to install the callback; LoteRepositorio is built without a repository
            // argument, so it is given none directly.
            RepositorioTSql();
            try
            {
                // Lot 1 nets 10 − 4 = 6 and lot 2 nets 5 − 5 = 0, so only lot 1 has a positive
                // balance.
                var lote = Assert.Single(new LoteRepositorio().ObterTotalEstoqueLotesSaldoPositivo(7, 1, 1));
                Assert.Equal(1, lote.CodigoLote);
                Assert.Equal(6m, lote.Quantidade);
            }
            finally
            {
                RepositorioBaseEmpresarial.InjetarInstancia(null);
            }
        }

        [Fact]
        public void DanfeDaNotaDeVendaCopiaAInscricaoEstadualInteira()
        {
            // The tables are created inside the callback, from the SQL the repository actually
            // sends, so they match whatever columns that statement names.
            ConsultasTeste.UsarConsultas(sql =>
            {
                // The view with the columns the insert reads (codes and the number are integers), the
                // temporary table with those it names; T-SQL's string + is PostgreSQL's ||.
                var colunas = Regex.Matches(sql.Substring(sql.IndexOf("SELECT")), @"\b[A-Za-z]+_[A-Z_]+\b").Cast<Match>().Select(m => m.Value.ToUpper())
                    .Where(c => !c.StartsWith("SRE_") && !c.StartsWith("TBL_")).Distinct();
                // The temporary table takes the column list written after its name, and each comma
                // becomes " text,": "CD_USUARIO, NR_IE_CLIENTE" gives "CD_USUARIO text,
                // NR_IE_CLIENTE text". This is why the final check compares CD_USUARIO with the
                // string '5'.
                BancoTeste.Executar("DROP TABLE IF EXISTS TMP_NFE_DANFE, SRE_NFE_FATURAMENTO_DANFE, TBL_NOTAS_FATURAMENTO, TBL_LOG_EXPORTACAO_ARQUIVOS",
                    "CREATE TABLE TMP_NFE_DANFE (" + Regex.Match(sql, @"TMP_NFE_DANFE\(([^)]*)\)").Groups[1].Value.Replace(",", " text,") + " text)",
                    "CREATE TABLE SRE_NFE_FATURAMENTO_DANFE (" + string.Join(", ", colunas.Select(c => c + (c.StartsWith("CD_") || c == "NR_DOCUMENTO" ? " integer" : " text"))) + ")",
                    "CREATE TABLE TBL_NOTAS_FATURAMENTO (CD_LANCAMENTO integer, CD_STATUS_NFSE integer)",
                    "CREATE TABLE TBL_LOG_EXPORTACAO_ARQUIVOS (CD_LANCAMENTO integer, X_NOTA_FISCAL integer)",
                    BancoTeste.FuncaoIif,
                    "CREATE OR REPLACE FUNCTION len(text) RETURNS integer AS 'SELECT length(rtrim($1))' LANGUAGE SQL",
                    "INSERT INTO SRE_NFE_FATURAMENTO_DANFE (CD_LANCAMENTO, CD_STATUS, NR_DOCUMENTO, CD_STATUS_NFE_RETORNO, DT_EMISSAO, NR_IE_CLIENTE) VALUES (7, 2, 100, 100, '2026-03-10', '9023456781')",
                    "INSERT INTO TBL_NOTAS_FATURAMENTO VALUES (7, 0)");
                // DBO. is removed outright here, and a single + concatenation that follows an
                // ISNULL is rewritten, because PostgreSQL's + does not join strings.
                return BancoTeste.ConsultarTSql(sql.Replace("DBO.", "").Replace("'') + ISNULL", "'') || ISNULL"));
            });
            try
            {
                // User 5 and all of March 2026, which takes in note 7, issued on the 10th.
                new DanfeRepositorio(RepositorioBaseEmpresarial.ObterInstancia).InserirDadosDanfeNotaFiscal(5, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));
            }
            finally
            {
                RepositorioBaseEmpresarial.InjetarInstancia(null);
            }

            // Read straight through BancoTeste after the reset. The full ten-digit value must
            // arrive with nothing cut off.
            Assert.Equal("9023456781", BancoTeste.ConsultarTSql("SELECT NR_IE_CLIENTE FROM TMP_NFE_DANFE WHERE CD_USUARIO = '5'").Rows[0][0]);
        }

        [Fact]
        public void SaldoAnteriorAgcoEscreveADataNoEstilo102()
        {
            var consultas = new System.Collections.Generic.List<string>();
            // The callback records each statement and answers with a single row whose SALDO is 10,
            // so the calls return without needing a database.
            ConsultasTeste.UsarConsultas(sql =>
            {
                consultas.Add(sql);
                return ConsultasTeste.Linhas(new[] { "SALDO" }, new object[] { 10m });
            });
            // The program runs in pt-BR (Bootstrapper).
            var cultura = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                // User 5, with a null first argument; only the SQL text matters in this test.
                var servico = new BuscarIntegracaoAgcoServico(null, 1, 1, 5);
                servico.TotalValorLancamentosCreditoSaldoAnterior(new DateTime(2026, 3, 1), 10, 20);
                servico.TotalValorLancamentosDebitoSaldoAnterior(new DateTime(2026, 3, 1), 10, 20);
            }
            finally
            {
                // Culture and instance are restored even when a call throws, because both are
                // shared by later tests on the thread.
                Thread.CurrentThread.CurrentCulture = cultura;
                RepositorioBaseEmpresarial.InjetarInstancia(null);
            }

            Assert.Equal(2, consultas.Count);
            // Style 102 is T-SQL's yyyy.mm.dd form, so the date must read 2026.03.01 even under
            // pt-BR, whose default would be 01/03/2026.
            Assert.All(consultas, sql => Assert.Contains("DT_LANCAMENTO < CONVERT(DATETIME, '2026.03.01', 102)", sql));
        }

        [Fact]
        public void ServerAppPeloRepositorioGravaAVersaoEOHash()
        {
            // A single row at version 2.1.0 with no hash, read back and changed below.
            BancoTeste.Executar("DROP TABLE IF EXISTS TBL_CONFIGURACOES_SERVER_APP",
                "CREATE TABLE TBL_CONFIGURACOES_SERVER_APP (CD_ID int, DS_SERIE_CERTIFICADO text, CD_SERIE int, DS_VERSAO text, DS_VERSAO_HASH text, DT_ATUALIZACAO_SISTEMA timestamp)",
                "INSERT INTO TBL_CONFIGURACOES_SERVER_APP VALUES (1, NULL, NULL, '2.1.0', NULL, '2026-03-01 10:00')");
            // Built with the repository, the service has no linq2db context to write through.
            var servico = new BuscarServerAppServico(NovoRepositorioBase());
            var configuracao = servico.ObterConfiguracaoServerAppDbo();
            configuracao.Versao = "2.2.0";
            configuracao.VersaoHash = "abc";

            // Both update paths are exercised in turn, and each is checked by reading the row
            // again rather than trusting the object in memory.
            servico.AtualizarConfiguracoesServerApp(configuracao);
            Assert.Equal("abc", servico.ObterConfiguracaoServerAppDbo().VersaoHash);
            configuracao.Versao = "2.3.0";
            servico.AtualizarConfiguracoesServerAppSql(configuracao);
            Assert.Equal("2.3.0", servico.ObterConfiguracaoServerAppDbo().Versao);
        }

        [Fact]
        public void SaldoAnteriorAgcoDeDebitoEDeCreditoSomamCadaUmOSeuLado()
        {
            // Linked account 10, department 20, user 5: a debit of 100 and a credit of 30 before March.
            BancoTeste.Executar("DROP TABLE IF EXISTS SRE_BALANCETE",
                "CREATE TABLE SRE_BALANCETE (NR_CONTA_VINCULADA_AGCO int, NR_DEPARTAMENTO_AGCO int, DT_LANCAMENTO timestamp, CD_CONTA_DEBITO int, CD_CONTA_CREDITO int, VL_LANCAMENTO numeric, CD_USUARIO int)",
                "INSERT INTO SRE_BALANCETE VALUES (10, 20, '2026-02-10', 1, 0, 100, 5), (10, 20, '2026-02-11', 0, 2, 30, 5)");
            // Replaces only the exact style-102 literal for 1 March 2026 with an ISO literal
            // PostgreSQL accepts, so a different date passed below would go through unchanged.
            ConsultasTeste.UsarConsultas(sql => BancoTeste.ConsultarTSql(sql.Replace("CONVERT(DATETIME, '2026.03.01', 102)", "'2026-03-01'")));
            try
            {
                var servico = new BuscarIntegracaoAgcoServico(null, 1, 1, 5);
                // The debit sum takes only the February row on debit account 1 (100), and the
                // credit sum only the row on credit account 2 (30).
                Assert.Equal(100m, servico.TotalValorLancamentosDebitoSaldoAnterior(new DateTime(2026, 3, 1), 10, 20));
                Assert.Equal(30m, servico.TotalValorLancamentosCreditoSaldoAnterior(new DateTime(2026, 3, 1), 10, 20));
            }
            finally
            {
                RepositorioBaseEmpresarial.InjetarInstancia(null);
            }
        }
    }
}
