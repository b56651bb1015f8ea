/*
 * Deserialization target for one tax classification inside a CST entry. It holds the code,
 * description, IBS and CBS reduction percentages and a rate type string. It also holds boolean
 * flags for regular taxation, credits, each document kind it applies to and monophase treatment.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Entities.Integracoes.ConformidadeFacil
{
    public class ClassificacaoTributariaResponse
    {
        [JsonProperty("cClassTrib")]
        public string codigo { get; set; }

        [JsonProperty("DescricaoClassTrib")]
        public string descricao { get; set; }

        /// <summary>
        /// The reduction percentages are non-nullable decimals. A missing key gives 0 and a JSON
        /// null throws, as with the bool flags.
        /// </summary>
        [JsonProperty("pRedIBS")]
        public decimal percentualReducaoIBS { get; set; }

        [JsonProperty("pRedCBS")]
        public decimal percentualReducaoCBS { get; set; }

        [JsonProperty("IndRedutorBC")]
        public bool indicadorRedutorBaseCalculo { get; set; }

        [JsonProperty("IndTribRegular")]
        public bool indicadorTributoRegular { get; set; }

        [JsonProperty("IndCredPresOper")]
        public bool indicadorCreditoPresumido { get; set; }

        [JsonProperty("IndEstornoCred")]
        public bool indicadorEstornoCredito { get; set; }

        /// <summary>
        /// Free text besides code and description. No allowed values are checked here.
        /// </summary>
        [JsonProperty("TipoAliquota")]
        public string tipoAliquota { get; set; }

        /// <summary>
        /// From here through IndDERE, each flag is tied to one document kind. The C# names follow
        /// the JSON suffix with changed casing, as in indicadorNFce for IndNFCe.
        /// </summary>
        [JsonProperty("IndNFe")]
        public bool indicadorNfe { get; set; }

        [JsonProperty("IndNFCe")]
        public bool indicadorNFce { get; set; }

        [JsonProperty("IndCTe")]
        public bool indicadorCTe { get; set; }

        [JsonProperty("IndCTeOS")]
        public bool indicadorCTeOS { get; set; }

        [JsonProperty("IndBPe")]
        public bool indicadorBPe { get; set; }

        [JsonProperty("IndNF3e")]
        public bool indicadorNF3e { get; set; }

        [JsonProperty("IndNFCom")]
        public bool indicadorNFCom { get; set; }

        [JsonProperty("IndNFSE")]
        public bool indicadorNFSE { get; set; }

        [JsonProperty("IndBPeTM")]
        public bool indicadorBPeTM { get; set; }

        [JsonProperty("IndBPeTA")]
        public bool indicadorBPeTA { get; set; }

        [JsonProperty("IndNFAg")]
        public bool indicadorNFAg { get; set; }

        [JsonProperty("IndNFSVIA")]
        public bool indicadorNFSVIA { get; set; }

        [JsonProperty("IndNFABI")]
        public bool indicadorNFABI { get; set; }

        [JsonProperty("IndNFGas")]
        public bool indicadorNFGas { get; set; }

        [JsonProperty("IndDERE")]
        public bool indicadorDERE { get; set; }

        /// <summary>
        /// A bool despite the word Percentual, so a numeric JSON value other than 0 or 1 will not
        /// hold a percentage here.
        /// </summary>
        [JsonProperty("IndPercentualDiferencaBioCombustivel")]
        public bool indicadorPercentualDiferencaBioCombustivel { get; set; }

        /// <summary>
        /// The three monofasia flags are independent bools. Nothing here enforces that at most one
        /// is true.
        /// </summary>
        [JsonProperty("MonofasiaPadrao")]
        public bool monofasiaPadrao { get; set; }

        [JsonProperty("MonofasiaSujeitaRetencao")]
        public bool monofasiaSujeitaRetencao { get; set; }

        [JsonProperty("MonofasiaRetidaAnt")]
        public bool monofasiaRetidaAnteriormente { get; set; }
    }
}
