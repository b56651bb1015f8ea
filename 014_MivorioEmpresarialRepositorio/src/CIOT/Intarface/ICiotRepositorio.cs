/*
 * Declares a single read, fetching one Ciot by its long id, alongside the inherited insert, update
 * and delete methods.
 */
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.CIOT.Intarface
{
    public interface ICiotRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        Ciot ObterPorId(long ciotId);
    }
}
