/*
 * ContabilizarMapper maps ProdutoProduzidoCustosAgregados through EntidadeBaseMapper, adding
 * nothing.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public sealed class ContabilizarMapper : EntidadeBaseMapper<ProdutoProduzidoCustosAgregados>
    {
        #region CONSTRUTOR
        public ContabilizarMapper() { }
        #endregion
    }
}
