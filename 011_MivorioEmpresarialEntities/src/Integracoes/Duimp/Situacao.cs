/*
 * Maps the declaration's situation block. It has status strings for the declaration, rectification
 * analysis, licensing and cargo control, plus customs inspection entries per body.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Situacao
    {
        [JsonProperty("situacaoDuimp")]
        public string SituacaoDuimp { get; set; }

        [JsonProperty("situacaoAnaliseRetificacao")]
        public string SituacaoAnaliseRetificacao { get; set; }

        [JsonProperty("situacaoLicenciamento")]
        public string SituacaoLicenciamento { get; set; }

        [JsonProperty("controleCarga")]
        public string ControleCarga { get; set; }

        /// <summary>
        /// Typed array with one entry per body. The consenting-body array that follows is left as
        /// untyped objects.
        /// </summary>
        [JsonProperty("situacaoConferenciaAduaneira")]
        public SituacaoConferenciaAduaneira[] SituacaoConferenciaAduaneira { get; set; }

        [JsonProperty("situacaoConferenciaAnuente")]
        public object[] SituacaoConferenciaAnuente { get; set; }
    }
}
