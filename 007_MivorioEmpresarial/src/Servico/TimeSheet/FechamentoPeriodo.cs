/*
 * Reads and writes period-closing records. Each public method opens its own RepositorioBase, runs
 * one lookup, delete, save or query, and disposes the repository in finally, so calls share no
 * connection state and can run in any order. Buscar uses the inherited ObterJoinUsuario to join
 * the user tables and bring in user names. Salvar chooses between update and insert by the id, and
 * on insert it rejects a second record with the same start, end, company and branch. Pesquisar and
 * validarHorarioFechamento build their SQL text directly from their arguments.
 */
using Mivorio.Empresarial.Dominio.Entidades.TimeSheet;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FechamentoPeriodoEntidade = Mivorio.Empresarial.Dominio.Entidades.TimeSheet.FechamentoPeriodo;

namespace Mivorio.Empresarial.Servico.TimeSheet
{
    public class FechamentoPeriodo : ServicoBase
    {
        public FechamentoPeriodoEntidade Buscar(int id)
        {
            var repositorio = new RepositorioBase();

            try
            {
                // The second user join's DS_USUARIO is aliased to DS_USUARIOAT so that both user
                // names reach separate properties of the entity.
                return repositorio.BuscarComJoins<FechamentoPeriodoEntidade>($"WHERE ID = {id}", ObterJoinUsuario("TBL_TIMESHEET_FECHAMENTO_PERIODO"), new[] { "TBL_TIMESHEET_FECHAMENTO_PERIODO.*", "TBL_USUARIOS.DS_USUARIO", "TBL_USUARIOSAT.DS_USUARIO AS DS_USUARIOAT" });
            }
            catch (Exception)
            {
                // The catch only rethrows the original exception; the finally block disposes the
                // repository whether the call succeeds or fails.
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }
        public bool Excluir(int id)
        {
            var repositorio = new RepositorioBase();
            try
            {
                // Only the id is set on the entity passed to delete; the result is true whenever
                // no exception escapes.
                repositorio.Excluir(new FechamentoPeriodoEntidade { id = id });
                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }
        public bool Salvar(FechamentoPeriodoEntidade fechamentoPeriodo)
        {
            var repositorio = new RepositorioBase();
            try
            {
                // A positive id marks an existing row; an id of zero or below is treated as new.
                if (fechamentoPeriodo.id > 0)
                {
                    // On update only dtAtualizacao is refreshed, and dtCadastro keeps whatever
                    // value the caller's object holds.
                    fechamentoPeriodo.dtAtualizacao = DateTime.Now;
                    repositorio.Atualizar(fechamentoPeriodo);
                }
                else
                {
                    // The four equality predicates are ANDed, so a record counts as a duplicate
                    // only if all four match; for example, the same dates with a different
                    // cdFilial are accepted.
                    var predicateGroup = new DapperExtensions.PredicateGroup
                    {
                        Operator = DapperExtensions.GroupOperator.And,
                        Predicates = new List<DapperExtensions.IPredicate>()
                    };

                    predicateGroup.Predicates.Add(DapperExtensions.Predicates.Field<FechamentoPeriodoEntidade>(f => f.dtInicio, DapperExtensions.Operator.Eq, fechamentoPeriodo.dtInicio));
                    predicateGroup.Predicates.Add(DapperExtensions.Predicates.Field<FechamentoPeriodoEntidade>(f => f.dtFim, DapperExtensions.Operator.Eq, fechamentoPeriodo.dtFim));
                    predicateGroup.Predicates.Add(DapperExtensions.Predicates.Field<FechamentoPeriodoEntidade>(f => f.cdEmpresa, DapperExtensions.Operator.Eq, fechamentoPeriodo.cdEmpresa));
                    predicateGroup.Predicates.Add(DapperExtensions.Predicates.Field<FechamentoPeriodoEntidade>(f => f.cdFilial, DapperExtensions.Operator.Eq, fechamentoPeriodo.cdFilial));

                    if(repositorio.Count<FechamentoPeriodoEntidade>(predicateGroup) <= 0)
                    {
                        // Both timestamps get the same instant, so a newly inserted row has equal
                        // creation and update times.
                        fechamentoPeriodo.dtAtualizacao = fechamentoPeriodo.dtCadastro = DateTime.Now;
                        repositorio.Inserir(fechamentoPeriodo);
                    }
                    else
                    {
                        // The message says a closing already exists with this start and end date;
                        // the exception reaches the caller through the rethrow.
                        throw new Exception("Já existe um Fechamento cadastrado com esta data de início e fim.");
                    }
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }
        public IEnumerable<T> Pesquisar<T>(string filtro, string[] colunas)
        {
            var repositorio = new RepositorioBase();
            try
            {
                StringBuilder sql = new StringBuilder();

                // The CASE maps X_PERIODO 1 to 'Aberto' and any other value, NULL included, to
                // 'Fechado'. The filtro string is appended verbatim after the table name, so it
                // must be empty or begin with a WHERE clause.
                sql.Append("SELECT TBL_TIMESHEET_FECHAMENTO_PERIODO.ID, DT_INICIO, DT_FIM, CASE WHEN X_PERIODO = 1 THEN 'Aberto' ELSE 'Fechado' END AS DS_PERIODO, X_PERIODO FROM TBL_TIMESHEET_FECHAMENTO_PERIODO ");
                sql.Append(filtro);

                return repositorio.BuscarTodosPorQuery<T>(sql.ToString());

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Returns false when another record, one whose ID differs from idFechamento, has the same
        /// company, branch, start and end; otherwise it returns true.
        /// </summary>
        public bool validarHorarioFechamento(DateTime dtInicio, DateTime dtFim, int empresa, int filial, int idFechamento)
        {
            var repositorio = new RepositorioBase();

            try
            {
                StringBuilder sql = new StringBuilder();

                sql.Append("SELECT TOP 1 CD_EMPRESA FROM TBL_TIMESHEET_FECHAMENTO_PERIODO ");
                // The dates are interpolated using DateTime's current-culture text, and SQL Server
                // parses them with CONVERT style 103 (dd/mm/yyyy). A culture with a different date
                // format would therefore change the comparison.
                sql.Append($"WHERE CD_EMPRESA = {empresa} AND CD_FILIAL = {filial} AND ID <> {idFechamento} AND DT_INICIO = CONVERT(DATETIME,'{dtInicio}',103) AND DT_FIM = CONVERT(DATETIME, '{dtFim}',103) ");


                // TOP 1 CD_EMPRESA returns a single company code, and a value above zero counts as
                // a match.
                if (repositorio.BuscarPorQuery<int>(sql.ToString()) > 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }


    }
}
