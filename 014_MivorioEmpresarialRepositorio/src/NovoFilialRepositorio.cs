/*
 * Finds a branch record by its code through the base repository's table.
 */
using Mivorio.Empresarial.BD;
using System.Linq;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class NovoFilialRepositorio : AbstractRepositorio<Filial>, INovoFilialRepositorio
    {
        public NovoFilialRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public Filial ObterPorId(int codigoFilial)
        {
            // Returns null when the code is unknown.
            return Tabela.FirstOrDefault(x => x.Codigo == codigoFilial);
        }
    }
}
