/*
 * Declares AtividadeFederal lookups, either by integer code or by a CNAE number passed as a
 * string.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IAtividadeFederalRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        AtividadeFederal ObterPorId(int codigo);
        AtividadeFederal ObterPorNumeroCnae(string numeroCnae);
    }
}
