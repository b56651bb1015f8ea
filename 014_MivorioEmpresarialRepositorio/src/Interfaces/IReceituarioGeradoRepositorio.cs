/*
 * Declares one read mapping an ObterReceituariosIntegracaoFiltro to a list of
 * ObterReceituarioIntegracao results from the Classes namespace.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Repositorio.Classes;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IReceituarioGeradoRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        List<ObterReceituarioIntegracao> ObterReceituariosIntegracao(ObterReceituariosIntegracaoFiltro filtro);
    }
}
