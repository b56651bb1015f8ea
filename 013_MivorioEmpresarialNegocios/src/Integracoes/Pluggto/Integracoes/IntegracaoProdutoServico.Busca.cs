using System.Linq;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes
{
    public static partial class IntegracaoProdutoServico
    {
        /// <summary>
        /// The materials flagged for web orders that apply to this branch (a null branch list counts
        /// as all, as in BuscarTodosMateriaisIntegracaoMercos) and that the hub has not had since
        /// their last change: never sent to PluggTo by this company and branch, or changed after
        /// the control row's DataIntegracao.
        /// </summary>
        private static IQueryable<Material> BuscarListaProduto()
        {
            var filial = _configuracao.CodigoFilial.ToString();
            var integrados = _configuracao.Contexto.BuscarTodosRegistros<MaterialIntegracaoApi>(x =>
                x.CodigoEmpresa == _configuracao.CodigoEmpresa
                && x.CodigoFilial == _configuracao.CodigoFilial
                && x.NumeroPlataformaIntegracao == ETipoPlataformaIntegracao.PluggTo);

            return _configuracao.Contexto.BuscarTodosRegistros<Material>(material =>
                material.IntegracaoPedidoWeb
                && (material.CodigoFilialMaterial == null || (";" + material.CodigoFilialMaterial.Replace(" ", "") + ";").Contains(";" + filial + ";"))
                && !integrados.Any(x => x.CodigoMaterial == material.Codigo && x.DataIntegracao >= material.DataAtualizacao));
        }

        /// <summary>
        /// The categories of the material (TBL_MATERIAIS_CATEGORIAS).
        /// </summary>
        private static IQueryable<Categoria> BuscarListaCategoria(int codigoMaterial)
        {
            return from materialCategoria in _configuracao.Contexto.BuscarTodosRegistros<MaterialCategoria>(x => x.CodigoMaterial == codigoMaterial)
                   join categoria in _configuracao.Contexto.BuscarTodosRegistros<Categoria>() on materialCategoria.CodigoCategoria equals categoria.CodigoCategoria
                   select categoria;
        }
    }
}
