/*
 * BRL amounts of a calculated tax. The numeric stages are nullable, so a JSON null is read as
 * null.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class ValoresBrl
    {
        [JsonProperty("calculado")]
        public double? Calculado { get; set; }

        /// <summary>
        /// The reduction and suspended amounts are untyped object and accept any JSON value.
        /// </summary>
        [JsonProperty("aReduzir")]
        public object AReduzir { get; set; }

        [JsonProperty("devido")]
        public double? Devido { get; set; }

        [JsonProperty("suspenso")]
        public object Suspenso { get; set; }

        [JsonProperty("aRecolher")]
        public double? ARecolher { get; set; }

        [JsonProperty("recolhido")]
        public double? Recolhido { get; set; }
    }
}
