/*
 * Reads the full detail of one declared item with Newtonsoft: identification, product, parties,
 * goods, sale condition, exchange data and taxes. Related parts reuse small shapes. The
 * manufacturer and exporter share Exportador, and several indicators share the single-code class.
 * Lists whose element shape is not modeled are typed object arrays and keep whatever JSON tokens
 * arrive.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class ItemDuimpRetorno
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("identificacao")]
        public IdentificacaoItem Identificacao { get; set; }

        [JsonProperty("produto")]
        public Produto Produto { get; set; }

        [JsonProperty("caracterizacaoImportacao")]
        public CaracterizacaoImportacao CaracterizacaoImportacao { get; set; }

        /// <summary>
        /// The same one-field code class serves this indicator and the buyer-seller indicator.
        /// </summary>
        [JsonProperty("indicadorExportadorFabricante")]
        public IndicadorCompradorVendedor IndicadorExportadorFabricante { get; set; }

        /// <summary>
        /// Manufacturer and exporter share one shape, so a change to Exportador affects both.
        /// </summary>
        [JsonProperty("fabricante")]
        public Exportador Fabricante { get; set; }

        [JsonProperty("exportador")]
        public Exportador Exportador { get; set; }

        [JsonProperty("indicadorCompradorVendedor")]
        public IndicadorCompradorVendedor IndicadorCompradorVendedor { get; set; }

        [JsonProperty("mercadoria")]
        public ItemMercadoria Mercadoria { get; set; }

        [JsonProperty("condicaoVenda")]
        public CondicaoVenda CondicaoVenda { get; set; }

        /// <summary>
        /// Untyped arrays: their elements stay as raw JSON values and must be checked before use.
        /// </summary>
        [JsonProperty("lpcos")]
        public object[] Lpcos { get; set; }

        [JsonProperty("certificadoMercosul")]
        public object[] CertificadoMercosul { get; set; }

        [JsonProperty("declaracoesVinculadas")]
        public object[] DeclaracoesVinculadas { get; set; }

        [JsonProperty("dadosCambiais")]
        public DadosCambiais DadosCambiais { get; set; }

        [JsonProperty("atributosDuimp")]
        public object[] AtributosDuimp { get; set; }

        /// <summary>
        /// A single untyped value, not an array like the other attribute member.
        /// </summary>
        [JsonProperty("atributosFundamentoLegalDuimp")]
        public object AtributosFundamentoLegalDuimp { get; set; }

        [JsonProperty("dadosInsumoDrawbackIsencao")]
        public DadosInsumoDrawbackIsencao DadosInsumoDrawbackIsencao { get; set; }

        [JsonProperty("tributos")]
        public TributosItem Tributos { get; set; }
    }
}
