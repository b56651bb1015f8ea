/*
 * A pair of flags nested under "configuracoes" in the shipping and payment method types.
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class ConfiguracaoDisponibilidadeLojaIntegrada
    {
        /// <summary>
        /// The key is capitalized, unlike "disponivel". Json.NET writes "Ativo" exactly as given
        /// and matches it case-insensitively on read.
        /// </summary>
        [JsonProperty(PropertyName = "Ativo")]
        public bool Ativo { get; set; }

        [JsonProperty(PropertyName = "disponivel")]
        public bool Disponivel { get; set; }
    }
}
