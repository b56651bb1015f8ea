/*
 * Read-only lookups for a branch (Filial) and its related records, each a single LINQ query over
 * the BancoContextoBase passed to the constructor. Branches are keyed by the pair of branch code
 * and company code, so every branch lookup filters on both, while company and series lookups use a
 * single code. Each method returns the first match, or null when nothing matches, and none of them
 * writes.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Cadastros
{
    public class BuscaFilialServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscaFilialServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public Filial BuscarFilial(int codigoFilial, int codigoEmpresa)
        {
            return _contexto.Filiais
                .Where(filial => filial.Codigo == codigoFilial
                       && filial.CodigoEmpresa == codigoEmpresa)
                .FirstOrDefault();
        }

        public Entidade BuscarEntidadeFilial(int codigoFilial, int codigoEmpresa)
        {
            // Inner join from the branch's CodigoEntidade to the entity's Codigo, then filter on
            // the branch keys; a branch whose entity code matches no entity gives null, the same
            // as a missing branch.
            return _contexto.Filiais
                .Join(
                    _contexto.Entidades,
                    filial => filial.CodigoEntidade,
                    entidade => entidade.Codigo,
                    (filial, entidade) => new { filial, entidade }
                )
                .Where(
                    joinResult => joinResult.filial.Codigo == codigoFilial
                    && joinResult.filial.CodigoEmpresa == codigoEmpresa
                )
                .Select(joinResult => joinResult.entidade)
                .FirstOrDefault();
        }

        /// <summary>
        /// The IBGE code of the state where the branch's entity is (the cUF of the electronic
        /// events); null when the branch, its entity or its city is missing.
        /// </summary>
        public int? BuscarCodigoIbgeUfEntidadeFilial(int codigoFilial, int codigoEmpresa)
        {
            // The select casts CodigoIbge to int? so that FirstOrDefault gives null when the inner
            // joins leave no row; without the cast an empty result would come back as 0, and
            // callers could not tell it from a real value.
            return (from filial in _contexto.Filiais
                    join entidade in _contexto.Entidades on filial.CodigoEntidade equals entidade.Codigo
                    join cidade in _contexto.Cidades on entidade.CodigoCidade equals cidade.Codigo
                    join estado in _contexto.Estados on cidade.CodigoEstado equals estado.Codigo
                    where filial.Codigo == codigoFilial && filial.CodigoEmpresa == codigoEmpresa
                    select (int?)estado.CodigoIbge).FirstOrDefault();
        }

        public ConfiguracaoEmpresaSped BuscarConfiguracaoEmpresaSped(int codigoFilial, int codigoEmpresa)
        {
            // The SPED configuration is keyed by the same branch and company pair as Filiais, so
            // it is found without loading the branch first.
            return _contexto.ConfiguracaoSped
                .Where(configuracaoSped => configuracaoSped.CodigoFilial == codigoFilial
                       && configuracaoSped.CodigoEmpresa == codigoEmpresa)
                .FirstOrDefault();
        }

        public Empresa BuscarEmpresa(int codigoEmpresa)
        {
            return _contexto.Empresas
                .Where(empresa => empresa.Codigo == codigoEmpresa)
                .FirstOrDefault();
        }

        public SerieNota BuscarSerieNota(int codigoSerie)
        {
            return _contexto.Series
                .Where(serie => serie.Codigo == codigoSerie)
                .FirstOrDefault();
        }
    }
}
