using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.EntidadesPadroes;
using Newtonsoft.Json;
using Mivorio.Mapper;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Operacoes
{
    /// <summary>
    /// Realização de operações das marcas
    /// </summary>
    public class OperacoesMarca : ApiBase, IOperacoesMarca
    {
        #region Construtor

        /// <summary>
        /// Construtor padrão 
        /// </summary>
        public OperacoesMarca(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao) { }

        #endregion

        #region Requisições privadas

        /// <summary>
        /// Fará uma requisição para pesquisa das marcas de acordo com a url e método
        /// </summary>
        /// <returns></returns>
        private List<MarcaLojaIntegrada> RealizarRequisicaoPesquisarCategorias()
        {
            // DadosPesquisados is turned into text with ToString() before deserializing, so
            // whatever type it holds must print as the JSON array of brands.
            return JsonConvert.DeserializeObject<List<MarcaLojaIntegrada>>(RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodasMarcas).DadosPesquisados.ToString());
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
            Dictionary<ServicosApi, String> parametrosUrl = new Dictionary<ServicosApi, String>();

            // dados is dynamic and must expose CodigoExterno; without it the id falls back to 0,
            // so the PUT would target marca/0 instead of a real brand.
            parametrosUrl.Add(ServicosApi.AlteracaoMarca, String.Format("marca/{0}", dados != null ? dados.CodigoExterno : 0));
            parametrosUrl.Add(ServicosApi.ListaTodasMarcas, "marca");
            // The same rule applies to the lookup: ListarUnico passes a MarcaLojaIntegrada
            // carrying only CodigoExterno so that the id ends up in this path.
            parametrosUrl.Add(ServicosApi.PesquisaMarca, String.Format("marca/{0}", dados != null ? dados.CodigoExterno : 0));
            // Creation and listing share the "marca" path and differ only in HTTP method, POST
            // against GET.
            parametrosUrl.Add(ServicosApi.CadastraMarca, "marca");
            
            return parametrosUrl;
        }

        /// <summary>
        /// Método para retornar os métodos do rest para os devidos tipos
        /// </summary>
        /// <returns></returns>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao
        {
            get
            {
                // Every key in RetornarUrlRequisicao needs a matching entry here; a service
                // missing from either dictionary cannot be dispatched.
                return new Dictionary<ServicosApi, Method>   {
                    { ServicosApi.AlteracaoMarca, Method.PUT },
                    { ServicosApi.ListaTodasMarcas, Method.GET },
                    { ServicosApi.PesquisaMarca, Method.GET },
                    { ServicosApi.CadastraMarca, Method.POST }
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
            // A null here makes the base class use the enum description of the ServicosApi as the
            // not-found message.
            return null;
        }
        #endregion

        #region Métodos Serviços

        /// <summary>
        /// Alterar uma marca
        /// </summary>
        /// <param name="itemAlterar"></param>
        /// <returns></returns>
        public Marca Alterar(Marca itemAlterar)
        {
            // The brand is mapped to the platform type first, so its CodigoExterno both fills the
            // URL id and goes as the PUT body; the platform's reply is mapped back, and the
            // argument is not returned as sent.
            return Mapeador.Mapear<Marca, MarcaLojaIntegrada>(RealizarRequisicaoRest<MarcaLojaIntegrada>(ServicosApi.AlteracaoMarca, dados: Mapeador.Mapear<MarcaLojaIntegrada, Marca>(itemAlterar)));
        }

        /// <summary>
        /// Cadastrar uma nova marca
        /// </summary>
        /// <param name="novoItem"></param>
        /// <returns></returns>
        public Marca Cadastrar(Marca novoItem)
        {
            // The result is the record the platform sends back, so fields it assigns on creation
            // come from the response rather than from novoItem.
            return Mapeador.Mapear<Marca, MarcaLojaIntegrada>(RealizarRequisicaoRest<MarcaLojaIntegrada>(ServicosApi.CadastraMarca, dados: Mapeador.Mapear<MarcaLojaIntegrada, Marca>(novoItem)));
        }

        /// <summary>
        /// Listar todas as marcas
        /// </summary>
        /// <returns></returns>
        public List<Marca> ListarTodos()
        {
            //Retorna as marcas
            IEnumerable<Marca> retorno = RealizarRequisicaoPesquisarCategorias()
                                                            .Select(x => Mapeador.Mapear<Marca, MarcaLojaIntegrada>(x))
                                                            .ToList();

            return retorno.ToList();
        }

        /// <summary>
        /// Listar uma unica marca
        /// </summary>
        /// <param name="codigoItem"></param>
        /// <returns></returns>
        public Marca ListarUnico(long codigoItem)
        {
            // Only CodigoExterno is set on the object sent, because it exists just to supply the
            // id to the marca/{0} URL for the GET.
            return Mapeador.Mapear<Marca, MarcaLojaIntegrada>(RealizarRequisicaoRest<MarcaLojaIntegrada>(
                                            ServicosApi.PesquisaMarca,
                                            dados: new MarcaLojaIntegrada { CodigoExterno = codigoItem }));
        }

        #endregion
    }
}
