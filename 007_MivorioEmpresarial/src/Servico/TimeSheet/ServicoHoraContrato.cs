/*
 * Searches contract-hours rows, optionally restricting them to those linked to one contract. A
 * dash after the filter's last AND marks a contract id, which becomes an IN subquery over the
 * contract detail table. Without that marker, the filter is appended unchanged.
 */
using Mivorio.Empresarial.Dominio.Entidades.TimeSheet;
using Mivorio.Empresarial.Dominio.ObjetosDeValor;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Servico.TimeSheet
{
    public class ServicoHoraContrato : ServicoBase
    {
        public IEnumerable<T> Pesquisar<T>(string filtro, string[] colunas)
        {
            var repositorio = new RepositorioBase();
            try
            {
                StringBuilder sql = new StringBuilder();

                sql.Append("SELECT ID, DS_DESCRICAO, VL_HORAS, NR_FATURAR_HORAS FROM TBL_TIMESHEET_HORAS_CONTRATO  ");

                // The search is ordinal, so only uppercase AND is found, and the last occurrence
                // is the one used.
                int posicaoAnd = filtro.LastIndexOf("AND", StringComparison.Ordinal);
                // Example: "WHERE DS_DESCRICAO LIKE '%a%' AND -15" keeps "WHERE DS_DESCRICAO LIKE
                // '%a%' " and adds an ID IN subquery with ID_CONTRATO =  15, because Replace turns
                // the dash into a space.
                if (filtro.Contains("-") && posicaoAnd >= 0 && filtro.Substring(posicaoAnd + 3).TrimStart().StartsWith("-", StringComparison.Ordinal))
                {
                    string filtroFixo = filtro.Substring(0, posicaoAnd);
                    string filtroSegundo = filtro.Substring(posicaoAnd + 3);
                    sql.Append(filtroFixo);
                    sql.Append($" AND ID IN (SELECT ID_HORAS_CONTRATO FROM TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS WHERE ID_CONTRATO = {filtroSegundo.Replace('-', ' ')}) ");
                }
                else
                {
                    sql.Append(filtro);
                }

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
    }
}
