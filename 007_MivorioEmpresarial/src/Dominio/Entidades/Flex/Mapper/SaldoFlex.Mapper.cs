/*
 * Registers SaldoFlex with EntidadeBaseMapper, adding nothing.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Flex.Mapper
{
    public sealed class SaldoFlexMapper : EntidadeBaseMapper<SaldoFlex>
    {
        #region CONSTRUTOR
        public SaldoFlexMapper() { }
        #endregion
    }
}
