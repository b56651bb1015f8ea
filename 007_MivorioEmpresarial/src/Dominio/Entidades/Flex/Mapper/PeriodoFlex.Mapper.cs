/*
 * Maps PeriodoFlex via EntidadeBaseMapper with no extra rules.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Flex.Mapper
{
    public sealed class PeriodoFlexMapper : EntidadeBaseMapper<PeriodoFlex>
    {
        #region CONSTRUTOR
        public PeriodoFlexMapper() { }
        #endregion
    }
}
