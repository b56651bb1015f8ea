/*
 * Finds a city by its name together with its state's abbreviation, joining the city table to the
 * state table on the state code.
 */
using System.Linq;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class CidadeRepositorio : AbstractRepositorio<Cidade>, ICidadeRepositorio
    {
        public CidadeRepositorio(BancoContexto contexto)
            : base(contexto)
        {
        }

        public Cidade ObterPorNomeUf(string nomeCidade, string uf)
        {
            // Both sides are upper-cased, so matching ignores case: name "abc" with uf "xy" finds
            // a row stored as "Abc" in state "XY". Null is returned when nothing matches.
            return
                Tabela.Join(Contexto.ObterTabela<Estado>(), cidade => cidade.CodigoEstado, estado => estado.Codigo,
                        (cidade, estado) => new {cidade, estado})
                    .Where(h => h.cidade.Nome.ToUpper() == nomeCidade.ToUpper() && h.estado.Uf.ToUpper() == uf.ToUpper())
                    .Select(h => h.cidade)
                    .FirstOrDefault();
        }
    }
}
