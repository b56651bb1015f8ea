/*
 * Declares the OrdemProducaoCustosAgregadosItens mapper on EntidadeBaseMapper; its constructor
 * adds no rules.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class OrdemProducaoCustosAgregadosItensMapper : EntidadeBaseMapper<OrdemProducaoCustosAgregadosItens>
    {
        #region CONSTRUTOR
        public OrdemProducaoCustosAgregadosItensMapper() { }
        #endregion
    }
}
