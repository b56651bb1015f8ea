/*
 * Reads product groups from a remote REST API and maps them to the domain Grupo type through
 * Mapeador. Only listing all groups and fetching one by id are wired up. Each one chooses a
 * ServicosApi key, and this class supplies the URL and HTTP verb for that key to the inherited
 * RealizarRequisicaoRest.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.EntidadesPadroes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using Mivorio.Mapper;
using RestSharp;
using GrupoLojaIntegrada = Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades.GrupoLojaIntegrada;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Operacoes
{
    public class OperacoesGrupo : ApiBase, IOperacoesGrupo
    {
        public OperacoesGrupo(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao)
        {

        }

        /// <summary>
        /// The group list arrives inside RespostaPesquisaMultipla, so its DadosPesquisados is
        /// serialized to text and deserialized again as a typed list.
        /// </summary>
        private List<GrupoLojaIntegrada> RealizarRequisicaoPesquisarGrupos()
        {
            return
                JsonConvert.DeserializeObject<List<GrupoLojaIntegrada>>(
                    RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodosGrupos).DadosPesquisados
                        .ToString());
        }

        /// <summary>
        /// Only the two read services have URLs. The lookup id comes from a boxed long or int
        /// payload, and anything else, null included, yields "grupo/0". Unlike the grade paths,
        /// neither path ends in a slash.
        /// </summary>
        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(object dados = null)
        {
            return new Dictionary<ServicosApi, string>
            {
                { ServicosApi.ListaTodosGrupos, "grupo"},
                { ServicosApi.PesquisaGrupo, $"grupo/{((dados as long?) ?? (dados as int?) ?? 0)}" }
            };
        }

        /// <summary>
        /// Both supported services are plain GET requests.
        /// </summary>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao => new Dictionary
            <ServicosApi, Method>
        {
            {ServicosApi.ListaTodosGrupos, Method.GET},
            {ServicosApi.PesquisaGrupo, Method.GET}
        };

        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, object dados = null)
        {
            return null;
        }

        public Grupo Alterar(Grupo itemAlterar)
        {
            throw new System.NotImplementedException();
        }

        public Grupo Cadastrar(Grupo novoItem)
        {
            throw new System.NotImplementedException();
        }

        public List<Grupo> ListarTodos()
        {
            // Each API group is mapped one by one into a domain Grupo, and the API's order is
            // kept.
            return RealizarRequisicaoPesquisarGrupos().Select(x => Mapeador.Mapear<Grupo, GrupoLojaIntegrada>(x))
                .ToList();
        }

        /// <summary>
        /// The long id is boxed as the payload, and RetornarUrlRequisicao turns it into
        /// "grupo/{id}".
        /// </summary>
        public Grupo ListarUnico(long codigoItem)
        {
            return
                Mapeador.Mapear<Grupo, GrupoLojaIntegrada>(
                    RealizarRequisicaoRest<GrupoLojaIntegrada>(ServicosApi.PesquisaGrupo, dados: codigoItem));
        }
    }
}
