/*
 * Returns accounting tables whose MultiplaContabilizacao flag is true and whose
 * NumeroMetodoUsoMultiplaContabilizacao is 3, optionally narrowed by a field name, a match method
 * and a search text. Filters are composed on an IQueryable over the inherited Tabela set and run
 * only by the final ToList.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Repositorio.Contabilidade.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Contabilidade
{
    public class TabelaContabilRepositorio : AbstractRepositorio<TabelaContabil>, ITabelaContabilRepositorio
    {
        public TabelaContabilRepositorio(BancoContexto contexto) : base(contexto) { }

        public List<TabelaContabil> ObterTabelasContabeisFiltradas(string campo, string metodo, string texto)
        {
            var query = Tabela.AsQueryable().Where(x=> x.NumeroMetodoUsoMultiplaContabilizacao == 3 && x.MultiplaContabilizacao == true);

            // 2 - tratar o texto do filtro
            if (!string.IsNullOrWhiteSpace(texto))
            {
                // Text, field and method are upper-cased so matching ignores case; the field is
                // recognised with or without the accent, and an unrecognised field adds no filter.
                string filtro = texto.Trim().ToUpper();
                string campoBuscar = (campo ?? "").ToUpper();
                string metodoBuscar = (metodo ?? "").ToUpper();

                if (campoBuscar.Contains("CODIGO") || campoBuscar.Contains("CÓDIGO"))
                {
                    // A non-numeric code leaves only the base filter, returning all eligible
                    // tables rather than none.
                    if (int.TryParse(filtro, out int codigoBuscar))
                        query = query.Where(x => x.Codigo == codigoBuscar);
                }
                else if (campoBuscar.Contains("DESCRIÇÃO") || campoBuscar.Contains("DESCRICAO"))
                {
                    // Only the exact method text "INICIANDO EM" selects a prefix match; any other
                    // method searches anywhere in the description.
                    if (metodoBuscar == "INICIANDO EM")
                        query = query.Where(x => x.Descricao.ToUpper().StartsWith(filtro));
                    else
                        query = query.Where(x => x.Descricao.ToUpper().Contains(filtro));
                }
            }

            return query.ToList();
        }
    }
}
