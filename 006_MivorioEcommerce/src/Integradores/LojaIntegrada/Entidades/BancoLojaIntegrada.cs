/*
 * Carries a bank record exchanged as JSON with the remote store API, with Json.NET attributes
 * mapping each JSON key onto a property.
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class BancoLojaIntegrada
    {
        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "imagem")]
        public string CaminhoImagem { get; set; }

        /// <summary>
        /// The JSON "id" lands here and "codigo" goes to CodigoBanco; both are int, so a
        /// non-numeric value fails deserialization.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int CodigoExterno { get; set; }

        [JsonProperty(PropertyName = "codigo")]
        public int CodigoBanco { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }
    }
}
