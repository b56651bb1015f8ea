/*
 * Maps ContratoGestaoValorVariavel through EntidadeBaseMapper; its empty constructor adds nothing.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class ContratoGestaoValorVariavelMapper : EntidadeBaseMapper<ContratoGestaoValorVariavel>
    {
        #region CONSTRUTOR
        public ContratoGestaoValorVariavelMapper() { }
        #endregion
    }
}
