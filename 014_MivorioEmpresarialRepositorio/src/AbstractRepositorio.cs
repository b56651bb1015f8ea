/*
 * Base for table-specific repositories: it holds one database context, gives subclasses the table
 * for its type parameter, and passes insert, insert-or-update and delete calls for any entity type
 * to that context.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Administracao.AtualizacaoSistema;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio
{
    public abstract class AbstractRepositorio<T> : IAbstractRepositorio where T : class
    {
        protected readonly BancoContextoBase Contexto;

        /// <summary>
        /// Fetched from the context on each access rather than cached in a field.
        /// </summary>
        protected ITable<T> Tabela => Contexto.ObterTabela<T>();

        protected AbstractRepositorio(BancoContexto contexto) => Contexto = contexto;

        public void Inserir<Y>(Y entidade) where Y : class => Contexto.Inserir(entidade);

        public long InserirERetornarId<Y>(Y entidade) where Y : class => Contexto.InserirERetornarId(entidade);

        public long InserirAtualizar<Y>(Y entidade) where Y : class => Contexto.InserirOuAtualizarObjeto(entidade);

        public void Deletar<Y>(Y entidade) where Y : class => Contexto.Deletar(entidade);
    }


}
