/*
 * Shape shared by an item's exporter and its manufacturer.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class Exportador
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }

        /// <summary>
        /// Version is kept as a string here, while IdentificacaoItem reads its version as long.
        /// </summary>
        [JsonProperty("versao")]
        public string Versao { get; set; }

        [JsonProperty("niOperador")]
        public string NiOperador { get; set; }

        /// <summary>
        /// Country reuses the single-code class.
        /// </summary>
        [JsonProperty("pais")]
        public IndicadorCompradorVendedor Pais { get; set; }
    }
}
