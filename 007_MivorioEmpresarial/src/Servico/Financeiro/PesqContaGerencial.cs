/*
 * Searches the view SEL_CONTABIL_PLANO_CONTAS_GERENCIAL with a caller-supplied filter and returns
 * the rows as T, sorted by DS_CLASSIFICACAO, through a repository disposed at the end of the call.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Dapper;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Servico;

namespace Mivorio.Empresarial.Servico.Financeiro
{
    public class PesqContaGerencial:ServicoBase
    {
        public IEnumerable<T> Pesquisar<T>(string filtro, string[] colunas)
        {
            RepositorioBase repositorioBase = new RepositorioBase();
            try
            {
                var query = new StringBuilder();
                query.Append("SELECT * ");
                query.Append("FROM SEL_CONTABIL_PLANO_CONTAS_GERENCIAL ");
                // filtro is inserted verbatim between FROM and ORDER BY, so it must be empty or a
                // complete clause beginning with WHERE. Adding its own ORDER BY would clash with
                // the one appended after it.
                query.Append(string.Format("{0}", filtro));
                query.Append(" ORDER BY DS_CLASSIFICACAO");

                return repositorioBase.BuscarTodosPorQuery<T>(query.ToString());
            }
            catch (Exception)
            {
                throw;
            }
            finally { repositorioBase.Dispose(); }
        }
    }
}
