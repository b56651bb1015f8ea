/*
 * Looks up a state either by its numeric code or by its abbreviation.
 */
using System.Linq;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class EstadoRepositorio : AbstractRepositorio<Estado>, IEstadoRepositorio
    {
        public EstadoRepositorio(BancoContexto contexto) : base(contexto)
        {
        }

        public Estado ObterPorId(int codigoEstado)
        {
            return Tabela.FirstOrDefault(x => x.Codigo == codigoEstado);
        }

        public Estado ObterPorUf(string uf)
        {
            // Unlike the city lookup, the abbreviation is compared as given, without upper-casing.
            // Null is returned when absent.
            return Tabela.FirstOrDefault(x => x.Uf == uf);
        }
    }
}
