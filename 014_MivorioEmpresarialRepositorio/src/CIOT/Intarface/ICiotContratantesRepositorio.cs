/*
 * Declares CiotContratantes reads: one record by long id, or a list of every record tied to a
 * given Ciot code.
 */
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Repositorio.CIOT.Intarface
{
    public interface ICiotContratantesRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        CiotContratantes ObterPorId(long Id);
        List<CiotContratantes> ObterPorCiot(long codigoCiot);
    }
}
