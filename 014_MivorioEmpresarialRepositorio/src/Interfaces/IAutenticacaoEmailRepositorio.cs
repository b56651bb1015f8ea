/*
 * Declares one lookup of an AutenticacaoEmail record keyed by an e-mail address string.
 */
using Mivorio.Empresarial.BD.Tabelas.Administracao.Email;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IAutenticacaoEmailRepositorio : IAbstractRepositorio,IAutoInjecao
    {
        AutenticacaoEmail ObterPorEmail(string email);
    }
}
