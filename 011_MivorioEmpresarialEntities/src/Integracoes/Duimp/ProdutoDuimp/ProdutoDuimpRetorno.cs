/*
 * Reads a product catalog entry. It holds a description, a denomination, a modality and an NCM
 * code, plus typed simple attributes and untyped multivalued or composite ones. It also holds
 * internal codes, a root taxpayer number, a code, a version and a situation.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ProdutoDuimp
{
    using Newtonsoft.Json;

    public class ProdutoDuimpRetorno
    {
        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("denominacao")]
        public string Denominacao { get; set; }

        [JsonProperty("modalidade")]
        public string Modalidade { get; set; }

        /// <summary>
        /// Held as long, so an NCM with leading zeros loses them, unlike the string NCM kept in
        /// DeclaracaoUnicaImportacaoAdicao.
        /// </summary>
        [JsonProperty("ncm")]
        public long Ncm { get; set; }

        [JsonProperty("atributos")]
        public Atributo[] Atributos { get; set; }

        [JsonProperty("atributosMultivalorados")]
        public object[] AtributosMultivalorados { get; set; }

        [JsonProperty("atributosCompostos")]
        public object[] AtributosCompostos { get; set; }

        [JsonProperty("atributosCompostosMultivalorados")]
        public object[] AtributosCompostosMultivalorados { get; set; }

        [JsonProperty("codigosInterno")]
        public string[] CodigosInterno { get; set; }

        /// <summary>
        /// Also a long, so any leading zeros of the root number are lost.
        /// </summary>
        [JsonProperty("cpfCnpjRaiz")]
        public long CpfCnpjRaiz { get; set; }

        [JsonProperty("codigo")]
        public long Codigo { get; set; }

        [JsonProperty("versao")]
        public long Versao { get; set; }

        [JsonProperty("situacao")]
        public string Situacao { get; set; }
    }
}
