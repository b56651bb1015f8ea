/*
 * Reads CiotContratantes rows from the base repository's Tabela. It fetches a single row by
 * Codigo, or every row tied to one CodigoCiot.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;

namespace Mivorio.Empresarial.Repositorio.CIOT
{
    public class CiotContratantesRepositorio : AbstractRepositorio<CiotContratantes>, ICiotContratantesRepositorio
    {
        public CiotContratantesRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public CiotContratantes ObterPorId(long Id)
        {
            // Returns null when no row has that Codigo.
            return Tabela.FirstOrDefault(x => x.Codigo == Id);
        }

        public List<CiotContratantes> ObterPorCiot(long codigoCiot)
        {
            // ToList runs the query at once, so the caller gets a materialized list, which is
            // empty rather than null when nothing matches.
            return Tabela.Where(x => x.CodigoCiot == codigoCiot).ToList();
        }
    }
}
