/*
 * Deserializes a commercial-brand record from the SIGA API, with its agrochemical product nested
 * in a second type. The outer type holds brand code, names, package quantity, unit and packaging;
 * the inner one holds the product id, registration, name and hazard or usage flags.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ApiSigaConsultaMarcaComercialRetornoDto
    {
        [JsonProperty("codMarcaComercial")]
        public long CodigoMarcaComercial { get; set; }

        [JsonProperty("descricaoCompletaMarcaComercial")]
        public string DescricaoCompletaMarcaComercial { get; set; }

        [JsonProperty("nomeMarcaComercial")]
        public string NomeMarcaComercial { get; set; }

        [JsonProperty("quantidade")]
        public int Quantidade { get; set; }

        [JsonProperty("unidadeMedida")]
        public string UnidadeMedida { get; set; }

        [JsonProperty("embalagem")]
        public string Embalagem { get; set; }

        /// <summary>
        /// Null when the response omits or nulls "produtoAgrotoxico", so check it before reading
        /// its fields.
        /// </summary>
        [JsonProperty("produtoAgrotoxico")]
        public ApiSigaProdutoAgrotoxicoRetornoDto ProdutoAgrotoxico { get; set; }
    }

    public class ApiSigaProdutoAgrotoxicoRetornoDto
    {
        [JsonProperty("idAgrotoxico")]
        public long IdAgrotoxico { get; set; }

        [JsonProperty("registroMapaIbama")]
        public string RegistroMapaIbama { get; set; }

        [JsonProperty("nomeProdutoAgrotoxico")]
        public string NomeProdutoAgrotoxico { get; set; }

        /// <summary>
        /// Plain bools: a flag absent from the JSON stays false, so absence and false cannot be
        /// told apart.
        /// </summary>
        [JsonProperty("inflamavel")]
        public bool IsInflamavel { get; set; }

        [JsonProperty("corrosivo")]
        public bool IsCorrosivo { get; set; }

        [JsonProperty("produtoBiologico")]
        public bool IsProdutoBiologico { get; set; }

        [JsonProperty("agriculturaOrganica")]
        public bool IsAgriculturaOrganica { get; set; }

        [JsonProperty("dispensaReceita")]
        public bool IsDispensaReceita { get; set; }

        [JsonProperty("hormonal")]
        public bool IsHormonal { get; set; }
    }
}
