/*
 * Newtonsoft.Json shape of a product in the integrator's API. Plain fields bind to snake_case
 * keys. Fields that refer to other resources are strings or string lists carrying ConversaoGet and
 * ConversaoSet attributes. Each pair gives a regex with one digit capture group for reading and a
 * path prefix for writing. Many keys use NullValueHandling.Ignore and DefaultValueHandling.Ignore,
 * so null, 0, false or DateTime.MinValue values are omitted on write. Keys without those settings
 * are always written.
 */
using Newtonsoft.Json;
using Mivorio.Mapper.Anotacoes;
using System;
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class ProdutoLojaIntegrada
    {
        /// <summary>
        /// No Ignore settings, so an Altura of 0 is still written. Largura behaves the same, while
        /// Profundidade's 0 is omitted.
        /// </summary>
        [JsonProperty(PropertyName = "altura")]
        public int Altura { get; set; }

        [JsonProperty(PropertyName = "apelido")]
        public string Apelido { get; set; }

        [JsonProperty(PropertyName = "ativo")]
        public bool Ativo { get; set; }

        [JsonProperty(PropertyName = "bloqueado")]
        public bool Bloqueado { get; set; }

        [JsonProperty(PropertyName = "resource_uri", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Caminho { get; set; }

        /// <summary>
        /// Codigo binds to id_externo, while CodigoExterno binds to id.
        /// </summary>
        [JsonProperty(PropertyName = "id_externo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long? Codigo { get; set; }

        [JsonProperty(PropertyName = "gtin", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CodigoBarras { get; set; }

        /// <summary>
        /// Without Ignore settings, a null CodigoExterno is written as null.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long? CodigoExterno { get; set; }

        /// <summary>
        /// The list variants apply the regex to each element. On "/api/v1/grades/7" the group
        /// captures "7", and the Set side pairs each number with "/api/v1/grades/".
        /// </summary>
        [JsonProperty(PropertyName = "grades")]
        [ConversaoGet(TipoConversaoRestricao.SubstituirLista, TipoRestricao.EhString, @"/api/v1/grades/(\d+)")]
        [ConversaoSet(TipoConversaoRestricao.ConcatenarLista, TipoRestricao.EhNumero, "/api/v1/grades/")]
        public List<string> CodigoGrades { get; set; }

        /// <summary>
        /// Has no conversion attributes, so marca is passed through as the raw string.
        /// </summary>
        [JsonProperty(PropertyName = "marca", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CodigoExternoMarca { get; set; }

        [JsonProperty(PropertyName = "mpn", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int? CodigoMPN { get; set; }

        /// <summary>
        /// A single parent reference that uses the same produto regex and prefix as the child list
        /// below.
        /// </summary>
        [JsonProperty(PropertyName = "pai", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [ConversaoGet(TipoConversaoRestricao.Substituir, TipoRestricao.EhString, @"/api/v1/produto/(\d+)")]
        [ConversaoSet(TipoConversaoRestricao.Concatenar, TipoRestricao.EhNumero, "/api/v1/produto/")]
        public string CodigoPai { get; set; }

        /// <summary>
        /// The SEO reference uses its own "/api/v1/seo/" prefix and regex.
        /// </summary>
        [JsonProperty(PropertyName = "seo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [ConversaoGet(TipoConversaoRestricao.Substituir, TipoRestricao.EhString, @"/api/v1/seo/(\d+)")]
        [ConversaoSet(TipoConversaoRestricao.Concatenar, TipoRestricao.EhNumero, "/api/v1/seo/")]
        public string CodigoSEO { get; set; }

        /// <summary>
        /// Each category reference matches "/api/v1/categoria/(\d+)", so "/api/v1/categoria/42"
        /// yields "42".
        /// </summary>
        [JsonProperty(PropertyName = "categorias", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [ConversaoGet(TipoConversaoRestricao.SubstituirLista, TipoRestricao.EhString, @"/api/v1/categoria/(\d+)")]
        [ConversaoSet(TipoConversaoRestricao.ConcatenarLista, TipoRestricao.EhNumero, "/api/v1/categoria/")]
        public List<string> CodigosCategorias { get; set; }

        [JsonProperty(PropertyName = "filhos", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [ConversaoGet(TipoConversaoRestricao.SubstituirLista, TipoRestricao.EhString, @"/api/v1/produto/(\d+)")]
        [ConversaoSet(TipoConversaoRestricao.ConcatenarLista, TipoRestricao.EhNumero, "/api/v1/produto/")]
        public List<string> CodigosFilhos { get; set; }

        /// <summary>
        /// DefaultValueHandling.Ignore omits a DateTime.MinValue from written JSON, so an unset
        /// date is not sent.
        /// </summary>
        [JsonProperty(PropertyName = "data_criacao", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public DateTime DataCriacao { get; set; }

        [JsonProperty(PropertyName = "data_modificacao", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public DateTime DataModificacao { get; set; }

        [JsonProperty(PropertyName = "descricao_completa", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string DescricaoCompleta { get; set; }

        [JsonProperty(PropertyName = "destaque")]
        public bool Destaque { get; set; }

        [JsonProperty(PropertyName = "largura")]
        public int Largura { get; set; }

        /// <summary>
        /// The sku key is bound to LocalizacaoEstoque.
        /// </summary>
        [JsonProperty(PropertyName = "sku")]
        public string LocalizacaoEstoque { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }

        [JsonProperty(PropertyName = "ncm")]
        public int? NumeroNCM { get; set; }

        [JsonProperty(PropertyName = "peso")]
        public decimal Peso { get; set; }

        /// <summary>
        /// Unlike Altura and Largura, an int 0 here is left out of written JSON.
        /// </summary>
        [JsonProperty(PropertyName = "profundidade", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Profundidade { get; set; }

        [JsonProperty(PropertyName = "removido")]
        public bool Removido { get; set; }

        /// <summary>
        /// Padrao mapping between the integrator's TipoProdutoLojaIntegrada enum and the general
        /// TipoProduto enum.
        /// </summary>
        [MapeamentoSet(TipoMapeamento.Padrao, typeof(Enumeradores.TipoProdutoLojaIntegrada))]
        [MapeamentoGet(TipoMapeamento.Padrao, typeof(Mivorio.Ecommerce.Enumeradores.TipoProduto))]
        [JsonProperty(PropertyName = "tipo")]
        public Enumeradores.TipoProdutoLojaIntegrada TipoProduto { get; set; }

        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }

        [JsonProperty(PropertyName = "url_video_youtube", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string UrlYoutube { get; set; }

        [JsonProperty(PropertyName = "usado")]
        public bool Usado { get; set; }

        /// <summary>
        /// Has no conversion attributes, so variation entries stay as received strings.
        /// </summary>
        [JsonProperty(PropertyName = "variacoes", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public List<string> VariacaoProduto { get; set; }
    }
}
