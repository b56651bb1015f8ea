/*
 * Maps an item's foreign exchange data, where only the coverage code is typed.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class DadosCambiais
    {
        [JsonProperty("coberturaCambial")]
        public IndicadorCompradorVendedor CoberturaCambial { get; set; }

        /// <summary>
        /// These four members are typed object, so a null, a number or a string in the response is
        /// read without error. Each must be type-checked when it is used.
        /// </summary>
        [JsonProperty("numeroROF")]
        public object NumeroRof { get; set; }

        [JsonProperty("instituicaoFinanciadora")]
        public object InstituicaoFinanciadora { get; set; }

        [JsonProperty("valorCoberturaCambial")]
        public object ValorCoberturaCambial { get; set; }

        [JsonProperty("motivoSemCobertura")]
        public object MotivoSemCobertura { get; set; }
    }
}
