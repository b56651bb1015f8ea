using Newtonsoft.Json;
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
    /// Armazena as operações para situações de pedido na loja integrada.
    /// </summary>
    public class OperacoesSituacaoPedido : ApiBase, IOperacoesSituacaoPedido, IOperacao<Mivorio.Ecommerce.Entidades.SituacaoPedido>
    {
        #region Construtores
        /// <summary>
        /// Construir uma instância do tipo de operações de situação de pedido em loja integrada.
        /// </summary>
        /// <param name="chaveApi">Chave da loja a ser utilizada.</param>
        /// <param name="chaveAplicacao">Chave para autenticar a aplicação como valida perante a API.</param>
        public OperacoesSituacaoPedido(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao)
        {

        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Realizar a requisicao que retorna as situações de pedido cadastradas.
        /// </summary>
        List<SituacaoPedidoLojaIntegrada> RealizarRequisicaoPesquisarSituacoesPedidos()
        {
            // The multiple-result wrapper is unwrapped the same way as in the SEO operations.
            // DadosPesquisados is serialized back to text and read again as
            // SituacaoPedidoLojaIntegrada items.
            return JsonConvert.DeserializeObject<List<SituacaoPedidoLojaIntegrada>>(RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodasSituacoesPedido).DadosPesquisados.ToString());
        }
        #endregion

        #region Métodos Sobrescritos
        /// <summary>
        /// Retorna as URLs de requisição para uma determinada operação.
        /// </summary>
        /// <param name="dados">Dados de entrada da requisição.</param>
        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(object dados = null)
        {
            // The single lookup and the update both address "situacao/pedido/{code}". The lookup
            // takes the number directly, for example 7 gives "situacao/pedido/7". The update reads
            // CodigoPedido from a SituacaoPedidoLojaIntegrada. Any other type of data gives 0 in
            // the path.
            return new Dictionary<ServicosApi, string>() {
                { ServicosApi.ListaTodasSituacoesPedido, $"situacao" },
                { ServicosApi.PesquisaSituacaoPedido, $"situacao/pedido/{(dados is int || dados is long ? dados : 0)}" },
                { ServicosApi.AlteracaoSituacaoPedido, $"situacao/pedido/{(dados is SituacaoPedidoLojaIntegrada ? ((SituacaoPedidoLojaIntegrada)dados).CodigoPedido : 0)}" },
            };
        }
        /// <summary>
        /// Retorna um Dictionary com os metodos a serem utilizarem em cada tipo de requisicao.
        /// </summary>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao
        {
            // Every ServicosApi value used in the URL dictionary needs a matching HTTP method
            // here.
            get
            {
                // A fresh dictionary is built each time the property is read.
                return new Dictionary<ServicosApi, Method>()
                {
                    { ServicosApi.ListaTodasSituacoesPedido, Method.GET },
                    { ServicosApi.PesquisaSituacaoPedido , Method.GET }, 
                    { ServicosApi.AlteracaoSituacaoPedido , Method.PUT } 
                };
            }
        }
        /// <summary>
        /// Protege operações da classe base, recebe strings que definir mensagens personalizadas quando não for localizado.
        /// </summary>
        /// <param name="tipoServico">Operação que efetuou a requisição.</param>
        /// <param name="dados">Dados de entrada da requisição.</param>
        /// <returns>Mensagem customizada caso registro não seja localizado.</returns>
        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, object dados = null)
        {
            // Null means no custom not-found message, for lookups and for the list alike.
            return null;
        }
        #endregion

        #region Métodos Públicos
        /// <summary>
        /// NÃO UTIILIZADO POR SE TRATAR DE UMA INTEGRAÇÃO DE CONSULTA APENAS.
        /// </summary>
        /// <param name="itemAlterar">Item a ser alterado no destino.</param>
        /// <returns>Retorna o item alterado em caso de sucesso.</returns>
        public Mivorio.Ecommerce.Entidades.SituacaoPedido Alterar(Mivorio.Ecommerce.Entidades.SituacaoPedido itemAlterar)
        {
            // Calling this always throws NotImplementedException, even though the URL and PUT
            // method for AlteracaoSituacaoPedido are defined above.
            throw new NotImplementedException();
        }
        /// <summary>
        /// NÃO UTIILIZADO POR SE TRATAR DE UMA INTEGRAÇÃO DE CONSULTA APENAS.
        /// </summary>
        /// <param name="novoItem">Novo item a ser cadastrado no destino.</param>
        /// <returns>Retorna o item cadastrado em caso de sucesso.</returns>
        public Mivorio.Ecommerce.Entidades.SituacaoPedido Cadastrar(Mivorio.Ecommerce.Entidades.SituacaoPedido novoItem)
        {
            // Calling this always throws NotImplementedException. No create service is mapped.
            throw new NotImplementedException();
        }
        /// <summary>
        /// Retorna toda a lista de registros de situações de pedido.
        /// </summary>
        /// <returns>Retorna uma listagem de situações de pedidos contidas no WS de integração.</returns>
        public List<Mivorio.Ecommerce.Entidades.SituacaoPedido> ListarTodos()
        {
            // Each store record becomes one back-office SituacaoPedido, in the order the API
            // returned them.
            return RealizarRequisicaoPesquisarSituacoesPedidos().Select((x)=> { return Mapeador.Mapear<Mivorio.Ecommerce.Entidades.SituacaoPedido, SituacaoPedidoLojaIntegrada>(x); }).ToList();
        }
        /// <summary>
        /// Retorna um ítem específico com os seus dados atuais.
        /// </summary>
        /// <param name="codigoItem">Item a ser pesquisado</param>
        /// <returns>Situacao de pedido conforme mapeada.</returns>
        public Mivorio.Ecommerce.Entidades.SituacaoPedido ListarUnico(long codigoItem)
        {
            // codigoItem is a long, so the int/long check in RetornarUrlRequisicao places it in
            // the path instead of 0.
            return Mapeador.Mapear<Mivorio.Ecommerce.Entidades.SituacaoPedido, SituacaoPedidoLojaIntegrada>(RealizarRequisicaoRest<SituacaoPedidoLojaIntegrada>(ServicosApi.PesquisaSituacaoPedido,
                                                     dados: codigoItem));
        }
        #endregion
    }
}
