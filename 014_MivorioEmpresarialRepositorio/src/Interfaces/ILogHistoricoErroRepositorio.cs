/*
 * Declares one read returning a single LogHistoricoErro, filtered by a form description and an
 * additional description string.
 */
using Mivorio.Empresarial.BD.Tabelas.Logs;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface ILogHistoricoErroRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        LogHistoricoErro ObterUltimoLogFiltroContido(string descricaoFormulario, string descricaoAdicional);
    }
}
