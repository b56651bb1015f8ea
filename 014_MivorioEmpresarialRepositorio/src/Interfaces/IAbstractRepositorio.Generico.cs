/*
 * Declares insert, update and delete operations for any reference-type entity.
 */
namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IAbstractRepositorio<T> where T : class
    {
        void Inserir(T entidade);
        void Atualizar(T entidade);
        void Deletar(T entidade);
    }
}
