using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Enumeradores;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.EntidadesPadroes;
using Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores;
using Mivorio.Mapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Operacoes
{
    /// <summary>
    /// Each ServicosApi value used here needs an entry in both the URL dictionary and the verb
    /// dictionary. The two must be kept in step when a service is added.
    /// </summary>
    public class OperacoesProduto : ApiBase, IOperacoesProduto
    {
        /// <summary>
        /// The keys are handed to ApiBase, which performs the requests.
        /// </summary>
        public OperacoesProduto(string chaveApi, string chaveAplicacao) : base(chaveApi, chaveAplicacao)
        {
        }

        #region Metodos Privados

        /// <summary>
        /// Retorna a lista de imagens do produto informado
        /// </summary>
        /// <param name="codigoExterno">Codigo do produto no Ecommerce</param>
        /// <returns>Lista de imagens que contem os dados da pesquisa</returns>
        private List<Integradores.LojaIntegrada.Entidades.ImagemProdutoLojaIntegrada> RealizarRequisicaoListarImagens(int codigoExterno)
        {
            List<Tuple<string, string>> parametrosConsulta = new List<Tuple<string, string>>()
            {
                new Tuple<string, string>("produto", codigoExterno.ToString())
            };

            // The empty image entity is passed only as the data argument; the URL for
            // PesquisaImagensProduto has no id, and the filter goes in the "produto" query
            // parameter.
            RespostaPesquisaMultipla respostaConsulta = RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.PesquisaImagensProduto, parametrosConsulta, new Integradores.LojaIntegrada.Entidades.ImagemProdutoLojaIntegrada());

            // DadosPesquisados holds the raw result list. It is serialized to text and
            // deserialized into image entities.
            return JsonConvert.DeserializeObject<List<Integradores.LojaIntegrada.Entidades.ImagemProdutoLojaIntegrada>>(respostaConsulta.DadosPesquisados.ToString());
        }

        /// <summary>
        /// Retorna a lista de produtos que atendem o filtro
        /// </summary>
        /// <param name="tipoFiltro">Tipo de filtro que sera usado na consulta</param>
        /// <param name="dadoFiltro">Dado que sera pesquisado</param>
        /// <returns>Lista de resposta que contem os dados da pesquisa</returns>
        private List<Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada> RealizarRequisicaoListarMultiplos(Mivorio.Ecommerce.Enumeradores.TipoFiltro tipoFiltro, string dadoFiltro)
        {
            // The query key is "data_modificacao" followed by the suffix mapped to the filter
            // type, so filtering is always on the last change date. A filter type without an entry
            // in the suffix dictionary throws KeyNotFoundException.
            List<Tuple<string, string>> parametrosConsulta = new List<Tuple<string, string>>()
            {
                new Tuple<string, string>($"data_modificacao{RetornarSufixoFiltroPesquisa()[tipoFiltro]}", dadoFiltro)
            };
            // The "dados" list in the response is turned back into JSON text and then read again
            // as a typed list. The dynamic variable makes the deserialize call bind at run time.
            dynamic produtos = RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.PesquisaProdutos, parametrosConsulta, new Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada()).DadosPesquisados.ToString();
            return JsonConvert.DeserializeObject<List<Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>>(produtos);
        }

        /// <summary>
        /// Retorna a lista de todos os produtos
        /// </summary>
        /// <returns>Lista de resposta que contem os dados da pesquisa</returns>
        private List<Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada> RealizarRequisicaoListarTodos()
        {
            // No query parameters are sent, so the URL is the bare "produto/" resource, the same
            // one used by the filtered search.
            dynamic produtos = RealizarRequisicaoRest<RespostaPesquisaMultipla>(ServicosApi.PesquisaTodosProdutos, null, new Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada()).DadosPesquisados.ToString();
            return JsonConvert.DeserializeObject<List<Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>>(produtos);
        }
        #endregion

        #region Cabecalhos
        /// <summary>
        /// Retorna as URLs que representam cada recurso
        /// </summary>
        protected override Dictionary<ServicosApi, string> RetornarUrlRequisicao(object dados = null) => new Dictionary<ServicosApi, string>()
        {
            { ServicosApi.AlteracaoProduto, $"produto/{(dados is Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada ? (dados as Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada).CodigoExterno : 0)}/" },
            { ServicosApi.CadastroProduto, $"produto" },
            { ServicosApi.PesquisaDetalhadaProduto, $"produto/{(dados is Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada ? (dados as Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada).CodigoExterno : 0)}/" },
            { ServicosApi.PesquisaProdutos, "produto/" },
            { ServicosApi.PesquisaTodosProdutos, "produto/" },
            { ServicosApi.CadastroImagemProduto, "produto_imagem/" },
            { ServicosApi.PesquisaDetalhesImagemProduto, $"produto_imagem/{(dados is Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada ? (dados as Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada).CodigoExterno : 0)}" },
            { ServicosApi.PesquisaImagensProduto, "produto_imagem/" },
            { ServicosApi.AlteracaoPreco, $"produto_preco/{(dados is Integradores.LojaIntegrada.Entidades.PrecoLojaIntegrada ? Convert.ToInt32(Regex.Match((dados as Integradores.LojaIntegrada.Entidades.PrecoLojaIntegrada).CodigoExternoProduto, @"/api/v1/produto/(\d+)").Groups[1].Value) : 0)}" },
            { ServicosApi.PesquisaPreco, $"produto_preco/{(dados is int ? dados : 0)}" },
            { ServicosApi.PesquisaEstoque, $"produto_estoque/{(dados is int ? dados : 0)}" },
            { ServicosApi.AlteraEstoque, $"produto_estoque/{(dados is Integradores.LojaIntegrada.Entidades.EstoqueLojaIntegrada ? (object)(dados as Integradores.LojaIntegrada.Entidades.EstoqueLojaIntegrada).CodigoExternoProduto : 0)}" },
        };
        /// <summary>
        /// Método que determina o tipo de requisição que cada processo realizará
        /// </summary>
        protected override Dictionary<ServicosApi, RestSharp.Method> RetornarMetodoRequisicao => new Dictionary<ServicosApi, RestSharp.Method>
        {
            { ServicosApi.AlteracaoProduto, RestSharp.Method.PUT },
            { ServicosApi.CadastroImagemProduto, RestSharp.Method.POST },
            { ServicosApi.CadastroProduto, RestSharp.Method.POST },
            { ServicosApi.PesquisaDetalhadaProduto, RestSharp.Method.GET },
            { ServicosApi.PesquisaDetalhesImagemProduto, RestSharp.Method.GET },
            { ServicosApi.PesquisaImagensProduto, RestSharp.Method.GET },
            { ServicosApi.PesquisaProdutos, RestSharp.Method.GET },
            { ServicosApi.PesquisaTodosProdutos, RestSharp.Method.GET },
            { ServicosApi.PesquisaPreco, RestSharp.Method.GET },
            { ServicosApi.AlteracaoPreco, RestSharp.Method.PUT },
            { ServicosApi.PesquisaEstoque, RestSharp.Method.GET },
            { ServicosApi.AlteraEstoque, RestSharp.Method.PUT },
        };

        /// <summary>
        /// Mensagem de retorno quando não for encontrado o que esta sendo pedido
        /// </summary>
        /// <param name="tipoServico">Identifica o tipo de operação que esta sendo realizada</param>
        /// <param name="dados">Dado que esta sendo tratado</param>
        /// <returns>Mensagem que identifica o dado que não foi encontrado</returns>
        protected override string RetornarMensagemNotFound(ServicosApi tipoServico, object dados = null)
        {
            // The id stays null for any service not handled below, which makes the method return
            // null.
            long? idEcommerce = null;
            switch (tipoServico)
            {
                case ServicosApi.AlteracaoProduto:
                    // For product updates the id is CodigoExterno, the same value used in the
                    // update URL.
                    idEcommerce = (dados as Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada)?.CodigoExterno;
                    break;
                case ServicosApi.PesquisaEstoque:
                    // For stock lookups the id is the plain int passed as data; any other type
                    // falls back to 0, which produces no message.
                    idEcommerce = dados is int ? (int)dados : 0;
                    break;
                case ServicosApi.AlteraEstoque:
                    // For stock updates the message uses Codigo, while the update URL is built
                    // from CodigoExternoProduto, so the reported id can differ from the one in the
                    // request path.
                    idEcommerce = (dados as Integradores.LojaIntegrada.Entidades.EstoqueLojaIntegrada)?.Codigo;
                    break;
            }

            // Only a positive id yields a message; any other case (a null id, a zero id, or a
            // service not listed in the switch) returns null. Inside the message the id is never
            // null, since the > 0 test already failed for null, so the "N/A" fallback is never
            // reached.
            return idEcommerce > 0 ? $"Produto '{idEcommerce?.ToString() ?? $"N/A"}' não encontrado no Ecommerce." : null;
        }
        #endregion

        #region Acoes

        /// <summary>
        /// Altera o item com o identificador informado
        /// </summary>
        /// <param name="itemAlterar">Item que sera enviado para cadastro</param>
        /// <returns>Item cadastrado que foi retornado pelo Ecommerce</returns>
        public Produto Alterar(Produto itemAlterar)
        {
            // The product is mapped to the platform entity before the request so the URL builder
            // can take CodigoExterno from it. If CodigoExterno is missing, the PUT goes to
            // "produto/0/" or to an empty id segment.
            return RealizarRequisicaoRest<Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>(ServicosApi.AlteracaoProduto, null, itemAlterar.Mapear<Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada, Produto>()).Mapear<Produto, Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>();
        }

        /// <summary>
        /// Cadastra o novo item informado
        /// </summary>
        /// <param name="novoItem">Item que sera enviado para cadastro</param>
        /// <returns>Item cadastrado que foi retornado pelo Ecommerce</returns>
        public Produto Cadastrar(Produto novoItem)
        {
            // The POST goes to "produto" with no trailing slash, unlike the other product URLs.
            // The response is mapped back to the domain type.
            return RealizarRequisicaoRest<Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>(ServicosApi.CadastroProduto, null, novoItem.Mapear<Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada, Produto>()).Mapear<Produto, Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>();
        }

        /// <summary>
        /// Cadastrar imagem informada no produto
        /// </summary>
        /// <param name="imagemProduto">Objeto que representa a imagem que sera cadastrada</param>
        /// <returns>Imagem que representa o produto com os dados cadastrados</returns>
        public ImagemProduto CadastrarImagem(ImagemProduto imagemProduto)
        {
            // The image is mapped to the platform entity and POSTed to "produto_imagem/". The
            // response is mapped back to the domain type.
            return RealizarRequisicaoRest<Integradores.LojaIntegrada.Entidades.ImagemProdutoLojaIntegrada>(ServicosApi.CadastroImagemProduto, null, imagemProduto.Mapear<Integradores.LojaIntegrada.Entidades.ImagemProdutoLojaIntegrada, ImagemProduto>()).Mapear<ImagemProduto, Integradores.LojaIntegrada.Entidades.ImagemProdutoLojaIntegrada>();
        }

        /// <summary>
        /// Retorna a lista de imagens do produto informado
        /// </summary>
        /// <param name="codigoProduto">Codigo do produto no Ecommerce</param>
        /// <returns>Lista de imagens que contem os dados da pesquisa</returns>
        public List<ImagemProduto> ListarImagens(int codigoProduto)
        {
            // Every image the platform returns is mapped to the domain type; an empty response
            // gives an empty list.
            return RealizarRequisicaoListarImagens(codigoProduto).Select(x => x.Mapear<ImagemProduto, Integradores.LojaIntegrada.Entidades.ImagemProdutoLojaIntegrada>()).ToList();
        }

        /// <summary>
        /// Retorna a lista de produtos que atendem o filtro
        /// </summary>
        /// <param name="tipoFiltro">Tipo de filtro que sera usado na consulta</param>
        /// <param name="dadoFiltro">Dado que sera pesquisado</param>
        /// <returns>Lista de resposta que contem os dados da pesquisa</returns>
        public List<Produto> ListarMultiplos(Mivorio.Ecommerce.Enumeradores.TipoFiltro tipoFiltro, string dadoFiltro)
        {
            return RealizarRequisicaoListarMultiplos(tipoFiltro, dadoFiltro).Select(x => x.Mapear<Produto, Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>()).ToList();
        }

        /// <summary>
        /// Retorna a lista de todos os produtos
        /// </summary>
        /// <returns>Lista de resposta que contem os dados da pesquisa</returns>
        public List<Produto> ListarTodos()
        {
            return RealizarRequisicaoListarTodos().Select(x => x.Mapear<Produto, Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>()).ToList();
        }

        /// <summary>
        /// Retorna o item que corresponde ao identificador informado
        /// </summary>
        /// <param name="codigoItem">Identificador que sera usado na busca</param>
        /// <returns>Item que contem os dados detalhados da busca</returns>
        public Produto ListarUnico(long codigoItem)
        {
            // "descricao_completa=1" asks the platform for the full description in the detailed
            // read.
            List<Tuple<string, string>> parametrosConsulta = new List<Tuple<string, string>>()
            {
                new Tuple<string, string>("descricao_completa", "1")
            };

            // The id travels inside a throwaway entity, because the URL builder reads
            // CodigoExterno from a ProdutoLojaIntegrada in order to form "produto/{id}/".
            Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada produto = RealizarRequisicaoRest<Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>(ServicosApi.PesquisaDetalhadaProduto, parametrosConsulta, new Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada() { CodigoExterno = codigoItem });

            return produto.Mapear<Produto, Integradores.LojaIntegrada.Entidades.ProdutoLojaIntegrada>();
        }

        #endregion

        public Preco AlterarPreco(Preco precoAlterar)
        {
            // The price URL id is taken from the product resource path held in
            // CodigoExternoProduto, for example "/api/v1/produto/123" gives "produto_preco/123".
            // If the path does not match, the group is empty and Convert.ToInt32 throws
            // FormatException.
            return RealizarRequisicaoRest<Integradores.LojaIntegrada.Entidades.PrecoLojaIntegrada>(ServicosApi.AlteracaoPreco, null, precoAlterar.Mapear<Integradores.LojaIntegrada.Entidades.PrecoLojaIntegrada, Preco>()).Mapear<Preco, Integradores.LojaIntegrada.Entidades.PrecoLojaIntegrada>();
        }

        public Preco PesquisarPreco(int codigoProduto)
        {
            // The product code is passed as a boxed int. The URL builder uses it only when it is
            // an int; any other type yields "produto_preco/0".
            return RealizarRequisicaoRest<Integradores.LojaIntegrada.Entidades.PrecoLojaIntegrada>(ServicosApi.PesquisaPreco, null, codigoProduto).Mapear<Preco, Integradores.LojaIntegrada.Entidades.PrecoLojaIntegrada>();
        }

        public Estoque AlterarEstoque(Estoque estoqueAlterar)
        {
            // The stock URL uses CodigoExternoProduto as given, with no extraction from a path,
            // unlike the price update.
            return RealizarRequisicaoRest<Integradores.LojaIntegrada.Entidades.EstoqueLojaIntegrada>(ServicosApi.AlteraEstoque, null, estoqueAlterar.Mapear<Integradores.LojaIntegrada.Entidades.EstoqueLojaIntegrada, Estoque>()).Mapear<Estoque, Integradores.LojaIntegrada.Entidades.EstoqueLojaIntegrada>();
        }

        public Estoque PesquisarEstoque(int codigoProduto)
        {
            // Same int-only rule as the price lookup, giving "produto_estoque/{codigo}".
            return RealizarRequisicaoRest<Integradores.LojaIntegrada.Entidades.EstoqueLojaIntegrada>(ServicosApi.PesquisaEstoque, null, codigoProduto).Mapear<Estoque, Integradores.LojaIntegrada.Entidades.EstoqueLojaIntegrada>();
        }
    }
}
