/*
 * Declares Cme reads: one record by integer code, or a list filtered by three strings naming a
 * field, a method and a search text.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Contabilidade.Interfaces
{
    public interface ICmeRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        Cme ObterCme(int codigoCme);
        List<Cme> ObterCmes(string campo,string metodo,string texto);
    }
}
