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
    /// Armazena as operacoes para realizar SEO na loja integrada.
    /// </summary>
    public class OperacoesSeo : ApiBase, IOperacoesSeo, IOperacao<Mivorio.Ecommerce.Entidades.Seo>
    {
        #region Construtores
        /// <summary>
        /// Construir uma instância do tipo de operações de Seo em loja integrada.
        /// </summary>
        /// <param name="chaveApi">Chave da loja a ser utilizada.</param>
        /// <param name="chaveAplicacao">Chave para autenticar a aplicação como valida perante a API.</param>
        public OperacoesSeo(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao) { }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Realizar a requisicao que retorna os dados de SEO dos produtos cadastrados.
        /// </summary>
        List<SeoLojaIntegrada> RealizarRequisicaoPesquisarSEO()
        {
            // The list call returns a wrapper whose DadosPesquisados holds the raw JSON of the
            // records. It is turned back into text and deserialized a second time to get typed
            // SeoLojaIntegrada items.
            return JsonConvert.DeserializeObject<List<SeoLojaIntegrada>>(RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodosSEOs).DadosPesquisados.ToString());
        }
        #endregion

        #region Métodos Sobrescritos
        /// <summary>
        /// Retorna as URLs de requisição para uma determinada operação.
        /// </summary>
        /// <param name="dados">Dados de entrada da requisição.</param>
        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(object dados = null)
        {
            // The dictionary is rebuilt on every call from the given data, so every entry is
            // formatted each time, even the ones the current operation does not use. Example:
            // dados = 15L gives "seo/15". Data that is neither int nor long gives "seo/0".
            return new Dictionary<ServicosApi, string>() {
                { ServicosApi.PesquisaSEO, $"seo/{(dados is int || dados is long ? dados : 0)}" },
                { ServicosApi.ListaTodosSEOs, $"seo" },
                { ServicosApi.AlteracaoSEO, $"seo/{(dados is SeoLojaIntegrada ? ((SeoLojaIntegrada)dados).CodigoExterno : 0)}" },
            };
        }
        /// <summary>
        /// Retorna um Dictionary com os metodos a serem utilizarem em cada tipo de requisicao.
        /// </summary>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao
        {
            // The keys here must match the keys built in RetornarUrlRequisicao for each
            // ServicosApi value.
            get
            {
                // A new dictionary is returned on each read, so callers cannot change a shared
                // instance.
                return new Dictionary<ServicosApi, Method>()
                {
                    { ServicosApi.PesquisaSEO, Method.GET },
                    { ServicosApi.ListaTodosSEOs, Method.GET },
                    { ServicosApi.AlteracaoSEO, Method.PUT },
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
            // Returning null gives no custom not-found message for any operation.
            return null;
        }
        #endregion

        #region Métodos Públicos
        /// <summary>
        /// Realiza a alteração de um registro de SEO.
        /// </summary>
        /// <param name="itemAlterar">Item a ser alterado no destino.</param>
        /// <returns>Retorna o item alterado em caso de sucesso.</returns>
        public Mivorio.Ecommerce.Entidades.Seo Alterar(Mivorio.Ecommerce.Entidades.Seo itemAlterar)
        {
            // The entity is mapped to the store format first, because RetornarUrlRequisicao reads
            // CodigoExterno from a SeoLojaIntegrada to build the PUT path. The response is then
            // mapped back to the back-office entity.
            return Mapeador.Mapear<Mivorio.Ecommerce.Entidades.Seo, SeoLojaIntegrada>(RealizarRequisicaoRest<SeoLojaIntegrada>(ServicosApi.AlteracaoSEO,
                                             dados: Mapeador.Mapear<SeoLojaIntegrada, Mivorio.Ecommerce.Entidades.Seo>(itemAlterar)));
        }
        /// <summary>
        /// NÃO UTIILIZADO POR SE TRATAR DE UMA INTEGRAÇÃO DE CONSULTA APENAS.
        /// </summary>
        /// <param name="novoItem">Novo item a ser cadastrado no destino.</param>
        /// <returns>Retorna o item cadastrado em caso de sucesso.</returns>
        public Mivorio.Ecommerce.Entidades.Seo Cadastrar(Mivorio.Ecommerce.Entidades.Seo novoItem)
        {
            // Calling this always throws NotImplementedException.
            throw new NotImplementedException();
        }
        /// <summary>
        /// Retorna toda a lista de registros de SEO.
        /// </summary>
        /// <returns>Retorna a lista de SEOs contida no WS de integração.</returns>
        public List<Mivorio.Ecommerce.Entidades.Seo> ListarTodos()
        {
            // Each record is mapped one by one. An empty response gives an empty list.
            return RealizarRequisicaoPesquisarSEO().Select((x) => { return Mapeador.Mapear<Mivorio.Ecommerce.Entidades.Seo, SeoLojaIntegrada>(x); }).ToList();
        }
        /// <summary>
        /// Retorna um ítem específico com os seus dados atuais.
        /// </summary>
        /// <param name="codigoItem">Item a ser pesquisado</param>
        /// <returns>SEO conforme mapeada.</returns>
        public Mivorio.Ecommerce.Entidades.Seo ListarUnico(long codigoItem)
        {
            // The code is passed as a long so that the int/long check in RetornarUrlRequisicao
            // puts it in the path, for example "seo/42".
            return Mapeador.Mapear<Mivorio.Ecommerce.Entidades.Seo, SeoLojaIntegrada>(RealizarRequisicaoRest<SeoLojaIntegrada>(ServicosApi.PesquisaSEO,
                                             dados: codigoItem));
        }
        #endregion
    }
}
