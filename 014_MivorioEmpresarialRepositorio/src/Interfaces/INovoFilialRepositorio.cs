/*
 * Declares a lookup of one Filial by its integer code.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface INovoFilialRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        Filial ObterPorId(int codigoFilial);
    }
}
