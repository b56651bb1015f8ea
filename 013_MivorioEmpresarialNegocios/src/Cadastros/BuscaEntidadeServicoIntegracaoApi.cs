/*
 * Adds to the entity lookup service reads over the shared context _contexto: the state of a city,
 * and the lists of clients or carriers for the integration API. The two list methods differ only
 * in the filter they pass to BuscarEntidadesIntegracaoApi. That method loads the entities with
 * their cities, narrows them by update date and optionally by the active flag, then fetches each
 * entity's segment and classification before PopularBuscarTodasEntidadesApi builds each result.
 */
namespace Mivorio.Empresarial.Negocios.Cadastros
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using LinqToDB;
    using Mivorio.Empresarial.BD.Tabelas;
    using Mivorio.Empresarial.BD.Tabelas.MercosMobile;

    public partial class BuscaEntidadeServico
    {
        /// <summary>
        /// The state of the city; null when the city or its state is missing.
        /// </summary>
        public Estado BuscarEstadoPorCodigoCidade(int codigoCidade)
        {
            // An inner join, so a city whose state code matches no state yields no row, and
            // FirstOrDefault returns null instead of throwing.
            return (from cidade in _contexto.Cidades
                    join estado in _contexto.Estados on cidade.CodigoEstado equals estado.Codigo
                    where cidade.Codigo == codigoCidade
                    select estado).FirstOrDefault();
        }

        /// <summary>
        /// The entities sent to the sales-force platform (EntidadeApi): clients or carriers changed
        /// since the system's start date, with their city, segment and tax classification.
        /// </summary>
        private List<EntidadeApi> BuscarTodasEntidadesIntegracaoApi(int codigoFilial, DateTime dataInicialSistema, bool filtrarApenasAtivos)
        {
            return BuscarEntidadesIntegracaoApi(codigoFilial, dataInicialSistema, filtrarApenasAtivos, entidade => entidade.Cliente);
        }

        private List<EntidadeApi> BuscarTodasEntidadesTransportadorasIntegracaoApi(int codigoFilial, DateTime dataInicialSistema, bool filtrarApenasAtivos)
        {
            // The same query as for clients, with the carrier flag as the filter.
            return BuscarEntidadesIntegracaoApi(codigoFilial, dataInicialSistema, filtrarApenasAtivos, entidade => entidade.Transportador);
        }

        private List<EntidadeApi> BuscarEntidadesIntegracaoApi(int codigoFilial, DateTime dataInicialSistema, bool filtrarApenasAtivos, Expression<Func<Entidade, bool>> tipoEntidade)
        {
            // LoadWith brings each entity's cities in the same query. The filter comes as an
            // expression tree, so it runs in the database and not in memory.
            var entidades = _contexto.Entidades.LoadWith(x => x.Cidades).Where(tipoEntidade).Where(x => x.DataAtualizacao >= dataInicialSistema);
            // When false, inactive entities updated since the start date are kept as well.
            if (filtrarApenasAtivos)
                entidades = entidades.Where(x => x.Ativo);

            // ToList runs the entity query first. Then each entity costs two more queries: the
            // branch's non-deleted segment for the entity's group, and the classification text. So
            // 50 entities make 100 extra round trips, and either value is null when nothing
            // matches.
            return entidades.ToList().Select(entidade => PopularBuscarTodasEntidadesApi(entidade,
                _contexto.ClienteSegmentosIntegracaoApi.FirstOrDefault(x => x.CodigoFilial == codigoFilial && !x.Excluido && x.CodigoGrupoEntidade == entidade.CodigoGrupo),
                entidade.Cidades,
                _contexto.EntidadesClassificacao.Where(x => x.Codigo == entidade.CodigoClassificacao).Select(x => x.Classificacao).FirstOrDefault())).ToList();
        }
    }
}
