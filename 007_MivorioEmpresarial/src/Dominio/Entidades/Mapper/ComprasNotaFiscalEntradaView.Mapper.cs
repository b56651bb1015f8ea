/*
 * Maps ComprasNotaFiscalEntradaView through EntidadeBaseMapper, adding nothing of its own.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class ComprasNotaFiscalEntradaViewMapper : EntidadeBaseMapper<ComprasNotaFiscalEntradaView>
    {
        #region CONSTRUTOR
        public ComprasNotaFiscalEntradaViewMapper() { }
        #endregion
    }
}
