/*
 * Looks up active management contracts together with their entity, the entity's city flag
 * X_ESTRANGEIRA and the optional work (obra). A fixed SELECT is joined with the caller's filter
 * text, and the rows are mapped onto T by the repository. That repository is disposed once the
 * call ends.
 */
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Dominio.Entidades.TimeSheet;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Servico.TimeSheet
{
    public class ContratosGestao : ServicoBase
    {
        public IEnumerable<T> Pesquisar<T>(string filtro, string[] colunas)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                StringBuilder query = new StringBuilder();
                // Entity and city use INNER JOIN, so a contract whose entity or city row is
                // missing is dropped. Obra uses LEFT JOIN, so a contract without CD_OBRA still
                // appears, with null obra columns.
                query.Append("SELECT TBL_CONTRATOS_GESTAO.CD_CONTRATO, TBL_ENTIDADES.DS_ENTIDADE, TBL_ENTIDADES.CD_ENTIDADE, TBL_ENDERECO_CIDADES.X_ESTRANGEIRA, ");
                query.Append("TBL_CONTRATOS_GESTAO.CD_OBRA, TBL_OBRAS.DS_OBRA, TBL_CONTRATOS_GESTAO.NR_CONTRATO ");
                query.Append("FROM TBL_CONTRATOS_GESTAO ");
                query.Append("INNER JOIN TBL_ENTIDADES ON TBL_CONTRATOS_GESTAO.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE ");
                query.Append("INNER JOIN TBL_ENDERECO_CIDADES ON TBL_ENTIDADES.CD_CIDADE = TBL_ENDERECO_CIDADES.CD_CIDADE ");
                query.Append("LEFT JOIN TBL_OBRAS ON TBL_OBRAS.CD_OBRA = TBL_CONTRATOS_GESTAO.CD_OBRA ");
                // The filter goes straight after the last JOIN and is followed by an AND. It must
                // therefore start with WHERE and at least one condition, e.g. "WHERE
                // TBL_ENTIDADES.CD_ENTIDADE = 5".
                query.Append(filtro);
                query.Append(" AND TBL_CONTRATOS_GESTAO.X_ATIVO = 1 ");

                return repositorioBase.BuscarTodosPorQuery<T>(query.ToString());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }
    }
}
