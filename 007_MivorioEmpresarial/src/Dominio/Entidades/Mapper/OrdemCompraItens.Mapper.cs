/*
 * Registers OrdemCompraItens with EntidadeBaseMapper, adding nothing.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class OrdemCompraItensMapper : EntidadeBaseMapper<OrdemCompraItens>
    {
        #region CONSTRUTOR
        public OrdemCompraItensMapper() { }
        #endregion
    }
}
