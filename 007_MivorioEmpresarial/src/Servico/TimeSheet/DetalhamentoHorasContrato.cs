/*
 * Reads, saves, deletes and searches the hourly-rate detail rows of a contract. It also numbers
 * new items and checks the rule of one default rate per contract. Each method opens its own
 * RepositorioBase, runs one or two queries and disposes it in finally, so calls share no state.
 * BuscarProxItemContrato supplies a CD_ITEM for a new row, and validarHoraPadrao tells whether a
 * row may carry X_HORA_PADRAO = 1; both fit ahead of Salvar.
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
    public class DetalhamentoHorasContrato : ServicoBase
    {

        public ContratoDetalhamentoHoras Buscar (int id)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                // The column list names TBL_USUARIOS and TBL_USUARIOSAT, so the joins from
                // ObterJoinUsuario must provide those names. The second user name is aliased
                // DS_USUARIOAT so it does not collide with the first.
                return repositorioBase.BuscarComJoins<ContratoDetalhamentoHoras>($"WHERE ID = {id}", ObterJoinUsuario("TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS"), "TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.*", "TBL_USUARIOS.DS_USUARIO", "TBL_USUARIOSAT.DS_USUARIO AS DS_USUARIOAT");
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

        public bool Excluir(int id)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                // Only the id is filled in for the delete. The method returns true whenever no
                // exception is raised; any failure propagates to the caller.
                repositorioBase.Excluir<ContratoDetalhamentoHoras>(new ContratoDetalhamentoHoras { id = id });
                return true;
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

        public bool Salvar(ContratoDetalhamentoHoras detalhamentoHoras)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                // An id above zero means the row already exists and is updated, refreshing only
                // dtAtualizacao. Otherwise it is inserted with both timestamps. The two
                // DateTime.Now reads can differ by a few ticks.
                if (detalhamentoHoras.id > 0)
                {
                    detalhamentoHoras.dtAtualizacao = DateTime.Now;
                    repositorioBase.Atualizar(detalhamentoHoras);
                }
                else
                {
                    detalhamentoHoras.dtAtualizacao = DateTime.Now;
                    detalhamentoHoras.dtCadastro = DateTime.Now;
                    repositorioBase.Inserir(detalhamentoHoras);
                }

                return true;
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

        public ContratoDetalhamentoHoras BuscarPorIDContratoHoraPadrao(int idContrato)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                // Only ID_HORAS_CONTRATO is selected, so that is the only value of the result
                // meant to be read. It is the hours type flagged as this contract's default.
                return repositorioBase.BuscarComJoins<ContratoDetalhamentoHoras>($"WHERE ID_CONTRATO = {idContrato} AND X_HORA_PADRAO = 1", null, "ID_HORAS_CONTRATO");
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

        public int BuscarProxItemContrato(int idContrato)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                var qtdeItensContrato = repositorioBase.BuscarPorQuery<int>($"SELECT COUNT(ID) AS ID FROM TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS WHERE ID_CONTRATO = {idContrato}");
                // The count comes first because MAX over no rows gives NULL rather than a number.
                // With no rows the method returns 1. With existing items 1, 2 and 5 it returns 6,
                // because it uses the highest item rather than the count.
                if (qtdeItensContrato == 0)
                    return qtdeItensContrato + 1;
                else
                    return repositorioBase.BuscarPorQuery<int>($"SELECT MAX(CD_ITEM) + 1 AS CD_ITEM FROM TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS WHERE ID_CONTRATO = {idContrato}");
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

        public IEnumerable<ContratoDetalhamentoHoras> BuscarDetalhamentoHoras(int idContrato)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                StringBuilder query = new StringBuilder();

                // DS_DESCRICAO and DT_CADASTRO are aliased DSHORASCONTRATO and DTCADASTRO to match
                // the entity's mapping. The LEFT JOIN keeps detail rows whose hours type has no
                // match; their description is null.
                query.Append("SELECT TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.ID, TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.CD_ITEM, TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.ID_HORAS_CONTRATO, TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.VL_HORA, TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.X_HORA_PADRAO, TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.ID_CONTRATO, TBL_TIMESHEET_HORAS_CONTRATO.DS_DESCRICAO AS DSHORASCONTRATO, TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.DT_CADASTRO AS DTCADASTRO ");
                query.Append("FROM TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS ");
                query.Append("LEFT JOIN TBL_TIMESHEET_HORAS_CONTRATO ON TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.ID_HORAS_CONTRATO = TBL_TIMESHEET_HORAS_CONTRATO.ID ");
                query.Append($"WHERE ID_CONTRATO = {idContrato}");

                return repositorioBase.BuscarTodosPorQuery<ContratoDetalhamentoHoras>(query.ToString());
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

        public bool validarHoraPadrao(int idContrato, int idDetalhamento)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                // This looks for any other row of the same contract (ID differs from
                // idDetalhamento) already flagged as default. Example: contract 7 has row 3
                // flagged. Checking row 3 finds nothing else and returns true, while checking row
                // 4 finds row 3 and returns false. A new row passes its unsaved id, which excludes
                // nothing.
                var retorno = repositorioBase.BuscarPorQuery<int>($"SELECT X_HORA_PADRAO FROM TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS WHERE ID_CONTRATO = {idContrato} AND ID <> {idDetalhamento} AND X_HORA_PADRAO = 1");
                if (retorno == 1)
                    return false;

                return true;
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

        public decimal buscarValorHora(int idHoras, int idContrato)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                // This gives the hourly rate set for one hours type within one contract.
                return repositorioBase.BuscarPorQuery<decimal>($"SELECT VL_HORA FROM TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS WHERE ID_HORAS_CONTRATO = {idHoras} AND ID_CONTRATO = {idContrato} ");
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

        public IEnumerable<T> Pesquisar<T>(string filtro, string[] colunas)
        {
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                StringBuilder query = new StringBuilder();
                // The INNER JOIN drops detail rows with no matching hours type. The selected ID,
                // DS_DESCRICAO and VL_HORA are what T receives.
                query.Append("SELECT TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.ID, DS_DESCRICAO, VL_HORA FROM TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS ");
                query.Append("INNER JOIN TBL_TIMESHEET_HORAS_CONTRATO ON TBL_TIMESHEET_HORAS_CONTRATO.ID = TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.ID_HORAS_CONTRATO ");
                // No condition follows the filter, so an empty filter returns every joined row. A
                // non-empty filter must start with WHERE.
                query.Append(filtro);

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
