/*
 * Maps OrdemProducaoCustosAgregados through EntidadeBaseMapper with no mapping of its own.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class OrdemProducaoCustosAgregadosMapper : EntidadeBaseMapper<OrdemProducaoCustosAgregados>
    {
        #region CONSTRUTOR
        public OrdemProducaoCustosAgregadosMapper() { }
        #endregion CONSTRUTOR
    }
}
