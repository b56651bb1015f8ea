/*
 * Whether a material is classed as a controlled product or a controlled residue.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin
{
    public enum SelecaoClassificacaoMaterial
    {
        ProdutoControlado = 1,
        ResiduoControlado = 2
    }
}
