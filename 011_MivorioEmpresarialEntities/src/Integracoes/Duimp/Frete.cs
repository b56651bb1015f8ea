/*
 * An amount in the negotiated currency with its currency code, reused for insurance in Carga.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Frete
    {
        [JsonProperty("codigoMoedaNegociada")]
        public string CodigoMoedaNegociada { get; set; }

        /// <summary>
        /// Nullable, so a JSON null is read as null instead of failing the conversion.
        /// </summary>
        [JsonProperty("valorMoedaNegociada")]
        public double? ValorMoedaNegociada { get; set; }
    }
}
