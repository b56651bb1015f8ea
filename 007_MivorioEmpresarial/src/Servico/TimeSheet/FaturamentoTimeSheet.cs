/*
 * Builds a per-user timesheet report in TBL_REL_TIMESHEET. The filter is turned into one string of
 * " AND ..." predicates, and the user's earlier report rows are deleted. Then one of two branches
 * runs. When verificaHoras is 0, matching timesheet entries are copied with a single INSERT ...
 * SELECT. Otherwise, for each active employee with matching entries, one row is inserted per day
 * with a full workday missing, and those rows are then updated or deleted using the minutes logged
 * each day. One repository instance serves every statement and is disposed at the end.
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
    public class FaturamentoTimeSheet : ServicoBase
    {
        /// <summary>
        /// Returns nothing; all output goes to TBL_REL_TIMESHEET rows keyed by codUsuario, so each
        /// user's report is kept apart from the others.
        /// </summary>
        public void ObterTimeSheetsFaturamento(RelFaturamentoContrato filtro, int verificaHoras, int codUsuario)
        {
            var repositorio = new RepositorioBase();

            try
            {
                StringBuilder sql = new StringBuilder();
                // Every fragment starts with " AND", so it must follow a fixed first predicate
                // such as "TBL_TIMESHEET.ID > 0". Fragments name the aliases FUNCIONARIO,
                // TBL_ENTIDADES, TBL_CONTRATOS_GESTAO and TBL_DEPARTAMENTOS, so each query that
                // appends this text joins all four under those names.
                StringBuilder condicional = new StringBuilder();

                RelTimeSheet relTimeSheet = new RelTimeSheet();

                // Zero or negative company and branch codes mean no restriction.
                if(filtro.cdEmpresa > 0)
                {
                    condicional.Append(string.Format(" AND {0} = {1}", "TBL_TIMESHEET.CD_EMPRESA", filtro.cdEmpresa));
                }

                if (filtro.cdFilial > 0)
                {
                    condicional.Append(string.Format(" AND {0} = {1}", "TBL_TIMESHEET.CD_FILIAL", filtro.cdFilial));
                }

                if (filtro.cdContrato != "" && filtro.cdContrato != null)
                {
                    // Lists are turned into OR chains. For example, "12; 15;x" becomes "12;15"
                    // after SomenteCodigos, and then " AND (TBL_TIMESHEET.CD_CONTRATO = 12 OR
                    // TBL_TIMESHEET.CD_CONTRATO = 15)". The client, service, employee, department
                    // and manager filters below follow the same pattern.
                    condicional.Append(String.Format(" AND ({0} = {1})", "TBL_TIMESHEET.CD_CONTRATO", SomenteCodigos(filtro.cdContrato).Replace(";", " OR TBL_TIMESHEET.CD_CONTRATO = ")));
                }

                if (filtro.cdEntidade != "" && filtro.cdEntidade != null)
                {
                    condicional.Append(String.Format(" AND ({0} = {1})", "TBL_ENTIDADES.CD_ENTIDADE", SomenteCodigos(filtro.cdEntidade).Replace(";", " OR TBL_ENTIDADES.CD_ENTIDADE = ")));
                }

                if (filtro.cdServico != "" && filtro.cdServico != null)
                {
                    condicional.Append(String.Format(" AND ({0} = {1})", "TBL_CONTRATOS_GESTAO.CD_SERVICO", SomenteCodigos(filtro.cdServico).Replace(";", " OR TBL_CONTRATOS_GESTAO.CD_SERVICO = ")));
                }

                if (filtro.cdFuncionario != "" && filtro.cdFuncionario != null)
                {
                    condicional.Append(String.Format(" AND ({0} = {1})", "FUNCIONARIO.CD_ENTIDADE", SomenteCodigos(filtro.cdFuncionario).Replace(";", " OR FUNCIONARIO.CD_ENTIDADE = ")));
                }

                if (filtro.cdDepartamento != "" && filtro.cdDepartamento != null)
                {
                    condicional.Append(String.Format(" AND ({0} = {1})", "TBL_DEPARTAMENTOS.CD_DEPARTAMENTO", SomenteCodigos(filtro.cdDepartamento).Replace(";", " OR TBL_DEPARTAMENTOS.CD_DEPARTAMENTO = ")));
                }

                if (filtro.cdResponsavel != "" && filtro.cdResponsavel != null)
                {
                    condicional.Append(String.Format(" AND ({0} = {1})", "TBL_CONTRATOS_GESTAO.CD_ENTIDADE_FUNCIONARIO", SomenteCodigos(filtro.cdResponsavel).Replace(";", " OR TBL_CONTRATOS_GESTAO.CD_ENTIDADE_FUNCIONARIO = ")));
                }

                // 1753-01-01 is the lowest SQL Server datetime, so earlier dates such as
                // DateTime.MinValue count as not given. The yyyyMMdd literal is read the same way
                // whatever the server's language setting.
                if (filtro.dtInicial != null && filtro.dtInicial > new DateTime(1753, 01, 01)) condicional.Append(string.Format(" AND {0} >= '{1}'", "TBL_TIMESHEET.DATA", filtro.dtInicial?.ToString("yyyyMMdd")));

                // The 23:59:59 suffix keeps entries logged during the final day, since DATA may
                // carry a time.
                if (filtro.dtFinal != null && filtro.dtFinal > new DateTime(1753, 01, 01)) condicional.Append(string.Format(" AND {0} <= '{1} 23:59:59'", "TBL_TIMESHEET.DATA", filtro.dtFinal?.ToString("yyyyMMdd")));

                // faturado 1 keeps only entries with X_FATURAR_HORAS = 1, 2 keeps only those with
                // 0, and any other value applies no filter.
                if (filtro.faturado == 1) condicional.Append(string.Format(" AND {0} = 1", "TBL_TIMESHEET.X_FATURAR_HORAS"));
                else if (filtro.faturado == 2) condicional.Append(string.Format(" AND {0} = 0", "TBL_TIMESHEET.X_FATURAR_HORAS"));

                // Clears only this user's earlier rows, before either branch inserts, so the
                // report holds just this run's results.
                repositorio.Query($"DELETE FROM TBL_REL_TIMESHEET WHERE CD_USUARIO = {codUsuario}");

                if(verificaHoras == 0)
                {
                    sql.Append("INSERT INTO TBL_REL_TIMESHEET (CD_USUARIO, CD_CONTRATO, NR_CONTRATO, CD_CLIENTE, DS_CLIENTE, DT_LANCAMENTO, CD_LANCAMENTO, CD_FUNCIONARIO, DS_FUNCIONARIO, VL_TOTAL_HORAS, ");
                    sql.Append("CD_HORAS, VL_HORAS, CD_HISTORICO, DS_HISTORICO, DS_HISTORICO_COMPLEMENTAR, X_ENVIAR_COMPLEMENTO, CD_DEPARTAMENTO, CD_SERVICO, CD_GERENTE, DS_GERENTE, HR_EXPEDIENTE, HR_TRABALHADAS, DS_HORAS) ");
                    sql.Append(string.Format("SELECT {0}, TBL_CONTRATOS_GESTAO.CD_CONTRATO, TBL_CONTRATOS_GESTAO.NR_CONTRATO, TBL_ENTIDADES.CD_ENTIDADE, TBL_ENTIDADES.DS_ENTIDADE, TBL_TIMESHEET.DATA, TBL_TIMESHEET.ID, ", codUsuario));
                    sql.Append("FUNCIONARIO.CD_ENTIDADE AS CD_FUNCIONARIO, FUNCIONARIO.DS_ENTIDADE AS DS_FUNCIONARIO, TBL_TIMESHEET.VL_TOTAL_HORAS, TBL_TIMESHEET.ID_CONTRATO_DETALHAMENTO_HORAS AS CD_HORAS, ");
                    sql.Append("TBL_TIMESHEET.VL_CONTRATO_DETALHAMENTO_HORAS AS VL_HORAS, TBL_TIMESHEET.ID_HISTORICO,TBL_TIMESHEET.DS_HISTORICO, TBL_TIMESHEET.DS_COMPLEMENTAR,TBL_TIMESHEET.X_ENVIAR_COMPLEMENTO, ");
                    sql.Append("FUNCIONARIO.CD_DEPARTAMENTO,TBL_CONTRATOS_GESTAO.CD_SERVICO, FUNCIONARIO.CD_GERENTE, GERENTE.DS_ENTIDADE, CONVERT(VARCHAR(10), FUNCIONARIO.NR_HORA_EXPEDIENTE) AS NR_HORA_EXPEDIENTE, ");
                    sql.Append("CONVERT(VARCHAR(10), VL_TOTAL_HORAS) AS VL_TOTAL_HORAS, TBL_TIMESHEET_HORAS_CONTRATO.DS_DESCRICAO ");
                    sql.Append("FROM TBL_TIMESHEET ");
                    sql.Append("LEFT JOIN TBL_ENTIDADES FUNCIONARIO ON FUNCIONARIO.CD_ENTIDADE = TBL_TIMESHEET.CD_FUNCIONARIO ");
                    sql.Append("LEFT JOIN TBL_CONTRATOS_GESTAO ON  TBL_CONTRATOS_GESTAO.CD_CONTRATO = TBL_TIMESHEET.CD_CONTRATO ");
                    sql.Append("LEFT JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_CONTRATOS_GESTAO.CD_ENTIDADE ");
                    sql.Append("LEFT JOIN TBL_DEPARTAMENTOS ON FUNCIONARIO.CD_DEPARTAMENTO = TBL_DEPARTAMENTOS.CD_DEPARTAMENTO ");
                    sql.Append("LEFT JOIN TBL_ENTIDADES GERENTE ON GERENTE.CD_ENTIDADE = FUNCIONARIO.CD_GERENTE ");
                    sql.Append("LEFT JOIN TBL_TIMESHEET_HORAS_CONTRATO ON  TBL_TIMESHEET_HORAS_CONTRATO.ID = TBL_TIMESHEET.ID_CONTRATO_DETALHAMENTO_HORAS ");

                    // condicional is always a constructed builder, so the WHERE clause is always
                    // appended; with no filters it reduces to "TBL_TIMESHEET.ID > 0".
                    if (condicional != null)
                    {
                        sql.Append("WHERE ");
                        sql.Append(" TBL_TIMESHEET.ID > 0 ");
                        sql.Append(condicional.ToString());
                    }

                    // The insert list and select list are matched by position, 23 columns each.
                    // VL_TOTAL_HORAS is selected twice: raw into VL_TOTAL_HORAS and converted to
                    // text into HR_TRABALHADAS.
                    repositorio.Query(sql.ToString());
                }
                else
                {
                    sql.Clear();
                    // HREXPEDIENTE is in minutes. Style 108 renders the workday as "hh:mi:ss", and
                    // VARCHAR(5) keeps "hh:mi". Only the two hour digits are used, times 60, so
                    // "08:30" gives 480.
                    sql.Append("SELECT TBL_ENTIDADES.CD_ENTIDADE AS CDFUNCIONARIO, TBL_ENTIDADES.DS_ENTIDADE AS DSFUNCIONARIO, TBL_ENTIDADES.CD_GERENTE, GERENTE.DS_ENTIDADE AS DSGERENTE, ");
                    sql.Append("(CONVERT(DECIMAL, LEFT(CONVERT(VARCHAR(5),TBL_ENTIDADES.NR_HORA_EXPEDIENTE,108), 2))) * 60 AS HREXPEDIENTE ");
                    sql.Append("FROM TBL_ENTIDADES ");
                    sql.Append("LEFT JOIN TBL_ENTIDADES GERENTE ON TBL_ENTIDADES.CD_GERENTE = GERENTE.CD_ENTIDADE ");
                    // Only active employees with a non-empty workday are considered.
                    sql.Append("WHERE TBL_ENTIDADES.X_FUNCIONARIO = 1 AND TBL_ENTIDADES.X_ATIVO = 1 AND TBL_ENTIDADES.NR_HORA_EXPEDIENTE > ''");
                    // Limits the list to employees with at least one timesheet entry that matches
                    // the same filters; the parenthesis opened here is closed at the end of the
                    // condicional text.
                    sql.Append("AND TBL_ENTIDADES.CD_ENTIDADE IN (SELECT DISTINCT CD_FUNCIONARIO FROM  TBL_TIMESHEET ");
                    sql.Append("LEFT JOIN TBL_ENTIDADES FUNCIONARIO ON FUNCIONARIO.CD_ENTIDADE = TBL_TIMESHEET.CD_FUNCIONARIO ");
                    sql.Append("LEFT JOIN TBL_CONTRATOS_GESTAO ON  TBL_CONTRATOS_GESTAO.CD_CONTRATO = TBL_TIMESHEET.CD_CONTRATO ");
                    sql.Append("LEFT JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_CONTRATOS_GESTAO.CD_ENTIDADE ");
                    sql.Append("LEFT JOIN TBL_DEPARTAMENTOS ON FUNCIONARIO.CD_DEPARTAMENTO = TBL_DEPARTAMENTOS.CD_DEPARTAMENTO ");
                    sql.Append("WHERE ");
                    sql.Append(" TBL_TIMESHEET.ID > 0 ");
                    sql.Append($"{condicional.ToString()})");

                    IList<RelFuncionarioTimeSheet> funcionarios = repositorio.BuscarTodosPorQuery<RelFuncionarioTimeSheet>(sql.ToString()).ToList();

                    foreach (var item in funcionarios)
                    {
                        StringBuilder sqlFunc = new StringBuilder();
                        // TOTALHORAS is the minutes logged per calendar day. Each entry adds its
                        // hours times 60 plus its minutes, so 02:15 and 03:50 give (2+3)*60 +
                        // (15+50) = 365.
                        sqlFunc.Append("SELECT SUM((CONVERT(DECIMAL, LEFT(CONVERT(VARCHAR(5),VL_TOTAL_HORAS,108), 2))) * 60) + SUM(CONVERT(DECIMAL, RIGHT(CONVERT(VARCHAR(5),VL_TOTAL_HORAS,108), 2))) AS TOTALHORAS, CAST(DATA AS DATE) AS DATA ");
                        sqlFunc.Append("FROM TBL_TIMESHEET ");
                        sqlFunc.Append("LEFT JOIN TBL_ENTIDADES FUNCIONARIO ON FUNCIONARIO.CD_ENTIDADE = TBL_TIMESHEET.CD_FUNCIONARIO ");
                        sqlFunc.Append("LEFT JOIN TBL_CONTRATOS_GESTAO ON  TBL_CONTRATOS_GESTAO.CD_CONTRATO = TBL_TIMESHEET.CD_CONTRATO ");
                        sqlFunc.Append("LEFT JOIN TBL_ENTIDADES ON TBL_ENTIDADES.CD_ENTIDADE = TBL_CONTRATOS_GESTAO.CD_ENTIDADE ");
                        sqlFunc.Append("LEFT JOIN TBL_DEPARTAMENTOS ON FUNCIONARIO.CD_DEPARTAMENTO = TBL_DEPARTAMENTOS.CD_DEPARTAMENTO ");
                        sqlFunc.Append("WHERE ");
                        // Fixes the query to this employee, then applies the same report filters.
                        sqlFunc.Append($"TBL_TIMESHEET.CD_FUNCIONARIO = {item.cdFuncionario} ");

                        if(condicional != null)
                        {
                            sqlFunc.Append(condicional.ToString());
                        }
                        
                        sqlFunc.Append("GROUP BY CAST(DATA AS DATE)");

                        IList<RelFuncionarioTimeSheet> tempoFunc = repositorio.BuscarTodosPorQuery<RelFuncionarioTimeSheet>(sqlFunc.ToString()).ToList();

                        // hrExpediente is in minutes, so 480 becomes 8 hours, formatted as
                        // "08:00:00".
                        var expediente = TimeSpan.FromHours(item.hrExpediente / 60d);
                        string hrExpediente = string.Format("{0:00}:{1:00}:{2:00}", expediente.TotalHours, expediente.Minutes, expediente.Seconds);
                        
                        // A date the filter treats as not given is taken from the employee's first or last timesheet day.
                        DateTime data = filtro.dtInicial > new DateTime(1753, 01, 01) ? filtro.dtInicial.Value : tempoFunc.Min(x => x.data);
                        // Counts the days between the two bounds; for the 1st to the 5th this is
                        // 4, so the loop writes 5 rows. Min and Max throw on an empty list, and
                        // the catch below passes that to the caller.
                        double numDiasDatas = ((filtro.dtFinal > new DateTime(1753, 01, 01) ? filtro.dtFinal.Value : tempoFunc.Max(x => x.data)) - data).TotalDays;

                        StringBuilder sb = new StringBuilder();

                        // One placeholder row per calendar day, with 00:00:00 worked and the whole
                        // workday as the difference, so days with no entries show the full workday
                        // missing.
                        for (int i = 0; i <= numDiasDatas; i++)
                        {
                            sb.Clear();
                            sb.Append("INSERT INTO TBL_REL_TIMESHEET (CD_USUARIO, CD_FUNCIONARIO,    DS_FUNCIONARIO,   CD_GERENTE,   DS_GERENTE,   HR_EXPEDIENTE,  HR_TRABALHADAS, DT_LANCAMENTO, HR_DIFERENCA) VALUES (");
                            // Single quotes in names are doubled so they stay inside the SQL
                            // string literals.
                            sb.Append($"                             {codUsuario},{item.cdFuncionario},'{item.dsFuncionario?.Replace("'", "''")}',{item.cdGerente},'{item.dsGerente?.Replace("'", "''")}','{hrExpediente}','00:00:00', '{data.ToString("yyyyMMdd")}','{hrExpediente}' )");                           

                            repositorio.Query(sb.ToString());

                            data = data.AddDays(1);
                        }



                        // Each day with logged time overwrites the placeholder row for that date.
                        foreach (var dados in tempoFunc)
                        {
                            var expedienteFunc = TimeSpan.FromHours(dados.totalHoras / 60d);
                            var expedienteFuncionario = TimeSpan.FromHours(item.hrExpediente / 60d);

                            data = Convert.ToDateTime(filtro.dtInicial);

                            // The int cast drops the fraction of TotalHours: 365 minutes is 6.083
                            // hours, giving "06:05:00".
                            string expedienteFuncFormatado = string.Format("{0:00}:{1:00}:{2:00}", (int)expedienteFunc.TotalHours, expedienteFunc.Minutes, expedienteFunc.Seconds);

                            StringBuilder sqlUp = new StringBuilder();

                            // Workday hours minus worked hours: 8 - 6.083 = 1.917, formatted as
                            // "01:55:00". Zero or negative differences, meaning a full day or
                            // more, are shown as "00:00:00".
                            double hrDiferenca = expedienteFuncionario.TotalHours - expedienteFunc.TotalHours;
                            TimeSpan newHrDiferenca = TimeSpan.FromHours(hrDiferenca);
                            string hrDiferencaFormatado = "";
                            if (hrDiferenca <= 0)
                            {
                                hrDiferencaFormatado = "00:00:00";
                            }
                            else
                            {
                                hrDiferencaFormatado = string.Format("{0:00}:{1:00}:{2:00}", (int)newHrDiferenca.TotalHours, newHrDiferenca.Minutes, newHrDiferenca.Seconds);
                            }

                            // With horaIncompleta set, days at or above the workday are removed
                            // from the report, and short days are updated. Placeholder days
                            // without entries stay as they are.
                            if (filtro.horaIncompleta > 0)
                            {
                                if (expedienteFunc.TotalHours < expedienteFuncionario.TotalHours)
                                {
                                    // Matches by user, employee and yyyyMMdd date, so only days
                                    // inside the placeholder range are changed.
                                    sqlUp.Append($"UPDATE TBL_REL_TIMESHEET SET HR_TRABALHADAS = '{expedienteFuncFormatado}', DT_LANCAMENTO = '{dados.data.ToString("yyyyMMdd")}', HR_DIFERENCA = '{hrDiferencaFormatado}' WHERE CD_USUARIO = {codUsuario} AND CD_FUNCIONARIO = {item.cdFuncionario} AND DT_LANCAMENTO = '{dados.data.ToString("yyyyMMdd")}'");
                                }
                                else
                                {
                                    sqlUp.Append($"DELETE FROM TBL_REL_TIMESHEET WHERE CD_USUARIO = {codUsuario} AND CD_FUNCIONARIO = {item.cdFuncionario} AND DT_LANCAMENTO = '{dados.data.ToString("yyyyMMdd")}'");
                                }                                                            
                            }
                            else
                            {
                                // Without horaIncompleta, every logged day is updated, including
                                // days at or over the workday.
                                sqlUp.Append($"UPDATE TBL_REL_TIMESHEET SET HR_TRABALHADAS = '{expedienteFuncFormatado}', DT_LANCAMENTO = '{dados.data.ToString("yyyyMMdd")}', HR_DIFERENCA = '{hrDiferencaFormatado}' WHERE CD_USUARIO = {codUsuario} AND CD_FUNCIONARIO = {item.cdFuncionario} AND DT_LANCAMENTO = '{dados.data.ToString("yyyyMMdd")}'");
                                
                            }

                            repositorio.Query(sqlUp.ToString());
                        }
                    }
                }
                
            }
            catch
            {
                // Rethrows with the original stack; this block adds no handling of its own.
                throw;
            }
            finally
            {
                // Runs on success and on failure, so the repository is released after any thrown
                // query.
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Splits on ';', trims each piece, keeps only pieces that parse as long, and rejoins them
        /// with ';'. " 3; abc;7 " becomes "3;7", and empty pieces are dropped. Callers check for
        /// null and empty strings before calling.
        /// </summary>
        private static string SomenteCodigos(string valores)
        {
            return string.Join(";", valores.Split(';').Select(v => v.Trim()).Where(v => { long codigo; return long.TryParse(v, out codigo); }));
        }
    }

}
