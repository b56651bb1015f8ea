/*
 * Adapts the Loja Integrada bank endpoints to the domain `Banco` type, and supports reading only.
 * The `ApiBase` overrides map each `ServicosApi` key to a relative path and an HTTP verb.
 * `ListarTodos` and `ListarUnico` call `RealizarRequisicaoRest` with one of those keys and convert
 * each `BancoLojaIntegrada` result with `Mapear`.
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
    public class OperacoesBanco : ApiBase, IOperacoesBanco
    {
        #region Construtor

        public OperacoesBanco(string chaveApi, string chaveAplicacao)
            : base(chaveApi, chaveAplicacao)
        {
        }

        #endregion

        /// <summary>
        /// Realiza a pesquisa de todos os bancos
        /// </summary>
        /// <returns>Lista contendo todos os bancos cadastrados</returns>
        List<BancoLojaIntegrada> RealizarRequisicaoPesquisarBancos()
        {
            // The multi-result response exposes its records as a dynamic `DadosPesquisados` value,
            // whose string form is parsed again below into typed bank objects.
            dynamic resultado = RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.ListaTodosBancos).DadosPesquisados;

            return JsonConvert.DeserializeObject<List<BancoLojaIntegrada>>(resultado.ToString());
        }

        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(dynamic dados = null)
        {
            return  new Dictionary<ServicosApi, string>
            {
                {ServicosApi.ListaTodosBancos, "banco"},
                {ServicosApi.PesquisaBanco, $"banco/{(dados is int || dados is long ? dados : 0)}"}
            };
        }

        /// <summary>
        /// A new dictionary is built on every read. Both bank services are read-only GETs.
        /// </summary>
        protected override Dictionary<ServicosApi, Method> RetornarMetodoRequisicao => new Dictionary<ServicosApi, Method>
        {
            {ServicosApi.ListaTodosBancos, Method.GET},
            {ServicosApi.PesquisaBanco, Method.GET}
        };

        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, dynamic dados = null)
        {
            // Returns null for every service, so no bank-specific not-found message is supplied.
            return null;
        }

        public Banco Alterar(Banco itemAlterar)
        {
            // Banks cannot be changed through this integration, so both write operations throw.
            throw new System.NotSupportedException();
        }

        public Banco Cadastrar(Banco novoItem)
        {
            throw new System.NotSupportedException();
        }

        public List<Banco> ListarTodos()
        {
            // Each integration record is converted to the domain `Banco`. The first type argument
            // of `Mapear` is the target type.
            return RealizarRequisicaoPesquisarBancos()
                .Select(x => x.Mapear<Banco, BancoLojaIntegrada>())
                .ToList();
        }

        public Banco ListarUnico(long codigoItem)
        {
            // The numeric code is passed as the third argument, which lets the URL template build
            // "banco/{code}".
            BancoLojaIntegrada banco = RealizarRequisicaoRest<BancoLojaIntegrada>(ServicosApi.PesquisaBanco, null, codigoItem);
            return banco.Mapear<Banco, BancoLojaIntegrada>();
        }
    }
}
