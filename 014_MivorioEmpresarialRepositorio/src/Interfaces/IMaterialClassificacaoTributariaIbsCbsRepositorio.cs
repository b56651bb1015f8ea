/*
 * Declares MaterialClassificacaoTributariaIbsCbs reads: one record by its long id, or every record
 * linked to an integer material id, returned as a list.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IMaterialClassificacaoTributariaIbsCbsRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        MaterialClassificacaoTributariaIbsCbs ObterPorId(long idMaterialClassificacaoTributariaIbsCbs);
        List<MaterialClassificacaoTributariaIbsCbs> ObterPorIdMaterial(int idMaterial);
    }
}
