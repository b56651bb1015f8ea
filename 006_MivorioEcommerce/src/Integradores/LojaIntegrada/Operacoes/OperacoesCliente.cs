/*
 * Adapts client records between the application's Cliente type and the ClienteLojaIntegrada shape
 * used by the remote REST service. Each public operation picks a ServicosApi value, calls the
 * inherited RealizarRequisicaoRest and maps the result back with Mapear, whose first type argument
 * is the target type. The overrides below supply the relative path and the HTTP verb for each
 * ServicosApi value.
 */
using Newtonsoft.Json;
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
    public class OperacoesCliente : ApiBase, IOperacoesCliente
    {
        public OperacoesCliente(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao) { }
        /// <summary>
        /// The list endpoint answers with a RespostaPesquisaMultipla. Its DadosPesquisados is
        /// turned back into JSON text and then parsed a second time into the concrete client list.
        /// </summary>
        private List<ClienteLojaIntegrada> RealizarRequisicaoPesquisarClientes()
        {
            return JsonConvert.DeserializeObject<List<ClienteLojaIntegrada>>(RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodosClientes).DadosPesquisados.ToString());
        }
        /// <summary>
        /// All three paths are built on every call. Only the lookup path uses dados, and only when
        /// it is an int or a long, so 42L gives "cliente/42" while null or a string gives
        /// "cliente/0".
        /// </summary>
        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(object dados = null)
        {
            return new Dictionary<ServicosApi, string>()
            {
                { ServicosApi.ListaTodosClientes, "cliente" },
                { ServicosApi.CadastroCliente, "cliente"},
                { ServicosApi.PesquisaCliente, $"cliente/{(dados is int || dados is long ? dados : 0)}"}
            };
        }
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao
        {
            get
            {
                return new Dictionary<ServicosApi, Method>()
                {
                    { ServicosApi.ListaTodosClientes, Method.GET},
                    { ServicosApi.CadastroCliente, Method.POST},
                    { ServicosApi.PesquisaCliente, Method.GET}
                };
            }
        }
        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, object dados = null)
        {
            return null;
        }

        /// <summary>
        /// Updating is not offered for clients, so callers get NotSupportedException.
        /// </summary>
        public Cliente Alterar(Cliente itemAlterar)
        {
            throw new NotSupportedException();
        }

        public Cliente Cadastrar(Cliente novoItem)
        {
            return RealizarRequisicaoRest<ClienteLojaIntegrada>(ServicosApi.CadastroCliente, null, novoItem.Mapear<ClienteLojaIntegrada, Cliente>()).Mapear<Cliente, ClienteLojaIntegrada>();
        }

        public List<Cliente> ListarTodos()
        {
            return RealizarRequisicaoPesquisarClientes().Select(x => x.Mapear<Cliente, ClienteLojaIntegrada>()).ToList();
        }

        public Cliente ListarUnico(long codigoItem)
        {
            return RealizarRequisicaoRest<ClienteLojaIntegrada>(ServicosApi.PesquisaCliente, null, codigoItem).Mapear<Cliente, ClienteLojaIntegrada>();
        }
    }
}
