/*
 * Searches entities joined to their city and returns code, name, city, state and CPF/CNPJ as T,
 * with the filtering and any ordering supplied by the caller.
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
    public class PesqEntidade:ServicoBase
    {
        public IEnumerable<T> Pesquisar<T>(string filtro, string[] colunas)
        {
            RepositorioBase repositorioBase = new RepositorioBase();
            try
            {
                var query = new StringBuilder();
                // Columns are qualified with their table names because both tables are joined. Any
                // column named in filtro must be qualified the same way whenever its name could be
                // ambiguous.
                query.Append("SELECT TBL_ENTIDADES.CD_ENTIDADE, TBL_ENTIDADES.DS_ENTIDADE, TBL_ENDERECO_CIDADES.DS_CIDADE, TBL_ENDERECO_CIDADES.DS_UF, TBL_ENTIDADES.NR_CPFCNPJ ");
                // The inner join drops entities whose CD_CIDADE has no row in
                // TBL_ENDERECO_CIDADES. No ORDER BY is appended, so filtro can carry a WHERE
                // clause, an ORDER BY clause, or both.
                query.Append("FROM TBL_ENTIDADES INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENTIDADES.CD_CIDADE = TBL_ENDERECO_CIDADES.CD_CIDADE ");
                query.Append(filtro);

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
