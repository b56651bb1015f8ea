/*
 * Declares one filtered read of TabelaContabil entries from field, method and text strings; the
 * returned type comes from the Entities namespace, not the BD tables.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Utilitarios.Recursos;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio.Contabilidade.Interfaces
{
    public interface ITabelaContabilRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        List<TabelaContabil> ObterTabelasContabeisFiltradas(string campo,string metodo,string texto);
    }
}
