/*
 * Reads CiotPagamentos rows from the base repository's Tabela. It fetches a single row by Codigo,
 * or all rows sharing one CodigoCiot.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Repositorio.CIOT.Intarface;

namespace Mivorio.Empresarial.Repositorio.CIOT
{
    public class CiotPagamentosRepositorio : AbstractRepositorio<CiotPagamentos>, ICiotPagamentosRepositorio
    {
        public CiotPagamentosRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public CiotPagamentos ObterPorId(long Id)
        {
            // Returns null when no row has that Codigo.
            return Tabela.FirstOrDefault(x => x.Codigo == Id);
        }

        public List<CiotPagamentos> ObterPorCiot(long codigoCiot)
        {
            // ToList executes the query immediately and yields an empty list, not null, when the
            // CodigoCiot has no rows.
            return Tabela.Where(x => x.CodigoCiot == codigoCiot).ToList();
        }
    }
}
