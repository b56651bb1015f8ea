using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Design.ViewModels.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Estoque;
using Mivorio.Mapper;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.Design
{
    /// <summary>
    /// The stock recalculation screen (RecalculoEstoqueViewModel) loads its product search list
    /// through EstoqueRepositorio.ObterEntidades&lt;Material&gt;("") and searches it (BuscarProduto); here on
    /// the PostgreSQL stand-in, with TBL_MATERIAIS created from the columns the mapper selects for Material.
    /// </summary>
    public class RecalculoEstoqueTestes
    {
        public RecalculoEstoqueTestes()
        {
            var colunas = Regex.Matches(new GeradorSql().GerarSqlSelecaoControles<Material>(""), @"TBL_MATERIAIS\.(.+?) AS (\w+)")
                .Cast<Match>()
                .Select(m => m.Groups[1].Value.Trim() + " " + TipoColuna(typeof(Material).GetProperty(m.Groups[2].Value).PropertyType));

            using (var conexao = new NpgsqlConnection(BancoTeste.ConnectionString))
            {
                conexao.Open();
                foreach (var sql in new[]
                {
                    "DROP TABLE IF EXISTS TBL_MATERIAIS",
                    "CREATE TABLE TBL_MATERIAIS (" + string.Join(", ", colunas) + ")",
                    "INSERT INTO TBL_MATERIAIS (CD_MATERIAL, DS_MATERIAL) VALUES (10, 'CAFE 500G'), (20, 'ACUCAR 1KG')"
                })
                    using (var comando = new NpgsqlCommand(sql, conexao))
                        comando.ExecuteNonQuery();
            }
        }

        private static string TipoColuna(Type tipo)
        {
            tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
            return tipo == typeof(int) || tipo.IsEnum ? "integer" : tipo == typeof(long) ? "bigint" : tipo == typeof(bool) ? "boolean"
                : tipo == typeof(decimal) ? "numeric" : tipo == typeof(DateTime) ? "timestamp" : "text";
        }

        [Fact]
        public void ListaDeProdutosDaTelaTrazTodosOsMateriais()
        {
            var materiais = new EstoqueRepositorio(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL))
                .ObterEntidades<Material>("").ToList();

            Assert.Equal(new[] { 10, 20 }, materiais.Select(m => m.CodigoMaterial).OrderBy(c => c));
        }

        [Fact]
        public void BuscaDaTelaListaOsProdutosPeloCodigoOuPelaDescricao()
        {
            var tela = new RecalculoEstoqueViewModel(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL)) { CodigoProduto = "cafe" };

            // The screen loads the products in the background when it opens.
            for (var tentativa = 0; tentativa < 100 && tela.Items.Count == 0; tentativa++)
            {
                Thread.Sleep(50);
                tela.BuscarProduto();
            }
            Assert.Equal(new[] { "10 - CAFE 500G" }, tela.Items);

            tela.CodigoProduto = "20";
            tela.BuscarProduto();
            Assert.Equal(new[] { "20 - ACUCAR 1KG" }, tela.Items);
        }
    }
}
