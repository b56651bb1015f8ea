/*
 * Generic write contract that every other interface shown here extends; each method accepts any
 * class type, and value types are rejected at compile time.
 */
using System;
using System.Linq.Expressions;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IAbstractRepositorio
    {
        void Inserir<Y>(Y entidade) where Y : class;
        /// <summary>
        /// Returns the new record's id as a 64-bit integer, as InserirAtualizar also does.
        /// </summary>
        Int64 InserirERetornarId<Y>(Y entidade) where Y : class;
        Int64 InserirAtualizar<Y>(Y entidade) where Y : class;
        void Deletar<Y>(Y entidade) where Y : class;
    }
}
