/*
 * One body's customs inspection status.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class SituacaoConferenciaAduaneira
    {
        [JsonProperty("siglaOrgao")]
        public string SiglaOrgao { get; set; }

        [JsonProperty("situacao")]
        public string Situacao { get; set; }

        /// <summary>
        /// Both indicators are kept as strings, not booleans, so callers compare text values.
        /// </summary>
        [JsonProperty("indicadorAutorizacaoEntrega")]
        public string IndicadorAutorizacaoEntrega { get; set; }

        [JsonProperty("indicadorDesembaracoDecisaoJudicial")]
        public string IndicadorDesembaracoDecisaoJudicial { get; set; }
    }
}
