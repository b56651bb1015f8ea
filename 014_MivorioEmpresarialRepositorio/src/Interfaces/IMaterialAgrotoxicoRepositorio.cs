/*
 * Declares a batch read of MaterialAgrotoxico records for a list of integer material codes.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IMaterialAgrotoxicoRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        List<MaterialAgrotoxico> ObterPorMateriais(List<int> listaCodigosMateriais);
    }
}
