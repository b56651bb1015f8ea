/*
 * Declares a lookup of one OutrasNotasEmitidas keyed by its code together with company and branch
 * codes.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IOutrasNotasEmitidasRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        OutrasNotasEmitidas ObterPorCodigo(int codigo, int codigoEmpresa, int codigoFilial);
    }
}
