/*
 * Deserialization target for one CST entry: code, description, boolean indicators and the nested
 * list of tax classifications. JSON keys come from the attributes, so renaming a C# property
 * changes nothing on the wire, while changing an attribute string breaks the mapping.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Integracoes.ConformidadeFacil
{
    public class CSTClassificacaoTributariaResponse
    {
        [JsonProperty("CST")]
        public string codigo { get; set; }

        [JsonProperty("DescricaoCST")]
        public string descricao { get; set; }

        /// <summary>
        /// Each indicator is a non-nullable bool. A missing key leaves it false, while a JSON null
        /// makes Newtonsoft throw.
        /// </summary>
        [JsonProperty("IndIBSCBS")]
        public bool indicadorIBSCBS { get; set; }

        [JsonProperty("IndRedBC")]
        public bool indicadorReducaoBaseCalculo { get; set; }

        [JsonProperty("IndRedAliq")]
        public bool indicadorReducaoAliquota { get; set; }

        [JsonProperty("IndTransfCred")]
        public bool indicadorTransfCredito { get; set; }

        [JsonProperty("IndDif")]
        public bool indicadorDiferimento { get; set; }

        [JsonProperty("IndAjusteCompet")]
        public bool indicadorAjusteCompetencia { get; set; }

        [JsonProperty("IndIBSCBSMono")]
        public bool indicadorIBSCBSMonofasico { get; set; }

        [JsonProperty("IndCredPresIBSZFM")]
        public bool indicadorCreditoPresumidoIBSZFM {  get; set; }

        /// <summary>
        /// Null, not empty, when the key is absent.
        /// </summary>
        [JsonProperty("classificacoesTributarias")]
        public List<ClassificacaoTributariaResponse> classificacoesTributarias { get; set; }
    }
}
