/*
 * Runs the accounting service's generated SQL against a PostgreSQL test database. The first test
 * commits a transport document with no accounting table, then calls Contabilizar inside a separate
 * application domain whose configuration points the code's own repositories at that database, and
 * checks that the procedure path is not taken. The other tests build only the tables a query
 * reads, using Tabela, and insert a few rows. Somar then gets the non-public SQL builder's text by
 * reflection and sums one rule expression over its rows inside a transaction that is rolled back.
 * Each expected total is what a query gives when no join repeats a row.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Servico.Contabilizacao;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.Servico.Contabilizacao
{
    /// <summary>
    /// The accounting of one document on the PostgreSQL stand-in, in a domain whose "Empresarial"
    /// connection string is this database: the code's own repositories open it.
    /// </summary>
    public class ContabilizacaoTestes
    {
        /// <summary>
        /// Deriving from MarshalByRefObject makes CreateInstanceAndUnwrap return a proxy, so
        /// ContabilizarSemProcedure runs inside the created domain and reads that domain's
        /// configuration, not the test runner's.
        /// </summary>
        public class Executor : MarshalByRefObject
        {
            public bool ContabilizarSemProcedure()
            {
                // 501 is the key of the transport row the test commits before creating the domain.
                var contabilizacao = new Empresarial.Servico.Contabilizacao.Contabilizacao(OrigemContabilizacao.ConhecimentoTransporte, 501, 5, false);
                contabilizacao.Contabilizar();
                // Reports whether Contabilizar went the procedure route; the test expects false.
                return contabilizacao.IsContabilizacaoRealizadaProcedure();
            }
        }

        /// <summary>
        /// The inserted row's CD_TABELA_CONTABIL is NULL, so the document has no accounting table.
        /// </summary>
        [Fact]
        public void DocumentoSemTabelaContabilNaoVaiParaAProcedureQuandoNaoPermitida()
        {
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Open();
                // These statements run outside any transaction and stay committed, so the other
                // domain's connections can see them. The schema comes first so the DBO table can
                // be created, and the drop clears tables left by an earlier run.
                foreach (var sql in new[]
                {
                    "CREATE SCHEMA IF NOT EXISTS DBO",
                    "DROP TABLE IF EXISTS DBO.TBL_CONTABIL_LANCAMENTOS_CTB, TBL_TRANSPORTES_CONHECIMENTO_FRETE, TBL_EMPRESAS_CONFIGURACAO_IMPOSTOS_RETIDOS_GERAR_CP",
                    "CREATE TABLE DBO.TBL_CONTABIL_LANCAMENTOS_CTB (CD_LANCAMENTO int, CD_ORIGEM int, NR_PARCELA int, CD_ITEM_PARCELA int, X_CONTABILIZACAO_MANUAL boolean)",
                    "CREATE TABLE TBL_EMPRESAS_CONFIGURACAO_IMPOSTOS_RETIDOS_GERAR_CP (CD_EMPRESA int, NR_TIPO_DATA int)",
                    "CREATE TABLE TBL_TRANSPORTES_CONHECIMENTO_FRETE (CD_CONHECIMENTO int, CD_ENTIDADE_TITULOS_RECEBER int, CD_EMPRESA int, CD_FILIAL int, " +
                        "DT_EMISSAO timestamp, CD_USUARIO int, CD_USUARIOAT int, CD_TABELA_CONTABIL int)",
                    "INSERT INTO TBL_TRANSPORTES_CONHECIMENTO_FRETE VALUES (501, 20, 1, 2, '2026-03-10', 5, 5, NULL)"
                })
                    using (var comando = new NpgsqlCommand(sql, conexao))
                        comando.ExecuteNonQuery();
            }
            // Returns the new domain and, through arquivo, the configuration file written for it.
            // The finally block removes both even when the assertion fails.
            var dominio = BancoTeste.DominioEmpresarial("Contabilizacao", out var arquivo);
            try
            {
                // The procedure is T-SQL: reaching it here would fail on the stand-in.
                Assert.False(((Executor)dominio.CreateInstanceAndUnwrap(typeof(Executor).Assembly.FullName, typeof(Executor).FullName)).ContabilizarSemProcedure());
            }
            finally
            {
                AppDomain.Unload(dominio);
                File.Delete(arquivo);
            }
        }

        /// <summary>
        /// The value query (ContabilizacaoValor) or origin query (ContabilizacaoValorOrigem) of a
        /// document, T-SQL, run on the stand-in with its default arguments, NOLOCK hints left out
        /// and ISNULL given as a function, then the rule summed over all its rows.
        /// </summary>
        private static decimal Somar(object valor, string[] tabelas, string regra)
        {
            // A ContabilizacaoValor is asked for ObterSqlLancamento; any other object, such as the
            // origin values, is asked for ObterSqlLancamentoOrigem. Both are looked up as
            // non-public instance methods.
            var metodo = valor.GetType().GetMethod(valor is ContabilizacaoValor ? "ObterSqlLancamento" : "ObterSqlLancamentoOrigem", BindingFlags.NonPublic | BindingFlags.Instance);
            // Each parameter gets its declared default. A parameter without one yields
            // DBNull.Value, which Invoke rejects for a typed parameter.
            var sql = (string)metodo.Invoke(valor, metodo.GetParameters().Select(p => p.DefaultValue).ToArray());
            // All in one transaction that is never committed, so tables, function and search path
            // are gone afterwards.
            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Open();
                // The return inside this block disposes the transaction without a commit, which
                // rolls it back.
                using (var transacao = conexao.BeginTransaction())
                {
                    // Order matters: the schema must exist before the function and before the
                    // search path names it. With DBO first in the path, the unqualified tables
                    // from Tabela are created in DBO, and both dbo-qualified and bare names in the
                    // query resolve to them. SET LOCAL lasts only until the transaction ends.
                    foreach (var comando in new[]
                    {
                        "CREATE SCHEMA IF NOT EXISTS DBO",
                        "CREATE OR REPLACE FUNCTION DBO.ISNULL(numeric, numeric) RETURNS numeric AS 'SELECT COALESCE($1, $2)' LANGUAGE SQL",
                        "SET LOCAL search_path TO DBO, public"
                    }.Concat(tabelas))
                        using (var executar = new NpgsqlCommand(comando, conexao, transacao))
                            executar.ExecuteNonQuery();
                    // The query becomes a derived table named LANCAMENTO, and regra is an
                    // expression over its columns. Only the exact text "WITH (NOLOCK)" is removed.
                    // If the query returns no rows, SUM is NULL and the decimal cast throws.
                    using (var somar = new NpgsqlCommand($"SELECT SUM({regra}) FROM ({sql.Replace("WITH (NOLOCK)", "")}) AS LANCAMENTO", conexao, transacao))
                        return (decimal)somar.ExecuteScalar();
                }
            }
        }

        /// <summary>The table made anew in DBO: the key columns integer, the value columns numeric.</summary>
        private static string[] Tabela(string nome, string chaves, string valores = "") => new[]
        {
            $"DROP TABLE IF EXISTS {nome}",
            $"CREATE TABLE {nome} ({string.Join(", ", chaves.Split(' ').Select(c => c + " int").Concat(valores.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c + " numeric")))})"
        };

        /// <summary>
        /// The items total 200 + 300 and the three services 3 × 50, which makes 650, the same as
        /// the header's VL_TOTAL. If item and service rows multiplied each other, the six combined
        /// rows would push the sum well past 650.
        /// </summary>
        [Fact]
        public void NotaVendaSomaItensEServicosUmaVezCada()
        {
            // Columns the query names but the inserts leave out stay NULL.
            var tabelas = Tabela("TBL_NOTAS_FATURAMENTO", "CD_LANCAMENTO CD_TABELA_CONTABIL", "VL_BASE_ICMS VL_BASE_ICMS_SUBST VL_BASE_IPI VL_COFINS VL_COFINS_SERVICOS VL_CSLL " +
                    "VL_DESCONTO VL_DESCONTO_ITENS VL_FRETE VL_FRETE_FOB VL_ICMS VL_ICMS_SUBST VL_INSS VL_IPI VL_IRRF VL_IRRF_RETIDO VL_ISS VL_PIS VL_PIS_SERVICOS VL_PRODUTOS " +
                    "VL_SEGURO VL_SERVICOS VL_TOTAL VL_OUTRAS VL_ICMS_DESONERADO VL_BASE_CBS VL_CBS VL_BASE_IBS_MUNICIPAL VL_IBS_MUNICIPAL VL_BASE_IMPOSTO_SELETIVO " +
                    "VL_IMPOSTO_SELETIVO VL_BASE_IBS_ESTADUAL VL_IBS_ESTADUAL")
                .Concat(Tabela("TBL_NOTAS_FATURAMENTO_ITENS", "CD_LANCAMENTO", "VL_BASE_II VL_II VL_TOTAL VL_FCP_ST VL_FCP_ICMS VL_ISENTAS_ICMS VL_CUSTO_MEDIO NR_QUANTIDADE VL_DESCONTO_ITEM"))
                .Concat(Tabela("TBL_NOTAS_FATURAMENTO_SERVICOS", "CD_LANCAMENTO", "VL_COFINS_RETIDO VL_CSLL_RETIDO VL_INSS_RETIDO VL_ISS_RETIDO VL_PIS_RETIDO VL_TOTAL"))
                .Concat(new[]
                {
                    "INSERT INTO TBL_NOTAS_FATURAMENTO (CD_LANCAMENTO, CD_TABELA_CONTABIL, VL_TOTAL) VALUES (601, 7, 650)",
                    "INSERT INTO TBL_NOTAS_FATURAMENTO_ITENS (CD_LANCAMENTO, VL_TOTAL) VALUES (601, 200), (601, 300)",
                    "INSERT INTO TBL_NOTAS_FATURAMENTO_SERVICOS (CD_LANCAMENTO, VL_TOTAL, VL_ISS_RETIDO) VALUES (601, 50, 1), (601, 50, 1), (601, 50, 1)"
                }).ToArray();
            // 601 is the key of the invoice inserted above.
            var valor = new ContabilizacaoValorNotaVenda(601, new ContabilizacaoRegraNotaVenda(), 2, 1);

            // Two items and three services: neither side is repeated by the other's rows.
            Assert.Equal(650m, Somar(valor, tabelas, "VL_PRODUTOS_SERVICOS"));
            // Each of the three services withholds 1, so the total is 3. A service row repeated
            // once per item would give 6.
            Assert.Equal(3m, Somar(valor, tabelas, "VL_ISS_RETIDO"));
        }

        /// <summary>
        /// Item 1 (100) withholds 1.00 PIS and item 2 (60) withholds 0.60. The sums hold only if
        /// each item meets its own withheld row, matched by CD_ENTRADA and CD_ITEM. Matching by
        /// entry alone would give each item two rows, so 3.20 and 320.
        /// </summary>
        [Fact]
        public void ItensDaNotaDeCompraLevamSoOsPropriosRetidos()
        {
            var tabelas = Tabela("TBL_COMPRAS_NOTAFISCAL_ENTRADA", "CD_ENTRADA", "VL_DESCONTO_ITENS VL_OUTRAS")
                .Concat(Tabela("TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS", "CD_ENTRADA CD_ITEM CD_MATERIAL CD_TABELA_CONTABIL", "VL_BASE_ICMS VL_BASE_ICMS_SUBST VL_BASE_IPI VL_COFINS " +
                    "VL_DESCONTO VL_FRETEAP VL_FRETENF VL_ICMS VL_ICMS_SUBST VL_FCP_ST VL_IPI VL_PIS VL_TOTAL VL_SEGURO VL_CUSTO_OPERACAO VL_FCP_ICMS VL_ISENTAS_ICMS " +
                    "VL_DESPESAS_ACESSORIAS VL_BASE_CBS VL_CBS VL_BASE_IBS_MUNICIPAL VL_IBS_MUNICIPAL VL_BASE_IMPOSTO_SELETIVO VL_IMPOSTO_SELETIVO VL_BASE_IBS_ESTADUAL VL_IBS_ESTADUAL"))
                .Concat(Tabela("TBL_MATERIAIS", "CD_MATERIAL X_SERVICO"))
                .Concat(Tabela("TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO", "CD_ENTRADA CD_ITEM CD_NATUREZA", "VL_COFINS VL_CSLL VL_INSS VL_IRRF VL_ISSQN VL_PIS"))
                .Concat(new[]
                {
                    "INSERT INTO TBL_COMPRAS_NOTAFISCAL_ENTRADA (CD_ENTRADA) VALUES (401)",
                    "INSERT INTO TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS (CD_ENTRADA, CD_ITEM, CD_MATERIAL, CD_TABELA_CONTABIL, VL_TOTAL) VALUES (401, 1, 1, 7, 100), (401, 2, 1, 7, 60)",
                    "INSERT INTO TBL_MATERIAIS VALUES (1, 1)",
                    "INSERT INTO TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO (CD_ENTRADA, CD_ITEM, CD_NATUREZA, VL_PIS) VALUES (401, 1, 1, 1.00), (401, 2, 1, 0.60)"
                }).ToArray();
            // 401 is the key of the entry inserted above.
            var valor = new ContabilizacaoValorNotaCompraItens(401, new ContabilizacaoRegraNotaCompraItens(), 2, 1);

            // Each item carries its own withheld PIS, and no item is repeated by the other's row.
            Assert.Equal(1.60m, Somar(valor, tabelas, "VL_PIS_RETIDO"));
            // 100 + 60, with each item counted once.
            Assert.Equal(160m, Somar(valor, tabelas, "VL_PRODUTOS_SERVICOS"));
        }

        /// <summary>
        /// The items give 100 + 60 = 160 and the services give 3 × 10 = 30, so products and
        /// services come to 190. That equals the header's VL_TOTAL of 190.
        /// </summary>
        [Fact]
        public void RequisicaoSomaItensEServicosUmaVezCada()
        {
            var tabelas = Tabela("TBL_REQUISICAO", "CD_REQUISICAO CD_TABELA_CONTABIL", "VL_SERVICOS VL_TOTAL")
                .Concat(Tabela("TBL_REQUISICAO_ITENS", "CD_REQUISICAO CD_ITEM CD_TABELA_CONTABIL", "VL_TOTAL NR_QUANTIDADE VL_UNITARIO VL_DESCONTO NR_QUANTIDADE_CONVERTIDA " +
                    "VL_UNITARIO_CONVERTIDO NR_QUANTIDADE_ORIGINAL NR_QUANTIDADE_DEVOLVIDA"))
                .Concat(Tabela("TBL_REQUISICAO_SERVICOS", "CD_REQUISICAO", "NR_QUANTIDADE VL_UNITARIO VL_TOTAL"))
                .Concat(new[]
                {
                    "INSERT INTO TBL_REQUISICAO VALUES (301, 7, 30, 190)",
                    "INSERT INTO TBL_REQUISICAO_ITENS (CD_REQUISICAO, CD_ITEM, VL_TOTAL) VALUES (301, 1, 100), (301, 2, 60)",
                    "INSERT INTO TBL_REQUISICAO_SERVICOS (CD_REQUISICAO, VL_TOTAL) VALUES (301, 10), (301, 10), (301, 10)"
                }).ToArray();
            // 301 is the key of the requisition inserted above.
            var valor = new ContabilizacaoValorRequisicao(301, new ContabilizacaoRegraRequisicao(), 2, 1);

            // Two items of different totals and three services: one row, each value counted once.
            Assert.Equal(190m, Somar(valor, tabelas, "VL_PRODUTOS_SERVICOS"));
            // The header total is counted once. Any repeated row would give a multiple of 190.
            Assert.Equal(190m, Somar(valor, tabelas, "VL_TOTAL"));
        }

        /// <summary>
        /// The items carry VL_OUTRAS of 10 and 20, and the header carries 30. The rows for
        /// materials 1 and 2 add up to 30 only if each material gets its own items' 10 and 20.
        /// Giving each material the header's 30 would add up to 60.
        /// </summary>
        [Fact]
        public void OrigemDaNotaVendaDaACadaMaterialSoAsOutrasDespesasDosSeusItens()
        {
            var tabelas = Tabela("TBL_NOTAS_FATURAMENTO", "CD_LANCAMENTO CD_FILIAL", "VL_OUTRAS")
                .Concat(Tabela("TBL_NOTAS_FATURAMENTO_ITENS", "CD_LANCAMENTO CD_MATERIAL CD_CME", "VL_BASE_ICMS VL_BASE_ICMS_SUBST VL_BASE_II VL_BASE_IPI VL_ICMS VL_ICMS_DESONERADO " +
                    "VL_ICMS_SUBST VL_IPI VL_FRETE VL_FRETE_FOB VL_SEGURO VL_DESCONTO_RATEADO VL_DESCONTO_ITEM VL_COFINS VL_PIS VL_II VL_TOTAL VL_FCP_ICMS VL_FCP_ST " +
                    "VL_ISENTAS_ICMS VL_CUSTO_MEDIO NR_QUANTIDADE VL_OUTRAS"))
                .Concat(Tabela("TBL_NOTAS_FATURAMENTO_SERVICOS", "CD_LANCAMENTO CD_SERVICO CD_CME", "VL_DESCONTO_RATEADO VL_DESCONTO_ITEM VL_COFINS VL_CSLL VL_INSS VL_IRRF VL_ISS " +
                    "VL_PIS VL_COFINS_RETIDO VL_CSLL_RETIDO VL_INSS_RETIDO VL_IRRF_RETIDO VL_ISS_RETIDO VL_PIS_RETIDO VL_TOTAL"))
                .Concat(Tabela("TBL_MATERIAIS", "CD_MATERIAL CD_CONTA_CTB_APRAZO"))
                .Concat(Tabela("TBL_CME", "CD_CME"))
                .Concat(Tabela("TBL_CME_CONTABILIZACAO", "CD_CME CD_FILIAL"))
                .Concat(new[]
                {
                    "INSERT INTO TBL_NOTAS_FATURAMENTO VALUES (701, 2, 30)",
                    "INSERT INTO TBL_NOTAS_FATURAMENTO_ITENS (CD_LANCAMENTO, CD_MATERIAL, VL_TOTAL, VL_OUTRAS) VALUES (701, 1, 100, 10), (701, 2, 200, 20)",
                    "INSERT INTO TBL_MATERIAIS VALUES (1, 81), (2, 82)"
                }).ToArray();
            // 701 is the key of the invoice inserted above.
            var origem = new ContabilizacaoValorOrigemNotaVendaProdutoServico(TipoContaContabil.Credito, 701, 7, new ContabilizacaoRegraNotaVenda());

            // Two materials, one account each: together they carry the invoice's 30 once.
            Assert.Equal(30m, Somar(origem, tabelas, "VL_OUTRAS"));
        }

        /// <summary>
        /// Material 1 has expense account 81 and term account 91. With a single item row, the sum
        /// of the cast account code is that account code.
        /// </summary>
        [Fact]
        public void OrigemDaNotaVendaCreditaAContaDoMaterialEDebitaADespesa()
        {
            // This TBL_MATERIAIS has both account columns, so the credit side and the debit side
            // each pick a different one.
            var tabelas = Tabela("TBL_NOTAS_FATURAMENTO", "CD_LANCAMENTO CD_FILIAL")
                .Concat(Tabela("TBL_NOTAS_FATURAMENTO_ITENS", "CD_LANCAMENTO CD_MATERIAL CD_CME", "VL_BASE_ICMS VL_BASE_ICMS_SUBST VL_BASE_II VL_BASE_IPI VL_ICMS VL_ICMS_DESONERADO " +
                    "VL_ICMS_SUBST VL_IPI VL_FRETE VL_FRETE_FOB VL_SEGURO VL_DESCONTO_RATEADO VL_DESCONTO_ITEM VL_COFINS VL_PIS VL_II VL_TOTAL VL_FCP_ICMS VL_FCP_ST " +
                    "VL_ISENTAS_ICMS VL_CUSTO_MEDIO NR_QUANTIDADE VL_OUTRAS"))
                .Concat(Tabela("TBL_NOTAS_FATURAMENTO_SERVICOS", "CD_LANCAMENTO CD_SERVICO CD_CME", "VL_DESCONTO_RATEADO VL_DESCONTO_ITEM VL_COFINS VL_CSLL VL_INSS VL_IRRF VL_ISS " +
                    "VL_PIS VL_COFINS_RETIDO VL_CSLL_RETIDO VL_INSS_RETIDO VL_IRRF_RETIDO VL_ISS_RETIDO VL_PIS_RETIDO VL_TOTAL"))
                .Concat(Tabela("TBL_MATERIAIS", "CD_MATERIAL CD_CONTA_CONTABIL_DESPESA CD_CONTA_CTB_APRAZO"))
                .Concat(Tabela("TBL_CME", "CD_CME"))
                .Concat(Tabela("TBL_CME_CONTABILIZACAO", "CD_CME CD_FILIAL"))
                .Concat(new[]
                {
                    "INSERT INTO TBL_NOTAS_FATURAMENTO VALUES (702, 2)",
                    "INSERT INTO TBL_NOTAS_FATURAMENTO_ITENS (CD_LANCAMENTO, CD_MATERIAL, VL_TOTAL) VALUES (702, 1, 100)",
                    "INSERT INTO TBL_MATERIAIS VALUES (1, 81, 91)"
                }).ToArray();

            // A sale on term (payment type 1) credits the material's term account, not its expense account.
            Assert.Equal(91m, Somar(new ContabilizacaoValorOrigemNotaVendaProdutoServico(TipoContaContabil.Credito, 702, 7, new ContabilizacaoRegraNotaVenda()), tabelas, "CAST(CD_CONTA_CONTABIL AS numeric)"));
            // The debit side takes the expense account, 81.
            Assert.Equal(81m, Somar(new ContabilizacaoValorOrigemNotaVendaProdutoServico(TipoContaContabil.Debito, 702, 7, new ContabilizacaoRegraNotaVenda()), tabelas, "CAST(CD_CONTA_CONTABIL AS numeric)"));
        }
    }
}
