/*
 * Registers ContaCorrente with EntidadeBaseMapper; the constructor is empty.
 */
using DapperExtensions.Mapper;

namespace Mivorio.Empresarial.Dominio.Entidades.Mapper
{
    public class ContaCorrenteMapper : EntidadeBaseMapper<ContaCorrente>
    {
        #region CONSTRUTOR
        public ContaCorrenteMapper() { }
        #endregion
    }
}
