/*
 * Adapts the Loja Integrada category endpoints to the domain `Categoria` type, with list, fetch,
 * create and update operations. Outgoing `Categoria` objects are mapped to
 * `CategoriaLojaIntegrada` and passed as `dados`. The URL map reads `CodigoExterno` from `dados`
 * for the single-item paths. Each response is mapped back to `Categoria`.
 */
using Newtonsoft.Json;

using Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.EntidadesPadroes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;

using RestSharp;

using System.Collections.Generic;
using System.Linq;

using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Mapper;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Operacoes
{
    internal class OperacoesCategoria : ApiBase, IOperacoesCategoria
    {
        #region Construtor

        public OperacoesCategoria(string chaveApi, string chaveAplicacao)
            : base(chaveApi, chaveAplicacao)
        {
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Realiza a pesquisa de todas as categorias
        /// </summary>
        /// <returns>Lista contendo todas as categorias cadastradas</returns>
        List<CategoriaLojaIntegrada> RealizarRequisicaoPesquisarCategorias()
        {
            // The dynamic `DadosPesquisados` payload is turned back into a string and deserialized
            // into typed categories.
            dynamic resultado = RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodasCategorias).DadosPesquisados;

            return JsonConvert.DeserializeObject<List<CategoriaLojaIntegrada>>(resultado.ToString());
        }

        #endregion

        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(dynamic dados = null)
        {
            // The whole map is built eagerly, so any non-null `dados` must expose `CodigoExterno`,
            // even for the list or create keys, or dynamic binding fails. For example,
            // `CodigoExterno` 7 gives "categoria/7", and null gives "categoria/0".
            return new Dictionary<ServicosApi, string>
            {
                {ServicosApi.ListaTodasCategorias, "categoria"},
                {ServicosApi.CadastraCategoria, "categoria"},
                {ServicosApi.PesquisaCategoria, $"categoria/{(dados != null ? dados.CodigoExterno : 0)}"},
                {ServicosApi.AlteracaoCategoria, $"categoria/{(dados != null ? dados.CodigoExterno : 0)}"}
            };
        }

        /// <summary>
        /// Create and update share the "categoria" base path and are told apart by POST versus PUT.
        /// </summary>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao => new Dictionary<ServicosApi, Method>
        {
            {ServicosApi.ListaTodasCategorias, Method.GET},
            {ServicosApi.CadastraCategoria, Method.POST},
            {ServicosApi.PesquisaCategoria, Method.GET},
            {ServicosApi.AlteracaoCategoria, Method.PUT}
        };

        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, dynamic dados = null)
        {
            // Returns null for every service, so no category-specific not-found message is
            // supplied.
            return null;
        }

        public Categoria Alterar(Categoria itemAlterar)
        {
            // The mapped item is both the PUT body source and the source of the `CodigoExterno`
            // placed in the path. The returned record is mapped back to `Categoria`.
            return RealizarRequisicaoRest<CategoriaLojaIntegrada>(ServicosApi.AlteracaoCategoria, dados: itemAlterar.Mapear<CategoriaLojaIntegrada, Categoria>()).Mapear<Categoria, CategoriaLojaIntegrada>();
        }

        public Categoria Cadastrar(Categoria novoItem)
        {
            // POSTs the mapped category to "categoria" and maps the created record back to the
            // domain type.
            return RealizarRequisicaoRest<CategoriaLojaIntegrada>(ServicosApi.CadastraCategoria, dados: novoItem.Mapear<CategoriaLojaIntegrada, Categoria>()).Mapear<Categoria, CategoriaLojaIntegrada>();
        }

        public List<Categoria> ListarTodos()
        {
            return RealizarRequisicaoPesquisarCategorias()
                .Select(x => x.Mapear<Categoria, CategoriaLojaIntegrada>())
                .ToList();
        }

        public Categoria ListarUnico(long codigoItem)
        {
            // The code is wrapped in a throwaway `CategoriaLojaIntegrada` only so the URL template
            // can read its `CodigoExterno`.
            return RealizarRequisicaoRest<CategoriaLojaIntegrada>(ServicosApi.PesquisaCategoria,
                dados: new CategoriaLojaIntegrada() { CodigoExterno = codigoItem }).Mapear<Categoria, CategoriaLojaIntegrada>();
        }
    }
}
