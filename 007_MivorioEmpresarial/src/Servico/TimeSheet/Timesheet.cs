/*
 * Handles time-sheet entries: loads, saves and deletes them, prices their hours when saving,
 * builds SQL for billing and search lists, and finds an employee's last working day before today
 * with its expected hours. Each public method opens its own RepositorioBase, runs one operation,
 * rethrows any exception and disposes the repository in finally, so calls share no state. Salvar
 * turns start and end times plus a contract hour rate into total hours and value before inserting
 * or updating. BuscarLancamentosFuncionario, BuscarHoraExpedienteFuncionario and
 * ObterDataExpedienteAnteriorFuncionario all read the single row that ObterExpedienteFuncionario
 * picks by date and priority.
 */
using Mivorio.Empresarial.Dominio.Entidades.TimeSheet;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.TimeSheet;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Servico.TimeSheet
{
    using Faturamento = Dominio.ObjetosDeValor.TimeSheet.Faturamento;

    public class Timesheet : ServicoBase
    {
        /// <summary>
        /// Loads one entry by id, joining the tables given by ObterJoinUsuario for TBL_TIMESHEET so
        /// that both user descriptions come back, the second aliased as DS_USUARIOAT.
        /// </summary>
        public Dominio.Entidades.TimeSheet.TimeSheet Buscar(int id)
        {
            var repositorio = new RepositorioBase();

            try
            {
                return repositorio.BuscarComJoins<Dominio.Entidades.TimeSheet.TimeSheet>(string.Format("WHERE ID = {0}", id), ObterJoinUsuario("TBL_TIMESHEET"), new string[]
                 {
                     "TBL_TIMESHEET.*","TBL_USUARIOS.DS_USUARIO", "TBL_USUARIOSAT.DS_USUARIO AS DS_USUARIOAT"
                 });
            }
            catch (Exception ex)
            {
                // The bare throw rethrows with the original stack trace; the finally block still
                // disposes the repository first.
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Deletes through an entity that carries only the id, so nothing else about the row is
        /// checked here.
        /// </summary>
        public bool Excluir(int id)
        {
            var repositorio = new RepositorioBase();

            try
            {
                repositorio.Excluir<Dominio.Entidades.TimeSheet.TimeSheet>(new Dominio.Entidades.TimeSheet.TimeSheet()
                {
                    id = id
                });

                // Returns true when the delete returns; a failure surfaces as the rethrown
                // exception, so callers never see false.
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Fills the derived fields vlTotalHoras and vlContratoDetalhamentoHoras from the entry's
        /// times and contract before saving, so values sent in those fields are overwritten.
        /// </summary>
        public bool Salvar(Dominio.Entidades.TimeSheet.TimeSheet timeSheet)
        {
            var repositorio = new RepositorioBase();

            try
            {
                // Calcula o total de horas
                timeSheet.vlTotalHoras = timeSheet.hrFim - timeSheet.hrInicio;
                // A negative difference, with the end before the start, is stored as zero hours,
                // so the value computed below is also zero.
                if (((TimeSpan)timeSheet.vlTotalHoras).TotalHours < 0)
                {
                    timeSheet.vlTotalHoras = TimeSpan.FromHours(0);
                }

                // valora a hora
                Decimal vlTotal = 0;

                var tipoHoraContrato = new DetalhamentoHorasContrato();
                // The rate is looked up first for the detail row within the contract.
                vlTotal = tipoHoraContrato.buscarValorHora(Convert.ToInt32(timeSheet.idContratoDetalhamentoHoras), Convert.ToInt32(timeSheet.cdContrato));

                // The fallback looks up the rate by the detail id alone, without the contract
                // code.
                if (vlTotal == 0) //Se não houver valor de horas fixas, busca o valor de horas de consultoria
                {
                    var tipoHoraConsultoria = new HorasContrato();
                    vlTotal = tipoHoraConsultoria.buscarValorHora(Convert.ToInt32(timeSheet.idContratoDetalhamentoHoras));
                }

                // The field briefly holds the hourly rate and is then overwritten with the total
                // value.
                timeSheet.vlContratoDetalhamentoHoras = vlTotal;

                // Value = hours × rate; for example 08:00 to 17:30 gives 9.5 hours, and at a rate
                // of 100 that stores 950.
                timeSheet.vlContratoDetalhamentoHoras = Convert.ToDecimal(((TimeSpan)timeSheet.vlTotalHoras).TotalHours) *
                                                    timeSheet.vlContratoDetalhamentoHoras;

                // A positive id marks an existing row: only dtAtualizacao is refreshed, and
                // dtCadastro keeps its stored value.
                if (timeSheet.id > 0)
                {
                    timeSheet.dtAtualizacao = DateTime.Now;
                    repositorio.Atualizar(timeSheet);
                }
                else
                {
                    // On insert both timestamps receive the same DateTime.Now value.
                    timeSheet.dtAtualizacao = timeSheet.dtCadastro = DateTime.Now;
                    repositorio.Inserir(timeSheet);
                }


                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Returns the employee's entries on the date from ObterDataExpedienteAnteriorFuncionario,
        /// the last working day before today, or today if no schedule row exists.
        /// </summary>
        public IEnumerable<Dominio.Entidades.TimeSheet.TimeSheet> BuscarLancamentosFuncionario(Int32 idFuncionario)
        {
            var repositorio = new RepositorioBase();

            try
            {
                DateTime dataExpedienteAnterior = ObterDataExpedienteAnteriorFuncionario(idFuncionario);

                StringBuilder tabela = new StringBuilder();
                tabela.Append("SELECT ID, CD_FUNCIONARIO, TBL_ENTIDADES.DS_ENTIDADE AS DS_FUNCIONARIO, HR_INICIO,HR_INICIO, HR_FIM, VL_TOTAL_HORAS, CAST(DATA AS DATE) AS DATA ");
                tabela.Append("FROM TBL_TIMESHEET ");
                tabela.Append("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_TIMESHEET.CD_FUNCIONARIO ");
                tabela.Append("WHERE ");
                // CAST(DATA AS DATE) drops the time, so any entry made on that day matches; the
                // yyyy.MM.dd text matches SQL Server CONVERT style 102.
                tabela.Append($"CD_FUNCIONARIO = {idFuncionario} AND CAST(DATA AS DATE) = CONVERT(DATETIME, ('{dataExpedienteAnterior.ToString("yyyy.MM.dd")}'), 102)");

                return repositorio.BuscarTodosPorQuery<Dominio.Entidades.TimeSheet.TimeSheet>(tabela.ToString());
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Has two modes: with no id list it detaches every entry linked to the given service by
        /// setting the column to NULL; with a list it links exactly those entry ids to the service.
        /// </summary>
        public void AtualizarCdServicoVariavel(int cdServicoVariavel, IEnumerable<int> idsTimeSheet = null)
        {
            var repositorio = new RepositorioBase();

            try
            {
                if (idsTimeSheet == null)
                    repositorio.Query($"UPDATE TBL_TIMESHEET SET CD_SERVICO_VARIAVEL = NULL WHERE CD_SERVICO_VARIAVEL = {cdServicoVariavel}");
                else
                    repositorio.Query($"UPDATE TBL_TIMESHEET SET CD_SERVICO_VARIAVEL = {cdServicoVariavel} WHERE ID IN ({string.Join(",", idsTimeSheet)})");
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Lists entries that are ready to bill, with client, employee, hours and the value stored
        /// by Salvar (aliased VL_TOTAL), filtered by the optional criteria in filtro.
        /// </summary>
        public IEnumerable<Faturamento> ObterTimeSheetsFaturamento(FiltroFaturamento filtro)
        {
            var repositorio = new RepositorioBase();

            try
            {
                StringBuilder sql = new StringBuilder();

                sql.Append("SELECT ID AS ID_TIMESHEET, TBL_TIMESHEET.CD_CONTRATO, TBL_CONTRATOS_GESTAO.CD_ENTIDADE,TBL_ENTIDADES_CLIENTE.DS_ENTIDADE, TBL_CONTRATOS_GESTAO.CD_SERVICO AS CD_SERVICO_CONTRATO, ");
                sql.Append("CD_FUNCIONARIO, TBL_ENTIDADES.DS_ENTIDADE AS DS_FUNCIONARIO, DATA AS DT_LANCAMENTO, VL_TOTAL_HORAS, VL_CONTRATO_DETALHAMENTO_HORAS AS VL_TOTAL ");
                sql.Append("FROM TBL_TIMESHEET ");
                sql.Append("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_TIMESHEET.CD_FUNCIONARIO ");
                sql.Append("INNER JOIN TBL_CONTRATOS_GESTAO ON TBL_CONTRATOS_GESTAO.CD_CONTRATO = TBL_TIMESHEET.CD_CONTRATO ");
                sql.Append("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_CLIENTE ON TBL_ENTIDADES_CLIENTE.CD_ENTIDADE = TBL_CONTRATOS_GESTAO.CD_ENTIDADE ");
                sql.Append("WHERE ");

                // Each filter value adds a condition only when it is set (codes above zero,
                // non-blank text, dates after the minimum); the conditions are joined with AND.
                List<string> where = new List<string>();
                if (filtro.cdContrato > 0)
                    where.Add(string.Format("TBL_TIMESHEET.CD_CONTRATO = {0}", filtro.cdContrato));

                if (filtro.cdEmpresa > 0)
                    where.Add(string.Format("TBL_TIMESHEET.CD_EMPRESA = {0}", filtro.cdEmpresa));

                if (filtro.cdFilial > 0)
                    where.Add(string.Format("TBL_TIMESHEET.CD_FILIAL = {0}", filtro.cdFilial));

                if (filtro.cdEntidade > 0)
                    where.Add(string.Format("TBL_CONTRATOS_GESTAO.CD_ENTIDADE = {0}", filtro.cdEntidade));

                // Single quotes are doubled so the contract number stays inside its SQL string
                // literal.
                if (!string.IsNullOrWhiteSpace(filtro.nrContrato))
                    where.Add(string.Format("TBL_CONTRATOS_GESTAO.NR_CONTRATO = '{0}'", filtro.nrContrato.Replace("'", "''")));

                // 1753-01-01 is the lower limit of SQL Server datetime, so dates at or before it
                // count as unset; yyyyMMdd is read the same way in any language setting.
                if (filtro.dtInicial != null && filtro.dtInicial > new DateTime(1753, 1, 1))
                    where.Add(string.Format("TBL_TIMESHEET.DATA >= '{0}'", filtro.dtInicial?.ToString("yyyyMMdd")));

                // Adding 23:59:59 makes the end date inclusive of entries made during that whole
                // day.
                if (filtro.dtFinal != null && filtro.dtFinal > new DateTime(1753, 1, 1))
                    where.Add(string.Format("TBL_TIMESHEET.DATA <= '{0} 23:59:59'", filtro.dtFinal?.ToString("yyyyMMdd")));

                where.Add(" TBL_TIMESHEET.X_FATURAR_HORAS = 1");

                where.Add("TBL_TIMESHEET.CD_SERVICO_VARIAVEL IS NULL");

                // The last two conditions are always added, so the WHERE clause is never empty;
                // they keep only billable hours not yet linked to a variable service, the link
                // that AtualizarCdServicoVariavel sets and clears.
                sql.Append(string.Join(" AND ", where));

                return repositorio.BuscarTodosPorQuery<Faturamento>(sql.ToString());
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Returns false when a closing period with X_PERIODO = 0 covers the date, and true
        /// otherwise.
        /// </summary>
        public bool validarLancamentoFechado(DateTime dataLancamento)
        {
            var repositorio = new RepositorioBase();
            try
            {
                var query = new StringBuilder();

                query.Append("SELECT TOP 1 1 FROM TBL_TIMESHEET_FECHAMENTO_PERIODO ");
                // Style 103 reads dd/mm/yyyy, so the interpolated DateTime text has to follow that
                // day-month-year order to match.
                query.Append($"WHERE DT_INICIO <= CONVERT(DATETIME,'{dataLancamento}',103) AND DT_FIM >= CONVERT(DATETIME,'{dataLancamento}',103) AND X_PERIODO = 0 ORDER BY DT_CADASTRO DESC");

                // Only a result of exactly 1 means closed; any other result returns true.
                if (repositorio.BuscarPorQuery<int>(query.ToString()) == 1)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Returns true when the ID that the query returns for the contract's hour details is
        /// greater than zero.
        /// </summary>
        public bool verificarHorasContrato(int idContrato)
        {
            var repositorio = new RepositorioBase();

            try
            {
                if (repositorio.BuscarPorQuery<int>($"SELECT ID FROM TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS WHERE ID_CONTRATO = {idContrato}") > 0)
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// The filtro text is appended right after the joins, so it must start with its own WHERE
        /// or ORDER BY.
        /// </summary>
        public IEnumerable<T> Pesquisar<T>(string filtro, string[] colunas)
        {
            var repositorio = new RepositorioBase();
            try
            {
                var sql   = new StringBuilder();

                sql.Append("SELECT TBL_TIMESHEET.ID, CD_FUNCIONARIO, TBL_ENTIDADES.DS_ENTIDADE AS DS_FUNCIONARIO, "); 
                sql.Append("TBL_TIMESHEET.CD_CONTRATO, TBL_CONTRATOS_GESTAO.CD_ENTIDADE AS CD_CLIENTE, TBL_ENTIDADE_CONTRATO.DS_ENTIDADE AS DS_CLIENTE, "); 
                sql.Append("DATA, VL_TOTAL_HORAS, ID_HISTORICO, DS_HISTORICO, TBL_TIMESHEET.DS_COMPLEMENTO, TBL_TIMESHEET.ID_CONTRATO_DETALHAMENTO_HORAS, TBL_TIMESHEET_HORAS_CONTRATO.DS_DESCRICAO "); 
                sql.Append("FROM TBL_TIMESHEET "); 
                sql.Append("INNER JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = CD_FUNCIONARIO ");
                sql.Append("INNER JOIN TBL_CONTRATOS_GESTAO ON TBL_CONTRATOS_GESTAO.CD_CONTRATO = TBL_TIMESHEET.CD_CONTRATO ");
                sql.Append("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADE_CONTRATO ON TBL_ENTIDADE_CONTRATO.CD_ENTIDADE = TBL_CONTRATOS_GESTAO.CD_ENTIDADE ");
                // LEFT JOIN keeps entries that have no hour-detail row; DS_DESCRICAO is then null.
                sql.Append("LEFT JOIN TBL_TIMESHEET_HORAS_CONTRATO ON TBL_TIMESHEET_HORAS_CONTRATO.ID = TBL_TIMESHEET.ID_CONTRATO_DETALHAMENTO_HORAS ");
                sql.Append(filtro);

                return repositorio.BuscarTodosPorQuery<T>(sql.ToString());
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        public TimeSpan BuscarHoraExpedienteFuncionario(int idFuncionario)
        {
            try
            {
                // When no schedule row exists the expected hours are zero.
                return ObterExpedienteFuncionario(idFuncionario)?.TotalHoras ?? TimeSpan.FromMinutes(0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public DateTime ObterDataExpedienteAnteriorFuncionario(int idFuncionario)
        {
            try
            {
                // When no schedule row exists today's date is returned.
                return ObterExpedienteFuncionario(idFuncionario)?.Data ?? DateTime.Now.Date;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns at most one row: the latest date before today across four sources, where lower
        /// PRIORIDADE wins on the same date. The sources are (1) the employee's own holiday and
        /// day-off entries, (2) those of the employee's schedule, (3) the schedule's weekdays and
        /// (4) the fixed hours of an employee with no schedule.
        /// </summary>
        public TimeSheetExpediente ObterExpedienteFuncionario(int codigoFuncionario)
        {
            var repositorio = new RepositorioBase();

            try
            {
                var query = new StringBuilder();

                query.Append("SELECT TOP(1) DT_CADASTRO AS Data, ");
                query.Append("       HR_EXPEDIENTE AS TotalHoras ");
                query.Append("  FROM ( ");
                query.Append("           SELECT DT_CADASTRO, ");
                query.Append("                  HR_EXPEDIENTE, ");
                query.Append("                  1 AS PRIORIDADE ");
                query.Append("             FROM TBL_FUNCIONARIOS_EXPEDIENTE_FERIADOS_FOLGAS_FUNCIONARIO ");
                query.Append($"           WHERE ID_FUNCIONARIOS_ENTIDADE = {codigoFuncionario} ");
                query.Append("            UNION ALL ");
                query.Append("           SELECT EXPEDIENTE_FERIADOS_FOLGAS.DT_CADASTRO, ");
                query.Append("                  EXPEDIENTE_FERIADOS_FOLGAS.HR_EXPEDIENTE, ");
                query.Append("                  2 AS PRIORIDADE ");
                query.Append("             FROM TBL_ENTIDADES ENTIDADES ");
                query.Append("             JOIN TBL_FUNCIONARIOS_EXPEDIENTE EXPEDIENTE ");
                query.Append("               ON ENTIDADES.CD_EXPEDIENTE_ID = EXPEDIENTE.ID ");
                query.Append("             JOIN TBL_FUNCIONARIOS_EXPEDIENTE_FERIADOS_FOLGAS EXPEDIENTE_FERIADOS_FOLGAS ");
                query.Append("               ON EXPEDIENTE.ID = EXPEDIENTE_FERIADOS_FOLGAS.ID_FUNCIONARIOS_EXPEDIENTE ");
                query.Append($"           WHERE ENTIDADES.CD_ENTIDADE = {codigoFuncionario} ");
                query.Append("            UNION ALL ");
                // DATEADD(DAY, DATEDIFF(DAY, 0, x), 0) truncates x to midnight, so dates compare
                // by day and the outer filter can drop today.
                query.Append("           SELECT DATEADD(DAY, DATEDIFF(DAY, 0 ,FUNCIONARIO_DIAS_EXPEDIENTE.DT_CADASTRO), 0) AS DT_CADASTRO, ");
                query.Append("                  FUNCIONARIO_DIAS_EXPEDIENTE.HR_EXPEDIENTE, ");
                query.Append("                  3 AS PRIORIDADE ");
                query.Append("             FROM ( ");
                query.Append("                      SELECT DATEADD(DAY, ( ");
                query.Append("                                 CASE ");
                // Maps each schedule weekday to its latest occurrence up to today: with today at
                // DW 4, day 2 gives -2 days, and day 6 gives 6 - 7 - 4 = -5, last week's day. DW
                // values follow the session's DATEFIRST setting.
                query.Append("                                     WHEN DIAS_EXPEDIENTE.NR_DIA_SEMANA > DATEPART(DW, GETDATE()) THEN DIAS_EXPEDIENTE.NR_DIA_SEMANA - 7 ");
                query.Append("                                     ELSE DIAS_EXPEDIENTE.NR_DIA_SEMANA ");
                query.Append("                                 END - DATEPART(DW, GETDATE()) ");
                query.Append("                             ), GETDATE()) as DT_CADASTRO, ");
                query.Append("                             DIAS_EXPEDIENTE.HR_EXPEDIENTE ");
                query.Append("                        FROM TBL_ENTIDADES ENTIDADES ");
                query.Append("                        JOIN TBL_FUNCIONARIOS_EXPEDIENTE EXPEDIENTE ");
                query.Append("                          ON ENTIDADES.CD_EXPEDIENTE_ID = EXPEDIENTE.ID ");
                query.Append("                        JOIN TBL_FUNCIONARIOS_EXPEDIENTE_DIAS_EXPEDIENTE DIAS_EXPEDIENTE ");
                query.Append("                          ON EXPEDIENTE.ID = DIAS_EXPEDIENTE.ID_FUNCIONARIOS_EXPEDIENTE ");
                query.Append($"                      WHERE ENTIDADES.CD_ENTIDADE = {codigoFuncionario} ");
                query.Append("                  ) FUNCIONARIO_DIAS_EXPEDIENTE ");
                query.Append("            UNION ALL ");
                query.Append("           SELECT DATEADD(DAY, DATEDIFF(DAY, 0 ,FUNCIONARIO_EXPEDIENTE.DT_CADASTRO), 0) AS DT_CADASTRO, ");
                query.Append("                  FUNCIONARIO_EXPEDIENTE.HR_EXPEDIENTE, ");
                query.Append("                  4 AS PRIORIDADE ");
                query.Append("             FROM ( ");
                query.Append("                      SELECT CASE ");
                // With DATEFIRST 7, where Sunday is 1, DW 1 and 2 step back 2 and 3 days to the
                // previous Friday; any other day steps back one day.
                query.Append("                                 WHEN DATEPART(DW, GETDATE()) < 3 THEN DATEADD(DAY, (-1 - DATEPART(DW, GETDATE())), GETDATE()) ");
                query.Append("                                 ELSE DATEADD(DAY, -1, GETDATE()) ");
                query.Append("                             END AS DT_CADASTRO, ");
                query.Append("                             NR_HORA_EXPEDIENTE AS HR_EXPEDIENTE ");
                query.Append("                        FROM TBL_ENTIDADES ");
                query.Append($"                      WHERE CD_ENTIDADE = {codigoFuncionario} ");
                query.Append("                         AND CD_EXPEDIENTE_ID IS NULL ");
                query.Append("                  ) FUNCIONARIO_EXPEDIENTE ");
                query.Append("       ) AS HORAS_EXPEDIENTE_FERIADO_FOLGA ");
                // Strictly before today's midnight, so today's own schedule never counts as the
                // previous working day.
                query.Append(" WHERE DT_CADASTRO < DATEADD(DAY, DATEDIFF(DAY, 0, GETDATE()), 0) ");
                // Newest date first, then priority 1 before 4, so the employee's own entry
                // overrides the schedule on the same day.
                query.Append(" ORDER BY DT_CADASTRO DESC, PRIORIDADE ");

                return repositorio.BuscarPorQuery<TimeSheetExpediente>(query.ToString());
            }
            catch (Exception ex)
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
