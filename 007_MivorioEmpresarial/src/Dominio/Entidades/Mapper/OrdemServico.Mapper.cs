/*
 * Registers OrdemServico with EntidadeBaseMapper, no extras.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class OrdemServicoMapper : EntidadeBaseMapper<OrdemServico>
    {
        #region CONTRUTOR
        public OrdemServicoMapper() { }
        #endregion
    }
}
