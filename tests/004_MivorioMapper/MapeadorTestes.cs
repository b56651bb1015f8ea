/*
 * Tests the attribute-driven mapper between a system-side class holding numeric codes and an
 * API-side class whose properties carry conversion and mapping attributes. Mapear works in both
 * directions. Towards the API, Set attributes turn codes into resource paths, lists into
 * comma-joined text and nested objects into their API types. On the way back, Get attributes parse
 * paths with regular expressions and decide which members to copy. A second pair of classes builds
 * a URL from a code and an enum origin, then recovers both from the path.
 */
using System.Collections.Generic;
using Mivorio.Mapper;
using Mivorio.Mapper.Anotacoes;
using Xunit;

namespace Mivorio.Empresarial.Tests.MivorioMapper
{
    /// <summary>
    /// The URL test relies on the member name, in lower case, appearing as the path segment: Marca
    /// gives marca.
    /// </summary>
    public enum OrigemTeste { Categoria = 1, Produto, Marca }

    /// <summary>
    /// The two image enums list the same names in opposite order, so PNG is 1 on one side and 0 on
    /// the other. PNG survives the round trip, so Padrao mapping matches enum values by name, not
    /// by number.
    /// </summary>
    public enum TipoImagemTeste { JPEG, PNG }

    public enum TipoImagemApiTeste { PNG, JPEG }

    public class MarcaTeste { public string Nome { get; set; } }

    public class MarcaApiTeste { public string Nome { get; set; } }

    public class SituacaoTeste { public string Nome { get; set; } }

    public class SituacaoApiTeste { public string Nome { get; set; } }

    /// <summary>Lado do sistema: códigos numéricos.</summary>
    public class ProdutoTeste
    {
        public string Nome { get; set; }
        public int? CodigoPai { get; set; }
        public int? CodigoSEO { get; set; }
        public List<int> CodigosCategorias { get; set; }
        public List<string> PalavrasChaves { get; set; }
        public MarcaTeste Marca { get; set; }
        public SituacaoTeste Situacao { get; set; }
        public TipoImagemTeste TipoImagem { get; set; }
    }

    /// <summary>Lado da API, anotado como as entidades da Loja Integrada: caminhos de recurso.</summary>
    public class ProdutoApiTeste
    {
        public string Nome { get; set; }

        /// <summary>
        /// On the way back, Substituir takes the captured digits from a product path, and a path
        /// for another resource gives 0. Towards the API, Concatenar appends the number to the
        /// prefix, so 7 becomes /api/v1/produto/7.
        /// </summary>
        [ConversaoGet(TipoConversaoRestricao.Substituir, TipoRestricao.EhString, @"/api/v1/produto/(\d+)")]
        [ConversaoSet(TipoConversaoRestricao.Concatenar, TipoRestricao.EhNumero, "/api/v1/produto/")]
        public string CodigoPai { get; set; }

        /// <summary>
        /// Nenhuma leaves the value as it is, so 5 passes through even though a pattern is given.
        /// </summary>
        [ConversaoGet(TipoConversaoRestricao.Nenhuma, TipoRestricao.Nenhuma, @"/api/v1/seo/(\d+)")]
        public int? CodigoSEO { get; set; }

        /// <summary>
        /// The list variants apply the same rule to each element: 3 and 4 become two category
        /// paths, and those paths become 3 and 4 again.
        /// </summary>
        [ConversaoGet(TipoConversaoRestricao.SubstituirLista, TipoRestricao.EhString, @"/api/v1/categoria/(\d+)")]
        [ConversaoSet(TipoConversaoRestricao.ConcatenarLista, TipoRestricao.EhNumero, "/api/v1/categoria/")]
        public List<string> CodigosCategorias { get; set; }

        /// <summary>
        /// SeparadorSet joins the list with commas and SeparadorGet splits it again; the accented
        /// word survives both directions.
        /// </summary>
        [ConversaoSet(TipoConversao.SeparadorSet)]
        [ConversaoGet(TipoConversao.SeparadorGet)]
        public string PalavrasChaves { get; set; }

        [MapeamentoSet(TipoMapeamento.Objeto, typeof(MarcaApiTeste))]
        [MapeamentoGet(TipoMapeamento.Objeto, typeof(MarcaTeste))]
        public MarcaApiTeste Marca { get; set; }

        /// <summary>
        /// Ignorar applies in both directions. The API side stays null, and on the way back the
        /// destination's existing Situacao instance is kept.
        /// </summary>
        [MapeamentoSet(TipoMapeamento.Ignorar, typeof(SituacaoApiTeste))]
        [MapeamentoGet(TipoMapeamento.Ignorar, typeof(SituacaoTeste))]
        public SituacaoApiTeste Situacao { get; set; }

        [MapeamentoSet(TipoMapeamento.Padrao, typeof(TipoImagemApiTeste))]
        [MapeamentoGet(TipoMapeamento.Padrao, typeof(TipoImagemTeste))]
        public TipoImagemApiTeste TipoImagem { get; set; }
    }

    public class SeoTeste
    {
        public int CodigoExternoEntidade { get; set; }
        public OrigemTeste Origem { get; set; }
    }

    public class SeoApiTeste
    {
        [ConversaoSet(TipoConversao.GerarUrlPeloCodigo)]
        [ConversaoGet(TipoConversaoRestricao.Substituir, TipoRestricao.EhString, @"/api/v1/[A-Za-z0-9\-]+/(\d+)")]
        public string CodigoExternoEntidade { get; set; }

        /// <summary>
        /// Origem is computed from the URL. The Regex conversion captures the resource segment, and
        /// the Enum mapping turns it into OrigemTeste, so marca becomes Marca.
        /// </summary>
        [MapeamentoGet(TipoMapeamento.Enum, typeof(OrigemTeste))]
        [ConversaoGet(TipoConversaoRestricao.Regex, TipoRestricao.EhString, @"/api/v1/([A-Za-z0-9\-]+)/[\d+]")]
        public string Origem => CodigoExternoEntidade;
    }

    public class MapeadorTestes
    {
        [Fact]
        public void ObjetoAnotadoVaiParaAApiEVoltaPelasRegrasQueDeclara()
        {
            var produto = new ProdutoTeste
            {
                Nome = "Caneca",
                CodigoPai = 7,
                CodigosCategorias = new List<int> { 3, 4 },
                PalavrasChaves = new List<string> { "louça", "cozinha" },
                Marca = new MarcaTeste { Nome = "Mivorio" },
                Situacao = new SituacaoTeste { Nome = "ativo" },
                TipoImagem = TipoImagemTeste.PNG
            };

            var api = produto.Mapear<ProdutoApiTeste, ProdutoTeste>();

            Assert.Equal("Caneca", api.Nome);
            Assert.Equal("/api/v1/produto/7", api.CodigoPai);
            Assert.Equal(new List<string> { "/api/v1/categoria/3", "/api/v1/categoria/4" }, api.CodigosCategorias);
            Assert.Equal("louça,cozinha", api.PalavrasChaves);
            Assert.Equal("Mivorio", api.Marca.Nome);
            Assert.Null(api.Situacao);
            Assert.Equal(TipoImagemApiTeste.PNG, api.TipoImagem);

            api.Situacao = new SituacaoApiTeste { Nome = "cancelado" };
            var situacaoLocal = new SituacaoTeste { Nome = "local" };
            // The second argument is the destination to fill. Situacao is preset so the test can
            // check that Ignorar leaves that same instance in place.
            var volta = Mapeador.Mapear<ProdutoTeste, ProdutoApiTeste>(api, new ProdutoTeste { Situacao = situacaoLocal });

            Assert.Equal(7, volta.CodigoPai);
            Assert.Equal(new List<int> { 3, 4 }, volta.CodigosCategorias);
            Assert.Equal(new List<string> { "louça", "cozinha" }, volta.PalavrasChaves);
            Assert.Equal("Mivorio", volta.Marca.Nome);
            Assert.Same(situacaoLocal, volta.Situacao);
            Assert.Equal(TipoImagemTeste.PNG, volta.TipoImagem);
        }

        [Fact]
        public void UrlGeradaPeloCodigoEOrigemVoltaParaCodigoEOrigem()
        {
            // GerarUrlPeloCodigo builds the path from both the code and Origem: 12 with Marca
            // gives /api/v1/marca/12.
            var api = new SeoTeste { CodigoExternoEntidade = 12, Origem = OrigemTeste.Marca }.Mapear<SeoApiTeste, SeoTeste>();

            Assert.Equal("/api/v1/marca/12", api.CodigoExternoEntidade);

            var volta = api.Mapear<SeoTeste, SeoApiTeste>();

            Assert.Equal(12, volta.CodigoExternoEntidade);
            Assert.Equal(OrigemTeste.Marca, volta.Origem);
        }

        [Fact]
        public void CaminhoDeOutroRecursoDaZeroENenhumaPassaOValorComoEsta()
        {
            var volta = new ProdutoApiTeste { CodigoPai = "/api/v1/grades/9", CodigoSEO = 5 }.Mapear<ProdutoTeste, ProdutoApiTeste>();

            // /api/v1/grades/9 does not match the product pattern, so the code becomes 0, not 9
            // and not null.
            Assert.Equal(0, volta.CodigoPai);
            Assert.Equal(5, volta.CodigoSEO);
        }

        [Fact]
        public void ValorNuloNaoPassaPelaConversaoESegueNulo()
        {
            // Only Nome is set. The null code, list and keywords skip conversion, so no bare
            // prefix or empty text is produced.
            var api = new ProdutoTeste { Nome = "Sem pai" }.Mapear<ProdutoApiTeste, ProdutoTeste>();

            Assert.Null(api.CodigoPai);
            Assert.Null(api.CodigosCategorias);
            Assert.Null(api.PalavrasChaves);
        }
    }
}
