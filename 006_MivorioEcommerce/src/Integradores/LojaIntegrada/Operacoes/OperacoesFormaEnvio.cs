/*
 * Reads shipping methods from the remote REST service and maps them to the application's
 * FormaEnvio type. Listing goes through a RespostaPesquisaMultipla wrapper, while a single lookup
 * requests one record by numeric code. Both results pass through Mapear, whose first type argument
 * is the target type. Only the two GET services are mapped here, so creating or changing a
 * shipping method is refused.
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
    public class OperacoesFormaEnvio : ApiBase, IOperacoesFormaEnvio
    {
        public OperacoesFormaEnvio(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao) {}

        /// <summary>
        /// DadosPesquisados is rendered back to JSON text and then deserialized again into a list
        /// of FormaEnvioLojaIntegrada.
        /// </summary>
        private List<FormaEnvioLojaIntegrada> RealizarRequisicaoPesquisarFormasEnvio()
        {
            return JsonConvert.DeserializeObject<List<FormaEnvioLojaIntegrada>>(RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodasFormasEnvio).DadosPesquisados.ToString());
        }

        /// <summary>
        /// The value reaches the path only when dados is an int or a long. Anything else, including
        /// null, yields "envio/0".
        /// </summary>
        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(object dados = null)
        {
            return new Dictionary<ServicosApi, string>()
            {
                { ServicosApi.ListaTodasFormasEnvio, "envio" },
                { ServicosApi.PesquisaFormaEnvio, $"envio/{(dados is int || dados is long ? dados : 0)}"},
            };
        }
        /// <summary>
        /// A new dictionary is built on each read, with the same two keys as the path table above.
        /// </summary>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao
        {
            get
            {
                return new Dictionary<ServicosApi, Method>()
                {
                    { ServicosApi.ListaTodasFormasEnvio, Method.GET},
                    { ServicosApi.PesquisaFormaEnvio, Method.GET},
                };
            }
        }
        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, object dados = null)
        {
            return null;
        }

        public FormaEnvio Alterar(FormaEnvio itemAlterar)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Creation is not supported for this resource and throws NotSupportedException.
        /// </summary>
        public FormaEnvio Cadastrar(FormaEnvio novoItem)
        {
            throw new NotSupportedException();
        }

        public List<FormaEnvio> ListarTodos()
        {
            return RealizarRequisicaoPesquisarFormasEnvio().Select(x =>x.Mapear<FormaEnvio, FormaEnvioLojaIntegrada>()).ToList();
        }

        public FormaEnvio ListarUnico(long codigoItem)
        {
            return RealizarRequisicaoRest<FormaEnvioLojaIntegrada>(ServicosApi.PesquisaFormaEnvio, null, codigoItem).Mapear<FormaEnvio, FormaEnvioLojaIntegrada>();
        }
    }
}
