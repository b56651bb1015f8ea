/*
 * Declares MaterialNbs lookups, either by integer id or by an NBS number string.
 */
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IMaterialNbsRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        MaterialNbs ObterPorId(int id);
        MaterialNbs ObterPorNumeroNbs(string numeroNbs);
    }
}
