/*
 * Declares CiotVeiculos reads: one record by long id, or a list of every record tied to a Ciot
 * code.
 */
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Repositorio.CIOT.Intarface
{
    public interface ICiotVeiculosRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        CiotVeiculos ObterPorId(long Id);
        List<CiotVeiculos> ObterPorCiot(long codigoCiot);
    }
}
