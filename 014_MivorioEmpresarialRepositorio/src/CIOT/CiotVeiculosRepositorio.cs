/*
 * Reads CiotVeiculos rows from the base repository's Tabela. It fetches one row by Codigo, or
 * every row for a CodigoCiot.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;

namespace Mivorio.Empresarial.Repositorio.CIOT
{
    public class CiotVeiculosRepositorio : AbstractRepositorio<CiotVeiculos>, ICiotVeiculosRepositorio
    {
        public CiotVeiculosRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public CiotVeiculos ObterPorId(long Id)
        {
            // Returns null when no row has that Codigo.
            return Tabela.FirstOrDefault(x => x.Codigo == Id);
        }

        public List<CiotVeiculos> ObterPorCiot(long codigoCiot)
        {
            // ToList materializes the result at once, giving an empty list when nothing matches.
            return Tabela.Where(x => x.CodigoCiot == codigoCiot).ToList();
        }
    }
}
