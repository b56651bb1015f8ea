/*
 * Reads payment methods from the remote REST service and maps them to FormaPagamentoEcommerce,
 * using the same request pattern as the client and shipping operations. The class is internal, so
 * it is reachable only inside its assembly. Listing unwraps a RespostaPesquisaMultipla, a single
 * lookup asks for one record by code, and Alterar and Cadastrar throw NotSupportedException.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.EntidadesPadroes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using Mivorio.Mapper;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Operacoes
{
    internal class OperacoesFormaPagamento : ApiBase, IOperacoesFormaPagamento
    {
        public OperacoesFormaPagamento(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao) { }

        /// <summary>
        /// Parses in two stages: the wrapper's DadosPesquisados is serialized to text and then
        /// deserialized into FormaPagamentoLojaIntegrada items.
        /// </summary>
        private List<FormaPagamentoLojaIntegrada> RealizarRequisicaoPesquisarFormasPagamento()
        {
            return JsonConvert.DeserializeObject<List<FormaPagamentoLojaIntegrada>>(RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodasFormasPagamento).DadosPesquisados.ToString());
        }

        /// <summary>
        /// With dados = 7 the lookup path is "pagamento/7". When dados is null or of another type,
        /// the path falls back to "pagamento/0".
        /// </summary>
        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(object dados = null)
        {
            return new Dictionary<ServicosApi, string>()
            {
                { ServicosApi.ListaTodasFormasPagamento, "pagamento" },
                { ServicosApi.PesquisaFormaPagamento, $"pagamento/{(dados is int || dados is long ? dados : 0)}"},
            };
        }
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao
        {
            get
            {
                return new Dictionary<ServicosApi, Method>()
                {
                    { ServicosApi.ListaTodasFormasPagamento, Method.GET},
                    { ServicosApi.PesquisaFormaPagamento, Method.GET},
                };
            }
        }
        /// <summary>
        /// Returns null for every service, so no custom not-found text is supplied.
        /// </summary>
        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, object dados = null)
        {
            return null;
        }

        public FormaPagamentoEcommerce Alterar(FormaPagamentoEcommerce itemAlterar)
        {
            throw new NotSupportedException();
        }

        public FormaPagamentoEcommerce Cadastrar(FormaPagamentoEcommerce novoItem)
        {
            throw new NotSupportedException();
        }

        public List<FormaPagamentoEcommerce> ListarTodos()
        {
            return RealizarRequisicaoPesquisarFormasPagamento().Select(x => x.Mapear<FormaPagamentoEcommerce, FormaPagamentoLojaIntegrada>()).ToList();
        }

        /// <summary>
        /// codigoItem is passed as the third argument of RealizarRequisicaoRest, and the returned
        /// FormaPagamentoLojaIntegrada is mapped to FormaPagamentoEcommerce.
        /// </summary>
        public FormaPagamentoEcommerce ListarUnico(long codigoItem)
        {
            return RealizarRequisicaoRest<FormaPagamentoLojaIntegrada>(ServicosApi.PesquisaFormaPagamento, null, codigoItem).Mapear<FormaPagamentoEcommerce, FormaPagamentoLojaIntegrada>();
        }
    }
}
