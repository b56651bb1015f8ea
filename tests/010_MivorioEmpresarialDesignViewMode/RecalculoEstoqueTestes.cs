using System.Linq;
using System.Threading;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Design.ViewModels.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Estoque;
using Mivorio.Empresarial.Tests.Repositorio;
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
            RepositoriosDapperTestes.CriarTabela<Material>("TBL_MATERIAIS",
                "INSERT INTO TBL_MATERIAIS (CD_MATERIAL, DS_MATERIAL) VALUES (10, 'CAFE 500G'), (20, 'ACUCAR 1KG')");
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
