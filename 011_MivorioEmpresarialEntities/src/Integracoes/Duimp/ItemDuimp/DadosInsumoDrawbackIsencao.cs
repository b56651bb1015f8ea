/*
 * Maps two untyped references. Because they are typed object, each accepts any JSON value,
 * including null.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp.ItemDuimp
{
    using Newtonsoft.Json;

    public class DadosInsumoDrawbackIsencao
    {
        [JsonProperty("numeroAtoDuimpInsumo")]
        public object NumeroAtoDuimpInsumo { get; set; }

        [JsonProperty("itemAtoDuimpInsumo")]
        public object ItemAtoDuimpInsumo { get; set; }
    }
}
