/*
 * Declares ComprasNotaFiscalEntrada's mapper on EntidadeBaseMapper; no custom mapping.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class ComprasNotaFiscalEntradaMapper : EntidadeBaseMapper<ComprasNotaFiscalEntrada>
    {
        #region CONSTRUTOR
        public ComprasNotaFiscalEntradaMapper() { }
        #endregion
    }
}
