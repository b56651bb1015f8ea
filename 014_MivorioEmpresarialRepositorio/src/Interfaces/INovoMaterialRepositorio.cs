/*
 * Declares Material reads: one record by integer id, or a batch for a list of integer ids.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface INovoMaterialRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        Material ObterPorId(int idMaterial);
        List<Material> ObterRegistrosPorIds(List<int> listaIdMaterial);
    }
}
