/*
 * Looks up the e-mail authentication record for an address through the base repository's table.
 */
using Mivorio.Empresarial.BD;
using System.Linq;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Email;
using LinqToDB;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class AutenticacaoEmailRepositorio : AbstractRepositorio<AutenticacaoEmail>, IAutenticacaoEmailRepositorio
    {
        public AutenticacaoEmailRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public AutenticacaoEmail ObterPorEmail(string email)
        {
            // Exact equality match that returns null when no row has this address, and the first
            // row found when several do.
            return Tabela.FirstOrDefault(a => a.Email == email);
        }
    }
}
