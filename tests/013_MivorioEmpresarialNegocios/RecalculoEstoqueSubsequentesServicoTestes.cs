/*
 * Builds every table the subsequent-movement recalculation reads inside one schema. It then swaps
 * procedure_calcula_estoque for a SQL function that logs its first eight arguments. The seed data
 * is three invoice entries for material 10 and one requisition for material 11.
 * ProcessarSubsequentesAsync runs from 1 March 2026. The log should then hold exactly two calls:
 * invoice 100 with origin 1, and requisition 200 with origin 42.
 */
using System;
using System.Linq;
using System.Reflection;
using LinqToDB;
using LinqToDB.Configuration;
using LinqToDB.Data;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.ContagemEstoque;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Fracionamento;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Requisicao;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Transferencia;
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The recalculation of the movements after a date on the PostgreSQL stand-in: the stock
    /// procedure is a function of the test that logs each call. The tables sit in a schema of their
    /// own, so that other test classes recreating TBL_MATERIAIS at the same time don't clash.
    /// </summary>
    public class RecalculoEstoqueSubsequentesServicoTestes
    {
        /// <summary>
        /// All three connections in the test use this search path, so setup, the service and the
        /// final check read and write the same unqualified tables.
        /// </summary>
        private static LinqToDbConnectionOptions Opcoes() => BancoTeste.Opcoes(BancoTeste.ConnectionString + ";Search Path=recalculo_subsequentes");

        [Fact]
        public void SoMovimentosFinalizadosDesdeADataChamamOCalculoComSuaOrigem()
        {
            // Set before any DataConnection is created so that the mappings and SQL are built for
            // PostgreSQL.
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            using (var db = new DataConnection(Opcoes()))
            {
                // The schema named by the search path must exist before Recriar puts tables in it.
                db.Execute("CREATE SCHEMA IF NOT EXISTS recalculo_subsequentes");
                // Picks the service's private nested types that carry a Table attribute, so their
                // tables exist without being listed by hand.
                var origens = typeof(EmpresarialRecalculoEstoqueSubsequentesServico).GetNestedTypes(BindingFlags.NonPublic)
                    .Where(t => t.GetCustomAttribute<TableAttribute>() != null);
                foreach (var tipo in origens.Concat(new[] { typeof(Material), typeof(TipoDocumento), typeof(OrdemProducao), typeof(Mivorio.Empresarial.BD.Tabelas.Materiais.OrdemProducaoProdutoProduzido),
                    typeof(Mivorio.Empresarial.BD.Tabelas.Materiais.MaterialConsumo), typeof(FracionamentoProducao), typeof(FracionamentoProducaoEntrada), typeof(FracionamentoProducaoSaida),
                    typeof(Requisicao), typeof(RequisicaoItem), typeof(TransferenciaMaterialAlmoxarifadoItens), typeof(NotaFiscalItens), typeof(NotaFiscalServico), typeof(LancamentoPdvItens),
                    typeof(OrdemServico), typeof(MateriaisContagemEstoque), typeof(MateriaiContagemEstoqueItem), typeof(Empresa), typeof(ConfiguracoesServerApp) }))
                    BancoTeste.Recriar(db, tipo);

                // Dropped before being recreated so that a repeated run starts with an empty call
                // log.
                db.Execute("DROP TABLE IF EXISTS chamadas_calcula_estoque CASCADE");
                db.Execute("DROP FUNCTION IF EXISTS procedure_calcula_estoque");
                db.Execute("CREATE TABLE chamadas_calcula_estoque (empresa integer, origem integer, lancamento integer, id integer, data text, filial integer, material integer, lote boolean)");
                // The signature takes all eleven named arguments the service passes, but only $1
                // to $8 are stored. DT_KARDEX is text, so the log keeps the date exactly as
                // passed; 5 March 2026 shows up as 260305.
                db.Execute(@"CREATE OR REPLACE FUNCTION procedure_calcula_estoque(""CD_EMPRESA"" integer, ""CD_ORIGEM"" integer, ""CD_LANCAMENTO"" integer, ""CD_ID"" integer, ""DT_KARDEX"" text, ""CD_FILIAL"" integer,
                             ""CD_MATERIAL"" integer, ""X_ESTOQUE_LOTE"" boolean, ""X_ESTOQUE_ALMOXARIFADO"" boolean, ""X_ESTOQUE_IMPORTACAO_DADOS"" boolean, ""NR_TIPO_CALCULO"" integer) RETURNS void AS
                             'INSERT INTO chamadas_calcula_estoque VALUES ($1, $2, $3, $4, $5, $6, $7, $8)' LANGUAGE sql");

                // The company does not use lots while material 10 does, and the expected log shows
                // lote t for material 10 and f for material 11, so the flag follows the material.
                db.Insert(new Empresa { Codigo = 1, UsaControleLotes = false });
                db.Insert(new Material { Codigo = 10, ControleEstoqueLote = true });
                db.Insert(new Material { Codigo = 11 });
                // Inserted by column position, so the values must follow the mapped column order.
                // Entry 101 is dated 27 February, before DataInicio. Entry 102 differs from 100 in
                // its fourth value (1 instead of 2). Neither should reach the log.
                db.Execute(@"INSERT INTO ""TBL_COMPRAS_NOTAFISCAL_ENTRADA"" VALUES (100, 1, 2, 2, '2026-03-05 10:00'), (101, 1, 2, 2, '2026-02-27 10:00'), (102, 1, 2, 1, '2026-03-06 10:00')");
                db.Execute(@"INSERT INTO ""TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS"" VALUES (100, 1, 10), (101, 1, 10), (102, 1, 10)");
                db.Insert(new Requisicao { CodigoRequisicao = 200, CodigoEmpresa = 1, CodigoFilial = 2, CodigoOperacao = 1, CodigoStatus = (Mivorio.Empresarial.Utilitarios.Enums.Faturamento.EStatusLancamento)2, DataHoraLcto = new DateTime(2026, 3, 7) });
                // The update has no WHERE clause, which is fine here because the table holds only
                // this row.
                db.Execute("UPDATE \"TBL_REQUISICAO\" SET \"CD_REQUISICAO\" = 200"); // the key is an identity, left out of Insert
                db.Insert(new RequisicaoItem { CodigoRequisicao = 200, CodigoId = 3, CodigoMaterial = 11 });
            }

            using (var contexto = new BancoContexto(Opcoes()))
            {
                // Blocks on Result so that the call log is complete before it is read.
                var resposta = new EmpresarialRecalculoEstoqueSubsequentesServico(contexto)
                    .ProcessarSubsequentesAsync(new FiltrosRecalcularEstoqueEnvioDto { DataInicio = new DateTime(2026, 3, 1) }).Result;
                Assert.True(resposta.IsSucesso);
            }

            using (var db = new DataConnection(Opcoes()))
            {
                // concat_ws prints booleans as t and f, and ORDER BY origem puts origin 1 before
                // 42.
                var chamadas = db.Query<string>("SELECT concat_ws(' ', origem, lancamento, material, data, filial, lote) FROM chamadas_calcula_estoque ORDER BY origem").ToList();
                Assert.Equal(new[] { "1 100 10 260305 2 t", "42 200 11 260307 2 f" }, chamadas);
            }
        }
    }
}
