/*
 * Manages contract-hours records, each holding a description and an hourly value. As in the other
 * services, every method opens a RepositorioBase, makes one call and disposes it in finally.
 * Buscar joins the user tables for user names, and Salvar inserts or updates by id.
 * buscarValorHora reads one value by id, and Pesquisar appends a caller-built filter to a fixed
 * column list.
 */
using Mivorio.Empresarial.Dominio.Entidades.TimeSheet;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HorasContratoEntidade = Mivorio.Empresarial.Dominio.Entidades.TimeSheet.HorasContrato;

namespace Mivorio.Empresarial.Servico.TimeSheet
{
    public class HorasContrato : ServicoBase
    {
        public HorasContratoEntidade Buscar(int id)
        {
            var repositorio = new RepositorioBase();

            try
            {
                // The second user join's name column is aliased as DS_USUARIOAT so that it does
                // not collide with DS_USUARIO.
                return repositorio.BuscarComJoins<HorasContratoEntidade>($"WHERE ID = {id}", ObterJoinUsuario("TBL_TIMESHEET_HORAS_CONTRATO"), new[] { "TBL_TIMESHEET_HORAS_CONTRATO.*", "TBL_USUARIOS.DS_USUARIO", "TBL_USUARIOSAT.DS_USUARIO AS DS_USUARIOAT" });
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
        public bool Excluir(int id)
        {
            var repositorio = new RepositorioBase();
            try
            {
                // Only the id is populated for the delete, and the method returns true unless an
                // exception propagates.
                repositorio.Excluir(new HorasContratoEntidade { id = id });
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
        public bool Salvar(HorasContratoEntidade horasContrato)
        {
            var repositorio = new RepositorioBase();
            try
            {
                // An id above zero updates and refreshes only dtAtualizacao; otherwise creation
                // and update times are set to the same instant and the record is inserted.
                if (horasContrato.id > 0)
                {
                    horasContrato.dtAtualizacao = DateTime.Now;
                    repositorio.Atualizar(horasContrato);
                }
                else
                {
                    horasContrato.dtAtualizacao = horasContrato.dtCadastro = DateTime.Now;
                    repositorio.Inserir(horasContrato);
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

        public decimal buscarValorHora(int id)
        {
            var repositorio = new RepositorioBase();

            try
            {
                // A single-value query that returns the VL_HORAS column of the row with the given
                // id, typed as decimal.
                return repositorio.BuscarPorQuery<decimal>($"SELECT VL_HORAS FROM TBL_TIMESHEET_HORAS_CONTRATO WHERE ID = {id}");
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

                // The filtro text follows the table name directly, so it must be empty or start
                // with WHERE; the result rows map to T by column name.
                sql.Append("SELECT TBL_TIMESHEET_HORAS_CONTRATO.ID, DS_DESCRICAO, VL_HORAS FROM TBL_TIMESHEET_HORAS_CONTRATO ");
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
    }
}
