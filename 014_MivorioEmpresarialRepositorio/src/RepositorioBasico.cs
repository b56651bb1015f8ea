/*
 * Base class that passes generic read, insert, update, delete and raw-command calls to the
 * IRepositorioBase held in bcd. Subclasses also call bcd directly for their own queries.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.DBO;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Repositorio
{
    public abstract class RepositorioBasico
    {
        protected readonly IRepositorioBase bcd;
        protected RepositorioBasico(IRepositorioBase repositorioBase)
        {
            bcd = repositorioBase;
        }
        public T ObterEntidade<T>(int codigo)
        {
            return bcd.BuscarPorQueryGerador<T>(codigo);
        }

        public void ExecutarComando(string comandoSql)
        {
            bcd.ExecutarComando(comandoSql);
        }

        public IEnumerable<T> ObterEntidades<T>(string filtro)
        {
            return bcd.BuscarTodosPorQueryGerador<T>(filtro);
        }

        public T ObterEntidade<T>(string filtro)
        {
            return bcd.BuscarPorQueryGerador<T>(filtro);
        }

        public int CadastrarEntidade<T>(T entidade) where T : class
        {
            return bcd.InserirGerador(entidade);
        }

        /// <summary>
        /// The UPDATE text comes from GeradorSql.GerarSqlAlteracaoControles, built from the entity
        /// and filtro, and runs through bcd.Query. filtro defaults to empty.
        /// </summary>
        public void AtualizarEntidade<T>(T entidade, string filtro = "") where T : class
        {
            bcd.Query(new GeradorSql().GerarSqlAlteracaoControles(entidade, filtro));
        }

        public void ExcluirEntidade<T>(T entidade) where T : class
        {
            // An empty filter string is always passed to ExcluirGerador.
            bcd.ExcluirGerador(entidade, "");
        }
    }
}
