/*
 * Maps SaldoFlexTransferencia through EntidadeBaseMapper, with an empty constructor.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Flex.Mapper
{
    public sealed class SaldoFlexTransferenciaMapper : EntidadeBaseMapper<SaldoFlexTransferencia>
    {
        #region CONSTRUTOR
        public SaldoFlexTransferenciaMapper() { }
        #endregion
    }
}
