/*
 * Reads and creates grades on a remote REST API, translating between the domain Grade and
 * GradeVariacao types and the API's own entities through Mapeador. Each public operation picks a
 * ServicosApi key and hands it, with an optional payload, to the inherited RealizarRequisicaoRest.
 * The class supplies that request machinery with a URL and an HTTP verb for each key. The URL
 * dictionary is rebuilt on every call so that ids can be taken from the payload.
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
using GradeLojaIntegrada = Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades.GradeLojaIntegrada;
using GradeVariacaoLojaIntegrada = Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades.GradeVariacaoLojaIntegrada;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Operacoes
{
    public class OperacoesGrade : ApiBase, IOperacoesGrade
    {
        public OperacoesGrade(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao)
        {

        }

        /// <summary>
        /// The list response is wrapped in RespostaPesquisaMultipla, so DadosPesquisados is turned
        /// back into JSON text and deserialized a second time into the typed grade list.
        /// </summary>
        private List<GradeLojaIntegrada> RealizarRequisicaoPesquisarGrades()
        {
            return
                JsonConvert.DeserializeObject<List<GradeLojaIntegrada>>(
                    RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodasGrades).DadosPesquisados
                        .ToString());
        }

        /// <summary>
        /// The payload fills in the ids in the paths. A boxed long or int becomes the id, and any
        /// other value, including null, gives 0. For example, a long 7 yields "grades/7/".
        /// </summary>
        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(object dados = null)
        {
            // For a variation, the grade id is taken from the variation's CodigoExternoGrade. A
            // value such as "/api/v1/grades/42/" gives "grade/42/variacao". If the pattern is
            // absent, the empty group makes Convert.ToInt32 throw a FormatException, and a payload
            // of another type gives id 0.
            return new Dictionary<ServicosApi, string>
            {
                {ServicosApi.PesquisaGrade, $"grades/{((dados as long?) ?? (dados as int?) ?? 0)}/"},
                {ServicosApi.ListaTodasGrades, $"grades/"},
                {ServicosApi.CadastroGrade, $"grades"},
                {
                    ServicosApi.CadastroVariacaoGrade,
                    $"grade/{(dados is GradeVariacaoLojaIntegrada ? System.Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(((GradeVariacaoLojaIntegrada)dados).CodigoExternoGrade, @"/api/v1/grades/(\d+)").Groups[1].Value) : 0)}/variacao"
                }
            };
        }

        /// <summary>
        /// Holds the HTTP verb for the same four services that have URLs above.
        /// </summary>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao => new Dictionary
            <ServicosApi, Method>
        {
            {ServicosApi.PesquisaGrade, Method.GET},
            {ServicosApi.ListaTodasGrades, Method.GET},
            {ServicosApi.CadastroGrade, Method.POST},
            {ServicosApi.CadastroVariacaoGrade, Method.POST}
        };

        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, object dados = null)
        {
            return null;
        }

        public Grade Alterar(Grade itemAlterar)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The domain grade is mapped to the API entity and sent as the POST body, and the created
        /// grade that comes back is mapped back to a Grade.
        /// </summary>
        public Grade Cadastrar(Grade novoItem)
        {
            return Mapeador.Mapear<Grade, GradeLojaIntegrada>(
                RealizarRequisicaoRest<GradeLojaIntegrada>(ServicosApi.CadastroGrade,
                    dados: Mapeador.Mapear<GradeLojaIntegrada, Grade>(novoItem)));
        }

        public List<Grade> ListarTodos()
        {
            return RealizarRequisicaoPesquisarGrades().Select(x => Mapeador.Mapear<Grade, GradeLojaIntegrada>(x))
                .ToList();
        }

        /// <summary>
        /// The id is passed as a boxed long, which is the case RetornarUrlRequisicao unboxes into
        /// "grades/{id}/".
        /// </summary>
        public Grade ListarUnico(long codigoItem)
        {
            return
                Mapeador.Mapear<Grade, GradeLojaIntegrada>(
                    RealizarRequisicaoRest<GradeLojaIntegrada>(ServicosApi.PesquisaGrade, dados: codigoItem));
        }

        /// <summary>
        /// The mapped variation is used both as the POST body and as the source of the grade id in
        /// its URL, so its CodigoExternoGrade must hold the grade's API path.
        /// </summary>
        public GradeVariacao CadastrarVariacaoGrade(GradeVariacao variacaoCadastrar)
        {
            return Mapeador.Mapear<GradeVariacao, GradeVariacaoLojaIntegrada>(
                RealizarRequisicaoRest<GradeVariacaoLojaIntegrada>(ServicosApi.CadastroVariacaoGrade,
                    dados: Mapeador.Mapear<GradeVariacaoLojaIntegrada, GradeVariacao>(variacaoCadastrar)));
        }
    }
}
