using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.EntidadesPadroes;
using Mivorio.Mapper;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Operacoes
{
    /// <summary>
    /// Realização de operações de busca do histórico de situação do pedido
    /// </summary>
    public class OperacoesHistoricoSituacaoPedido : ApiBase, IOperacoesHistoricoPedido
    {
        #region Construtor

        /// <summary>
        /// Construtor padrão 
        /// </summary>
        public OperacoesHistoricoSituacaoPedido(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao) { }

        #endregion

        #region Requisições privadas

        /// <summary>
        /// Fará uma requisição para pesquisa do historicos do pedido de acordo com a url e método
        /// </summary>
        /// <returns></returns>
        private List<HistoricoSituacaoPedidoLojaIntegrada> RealizarRequisicaoPesquisarHistoricosPedidos()
        {
            return JsonConvert.DeserializeObject<List<HistoricoSituacaoPedidoLojaIntegrada>>(RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodosHitoricosPedidos)
                                                                .DadosPesquisados.ToString());
        }

        /// <summary>
        /// Fará uma requisição para pesquisa do historico do pedido de acordo com a url e método
        /// </summary>
        /// <returns></returns>
        private List<HistoricoSituacaoPedidoLojaIntegrada> RealizarRequisicaoPesquisarHistoricosPedidos(long codigoItem)
        {
            // The order number goes both as the "numero" query parameter and as the extra argument
            // to RealizarRequisicaoRest; the search URL built in RetornarUrlRequisicao ignores
            // dados, so the filter travels only in the query string.
            return JsonConvert.DeserializeObject<List<HistoricoSituacaoPedidoLojaIntegrada>>(
                    RealizarRequisicaoRest<RespostaPesquisaMultipla>(
                        ServicosApi.PesquisaHistoricoPedido,
                        new List<Tuple<string, string>> { new Tuple<string, string>("numero", codigoItem.ToString()) },
                        codigoItem).DadosPesquisados.ToString());
        }

        #endregion

        #region Métodos de  configuração

        /// <summary>
        /// Retornar as urls para requisições das apis
        /// </summary>
        /// <param name="dados"></param>
        /// <returns></returns>
        protected override Dictionary<ServicosApi, String> RetornarUrlRequisicao(dynamic dados = null)
        {
            // Both entries are relative to the base address held by ApiBase; the search path ends
            // in a slash and takes no id, unlike the marca lookup, which puts the code in the
            // path.
            return new Dictionary<ServicosApi, string>
            {
                //Pedido
                { ServicosApi.ListaTodosHitoricosPedidos,  "situacao_historico" },
                { ServicosApi.PesquisaHistoricoPedido, "situacao_historico/search/" }
            };
        }

        /// <summary>
        /// Método para retornar os métodos do rest para os devidos tipos
        /// </summary>
        /// <returns></returns>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao
        {
            get
            {
                return new Dictionary<ServicosApi, Method>
                {
                    { ServicosApi.ListaTodosHitoricosPedidos, Method.GET },
                    { ServicosApi.PesquisaHistoricoPedido, Method.GET }
                };
            }
        }

        /// <summary>
        /// Retornar uma mensagem de não localizado. Caso retorne null, usara a enumDescription do ServicosApi
        /// </summary>
        /// <param name="tipoServico"></param>
        /// <returns></returns>
        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, dynamic dados = null)
        {
            // Returning null makes the base class use the enum description of the ServicosApi as
            // the not-found message.
            return null;
        }
        #endregion

        #region Métodos Serviços

        /// <summary>
        /// Listar todos os históricos dos pedidos
        /// </summary>
        /// <returns></returns>
        public List<HistoricoSituacaoPedido> ListarTodos()
        {
            //Retorna os hitorico dos pedidos
            IEnumerable<HistoricoSituacaoPedido> retorno = RealizarRequisicaoPesquisarHistoricosPedidos()
                                                                   .Select(x => Mapeador.Mapear<HistoricoSituacaoPedido, HistoricoSituacaoPedidoLojaIntegrada>(x))
                                                                   .ToList();

            // The query is already materialised by the earlier ToList, so this second ToList only
            // converts the IEnumerable variable back to List, copying the list once more.
            return retorno.ToList();
        }

        /// <summary>
        /// Listar um unico histórico de pedido
        /// </summary>
        /// <param name="codigoItem"></param>
        /// <returns></returns>
        public HistoricoSituacaoPedido ListarUnico(long codigoItem)
        {
            // The search can return several histories for the same order number; only the first
            // mapped entry is kept, and an empty result gives null rather than an exception.
            return RealizarRequisicaoPesquisarHistoricosPedidos(codigoItem).Select(x => Mapeador.Mapear<HistoricoSituacaoPedido, HistoricoSituacaoPedidoLojaIntegrada>(x)).FirstOrDefault();
        }

        #endregion
    }
}
