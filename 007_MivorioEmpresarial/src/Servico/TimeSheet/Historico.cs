/*
 * Loads, deletes and saves timesheet history records. Each method creates its own RepositorioBase
 * and disposes it in finally. Buscar adds user names through the inherited ObterJoinUsuario join.
 * Salvar inserts or updates according to the id and performs no duplicate check.
 */
using Mivorio.Empresarial.Dominio.Entidades.TimeSheet;
using Mivorio.Empresarial.Repositorio;
using System;
using HistoricoEntidade = Mivorio.Empresarial.Dominio.Entidades.TimeSheet.Historico;

namespace Mivorio.Empresarial.Servico.TimeSheet
{
    public class Historico : ServicoBase
    {
        public HistoricoEntidade Buscar(int id)
        {
            var repositorio = new RepositorioBase();

            try
            {
                // DS_USUARIOAT is an alias for the second user join's name column, which keeps it
                // apart from DS_USUARIO.
                return repositorio.BuscarComJoins<HistoricoEntidade>($"WHERE ID = {id}", ObterJoinUsuario("TBL_TIMESHEET_HISTORICO"), new[] { "TBL_TIMESHEET_HISTORICO.*", "TBL_USUARIOS.DS_USUARIO", "TBL_USUARIOSAT.DS_USUARIO AS DS_USUARIOAT" });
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
                // The delete entity carries only the id, and true is returned unless the
                // repository throws.
                repositorio.Excluir(new HistoricoEntidade { id = id });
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
        public bool Salvar(HistoricoEntidade historico)
        {
            var repositorio = new RepositorioBase();
            try
            {
                // A positive id means update, which sets only dtAtualizacao. Otherwise both
                // timestamps are set to the same instant before the insert.
                if (historico.id > 0)
                {
                    historico.dtAtualizacao = DateTime.Now;
                    repositorio.Atualizar(historico);
                }
                else
                {
                    historico.dtAtualizacao = historico.dtCadastro = DateTime.Now;
                    repositorio.Inserir(historico);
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
