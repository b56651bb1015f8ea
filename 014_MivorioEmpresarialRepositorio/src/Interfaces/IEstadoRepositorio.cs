/*
 * Declares Estado lookups, either by integer code or by a uf string.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IEstadoRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        Estado ObterPorId(int codigoEstado);
        Estado ObterPorUf(string uf);
    }
}
