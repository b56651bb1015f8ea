using System;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The stock reprocessing (RecalculoEstoqueServico.ReprocessarEstoque) on the PostgreSQL
    /// stand-in: its tables in a schema dbo (the code's DBO. prefix), found first by the
    /// connection's search path, and the stock table's update trigger that the reprocessing turns
    /// off around its bulk update.
    /// </summary>
    public class RecalculoEstoqueServicoTestes
    {
        private static readonly string Conexao = BancoTeste.ConnectionString + ";Search Path=dbo,public";

        private static T Consultar<T>(string sql)
        {
            using (var conexao = new NpgsqlConnection(Conexao))
            {
                conexao.Open();
                using (var comando = new NpgsqlCommand(sql, conexao))
                    return (T)comando.ExecuteScalar();
            }
        }

        [Fact]
        public void ReprocessamentoDeDuasFiliaisEDoisProdutosMarcaSoOsSeusSaldosEReligaOGatilho()
        {
            Consultar<object>(@"DROP SCHEMA IF EXISTS dbo CASCADE; CREATE SCHEMA dbo;
                CREATE TABLE dbo.tbl_materiais_estoque (cd_material int, cd_empresa int, cd_filial int, dt_movkardex timestamp, x_calcestoque int DEFAULT 0, x_calccusto int DEFAULT 0);
                CREATE TABLE dbo.tbl_materiais_kardex_estoque (cd_material int, cd_contador int);
                CREATE TABLE dbo.tbl_materiais_kardex_custo (cd_material int, cd_contador int);
                CREATE FUNCTION dbo.regatualizar() RETURNS trigger AS $$ BEGIN RETURN NEW; END $$ LANGUAGE plpgsql;
                CREATE TRIGGER trg_tbl_materiais_estoque_regatualizar BEFORE UPDATE ON dbo.tbl_materiais_estoque FOR EACH ROW EXECUTE FUNCTION dbo.regatualizar();
                INSERT INTO dbo.tbl_materiais_estoque (cd_material, cd_empresa, cd_filial) VALUES (5, 1, 1), (5, 1, 2), (5, 1, 3), (7, 1, 1), (9, 1, 1);
                INSERT INTO dbo.tbl_materiais_kardex_estoque VALUES (5, NULL), (9, NULL);
                INSERT INTO dbo.tbl_materiais_kardex_custo VALUES (7, NULL), (5, 1);");

            var servico = new RecalculoEstoqueServico(new RepositorioBase(Conexao, TipoBanco.PostgreSQL), null,
                new DadosRecalculo { CodigoFilial = "1;2", CodigoProduto = "5; 7" }, 1, 1);
            // The PAF hash of the rows (GravarMD5) needs an ADODB connection, which this machine lacks.
            Record.Exception(() => servico.ReprocessarEstoque(true));

            Assert.Equal("5-1 5-2 7-1", Consultar<string>("SELECT coalesce(string_agg(cd_material || '-' || cd_filial, ' ' ORDER BY cd_material, cd_filial), '') FROM dbo.tbl_materiais_estoque WHERE x_calcestoque = 1"));
            Assert.Equal("O", Consultar<char>("SELECT tgenabled FROM pg_trigger WHERE tgname = 'trg_tbl_materiais_estoque_regatualizar'").ToString());
        }
    }
}
