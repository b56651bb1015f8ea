/*
 * Maps an import characterization indicator.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class CaracterizacaoImportacao
    {
        [JsonProperty("indicador")]
        public string Indicador { get; set; }

        /// <summary>
        /// Typed object, so any JSON value, including null, is accepted as it arrives.
        /// </summary>
        [JsonProperty("ni")]
        public object Ni { get; set; }
    }
}
