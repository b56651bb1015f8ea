/*
 * Talks to the Loja Integrada REST API about orders: it fetches one order, pages through recently
 * updated orders, changes an order's status, updates shipment tracking and posts an invoice. Most
 * calls go through the base-class RealizarRequisicaoRest, which is steered by two overridden
 * tables keyed by ServicosApi: the HTTP verb for each service and its relative URL, built from the
 * dados object passed in. Replies arrive as Loja Integrada shapes and are turned into the shared
 * ecommerce entities with Mapeador. InserirNotaFiscal instead builds its own RestSharp request and
 * throws ApiLojaIntegradaExcecao on any reply that is not 200.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Mapper;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.EntidadesPadroes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Excecoes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Operacoes
{
    public class OperacoesPedido : ApiBase, IOperacoesPedido
    {
        /// <summary>
        /// Read on every access; when the UrlApiLojaIntegrada app setting is absent, the built-in
        /// default host is used. Only InserirNotaFiscal uses it.
        /// </summary>
        private static string Urlbase => System.Configuration.ConfigurationManager.AppSettings["UrlApiLojaIntegrada"] ?? "https://api.awsli.com.br/v1";

        #region [Construtor]

        public OperacoesPedido(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao)
        { }

        #endregion

        #region [Métodos Privados]

        private PedidoEcommerce ConverterPedidoPesquisaMultiplaParaPedido(PedidoPesquisaMultiplaLojaIntegrada pedido)
        {
            // The remaining fields are copied by Mapeador; only the customer is rebuilt by hand,
            // because the search result holds it as a resource path, not an object.
            var mapper = Mapeador.Mapear<PedidoEcommerce, PedidoPesquisaMultiplaLojaIntegrada>(pedido);
            mapper.Cliente = new Cliente()
            {
                CodigoExterno = Convert.ToInt32(new Regex(@"/api/v1/cliente/(\d+)").Match(pedido.CodigoCliente).Groups[1].Value)
            };

            return mapper;
        }

        private List<PedidoPesquisaMultiplaLojaIntegrada> RealizarRequisicaoListarMultiplos(string limitePesquisa, int? codigoSituacao = null, int offset = 0)
        {
            var parametros = new List<Tuple<string, string>>()
            {
                new Tuple<string, string>("limit", limitePesquisa.ToString()),
                new Tuple<string, string>("offset", offset.ToString())
            };

            // Limits the search to orders updated since midnight seven days before the current
            // local date, so older orders never appear in ListarMultiplos.
            parametros.Add(new Tuple<string, string>("since_atualizado", DateTime.Now.AddDays(-7).ToString("yyyy-MM-ddT00:00:00")));

            if (codigoSituacao != null)
                parametros.Add(new Tuple<string, string>("situacao_id", codigoSituacao.ToString()));

            // Only the DadosPesquisados part of the search reply is kept. It is turned back into
            // JSON text and deserialized as a list of search-result orders.
            dynamic pedidos = RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.PesquisaMultiplaPedido, parametros).DadosPesquisados.ToString();
            return JsonConvert.DeserializeObject<List<PedidoPesquisaMultiplaLojaIntegrada>>(pedidos);
        }

        #endregion Métodos Privados

        #region [Métodos Protegidos]

        /// <summary>
        /// A new table is built on each access, keyed by the same ServicosApi values as the URL
        /// table below.
        /// </summary>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao
        {
            get
            {
                return new Dictionary<ServicosApi, Method>()
                {
                    { ServicosApi.PesquisaPedido, Method.GET},
                    { ServicosApi.PesquisaMultiplaPedido, Method.GET},
                    { ServicosApi.AtualizacaoRastreamentoPedido, Method.PUT},
                    { ServicosApi.AlteracaoSituacaoPedido, Method.PUT},
                    { ServicosApi.AlteraNotaFiscalPedido, Method.POST}
                };
            }
        }

        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(object dados = null)
        {
            var urlBase = new Dictionary<ServicosApi, string>();

            // Each service's path is filled from dados only when dados has the expected type, and
            // 0 otherwise. ListarUnico passes a long, so order 123 becomes "pedido/123/".
            urlBase.Add(ServicosApi.PesquisaPedido, string.Format("pedido/{0}/", dados is long ? dados : 0));
            urlBase.Add(ServicosApi.PesquisaMultiplaPedido, "pedido/search/");
            // The tracking object's Codigo is the codigoEnvio given to AtualizarRastreamento, so
            // the PUT goes to that shipment, not to the order.
            urlBase.Add(ServicosApi.AtualizacaoRastreamentoPedido, string.Format("pedido_envio/{0}/", dados is RastreamentoPedidoLojaIntegrada ? ((dynamic)dados).Codigo : 0));
            urlBase.Add(ServicosApi.AlteracaoSituacaoPedido, string.Format("situacao/pedido/{0}", dados is SituacaoPedidoLojaIntegrada ? ((dynamic)dados).CodigoPedido : 0));
            urlBase.Add(ServicosApi.AlteraNotaFiscalPedido, "integration/pedido/nf");

            return urlBase;
        }

        /// <summary>
        /// Gives null for every service, so no service adds its own not-found text.
        /// </summary>
        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, object dados = null)
        {
            return null;
        }

        #endregion [Métodos Protegidos]

        #region [Métodos Públicos]

        public PedidoEcommerce Alterar(PedidoEcommerce itemAlterar)
        {
            throw new NotImplementedException();
        }

        public RastreamentoPedido AtualizarRastreamento(int codigoEnvio, string numeroObjeto)
        {
            var pedido = new RastreamentoPedidoLojaIntegrada()
            {
                Codigo = codigoEnvio,
                Objeto = numeroObjeto
            };

            // The same tracking object fills both the URL and the request data, and the reply is
            // read back as the same type before mapping.
            return Mapeador.Mapear<RastreamentoPedido, RastreamentoPedidoLojaIntegrada>(RealizarRequisicaoRest<RastreamentoPedidoLojaIntegrada>(ServicosApi.AtualizacaoRastreamentoPedido, dados: pedido));
        }

        public SituacaoPedido AlterarSituacao(long codigoPedido,string codigoNovaSituacao)
        {
            var situacaoPedido = new SituacaoPedidoLojaIntegrada() { CodigoPedido = codigoPedido, CodigoStatus = codigoNovaSituacao };
            // CodigoPedido selects the URL, and the object carrying CodigoStatus is passed as the
            // request data.
            return Mapeador.Mapear<SituacaoPedido, SituacaoPedidoLojaIntegrada>(RealizarRequisicaoRest<SituacaoPedidoLojaIntegrada>(ServicosApi.AlteracaoSituacaoPedido, dados: situacaoPedido));
        }

        public PedidoEcommerce Cadastrar(PedidoEcommerce novoItem)
        {
            throw new NotImplementedException();
        }

        public bool InserirNotaFiscal(NotaFiscal notaFiscal)
        {
            // Built directly with RestSharp rather than through RealizarRequisicaoRest. Both keys
            // travel as request parameters, next to the invoice fields.
            var client = new RestClient(Urlbase);
            var request = new RestRequest("integration/pedido/nf", Method.POST);

            request.AddParameter("Content-Type", "multipart/form-data", ParameterType.HttpHeader);
            request.AddParameter("cache-control", "no-cache", ParameterType.HttpHeader);
            request.AddParameter("account_key", _chaveApi);
            request.AddParameter("access_key", _chaveAplicacao);

            request.AddParameter("sale_number", notaFiscal.CodigoPedido);
            request.AddParameter("url", "https://lojaintegrada.docs.apiary.io/#reference/integracao-de-pedidos/novo-pedido/inserir-nota-fiscal");
            // The "s" format gives "yyyy-MM-ddTHH:mm:ss", and swapping T for a space yields
            // "yyyy-MM-dd HH:mm:ss".
            request.AddParameter("date", notaFiscal.DataNota.ToString("s").Replace("T", " "));
            request.AddParameter("invoice_number", notaFiscal.Numero);
            request.AddParameter("serie", notaFiscal.NumeroSerie);

            IRestResponse response = client.Execute(request);

            // Any status other than 200, including other 2xx codes, is treated as failure. The
            // body is read as an ErroLojaIntegrada and wrapped in the thrown exception.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                throw new ApiLojaIntegradaExcecao(JsonConvert.DeserializeObject<ErroLojaIntegrada>(response.Content));

            return true;
        }

        public List<PedidoEcommerce> ListarTodos()
        {
            throw new NotImplementedException();
        }

        public PedidoEcommerce ListarUnico(long codigoItem)
        {
            try
            {
                // The reply is read as dynamic and re-serialized, so it can be deserialized as
                // PedidoLojaIntegrada with its untyped Produto field.
                dynamic pedido = RealizarRequisicaoRest<dynamic>(ServicosApi.PesquisaPedido, dados: codigoItem);
                PedidoLojaIntegrada pedidoLi = JsonConvert.DeserializeObject<PedidoLojaIntegrada>(Convert.ToString(pedido));

                foreach (var item in pedidoLi.Itens)
                {
                    // An item whose product came back as a path string is replaced by a
                    // ProdutoLojaIntegrada. It keeps the path and the numeric code after
                    // "produto/". Items that already hold an object are left unchanged.
                    if ((item.Produto as string) != null)
                    {
                        var caminho = (string)item.Produto;
                        var codigo = ExtrairNumeroFinal(caminho, "produto");
                        item.Produto = new ProdutoLojaIntegrada()
                        {
                            Caminho = (string)item.Produto,
                            Codigo = codigo
                        };
                    }
                }

                return Mapeador.Mapear<PedidoEcommerce, PedidoLojaIntegrada>(pedidoLi);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as ExcecaoEcommerce carrying the order code and the
                // original message. This covers the request, deserialization and a path with no
                // product number.
                throw new ExcecaoEcommerce(Erro.ErroInternoApiOuDadosErrados, string.Format("Pedido: {0}", codigoItem) + " - Mensagem: " + ex.Message);
            }
        }

        long ExtrairNumeroFinal(string texto, string propriedade)
        {
            // Returns the digits after "propriedade/", so "produto" on ".../produto/987" gives
            // 987. Without a match the empty group makes long.Parse throw FormatException.
            return long.Parse(Regex.Match(texto, propriedade + @"/(\d+)").Groups[1].Value);
        }

        /// <summary>
        /// Realiza a pesquisa de pedidos por situação.
        /// </summary>
        /// <param name="limitePesquisa">Número máximo de resultados por página da paginação. Apenas valores inteiros são aceitos.</param>
        /// <param name="codigoSituacao">Apenas serão exibidos os pedidos que possuem a situação definida, utilizado para filtragem dos pedidos</param>
        /// <returns>Uma lista de pedidos do Ecommerce.</returns>
        public List<PedidoEcommerce> ListarMultiplos(string limitePesquisa, int? codigoSituacao = null)
        {
            var pedidos = new List<PedidoEcommerce>();
            var offset = 0;
            // Parsed once to compare batch sizes; a non-numeric value throws here before any
            // request is made. The string itself is still sent as the limit.
            var limite = int.Parse(limitePesquisa);

            while (true)
            {
                // Every batch repeats the same seven-day and status filters and moves only the
                // offset. With limit 50 and batches of 50, 50 and 12, the offsets are 0, 50 and
                // 100, and 112 orders are returned.
                var pedidosLote = RealizarRequisicaoListarMultiplos(limitePesquisa, codigoSituacao, offset)
                    .Select(x =>
                    {
                        return ConverterPedidoPesquisaMultiplaParaPedido(x);
                    }).ToList();

                pedidos.AddRange(pedidosLote);

                // Pages advance by the number of orders received, and the loop stops on an empty
                // batch or one with fewer orders than limitePesquisa.
                if (pedidosLote.Count == 0 || pedidosLote.Count < limite)
                    break;

                offset += pedidosLote.Count;
            }

            return pedidos;
        }

        #endregion
    }
}
