/*
 * A shipping method as described in JSON, with its code, name, image, type and a nested
 * availability settings object. The shipment type embeds it under "forma_envio".
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class FormaEnvioLojaIntegrada
    {
        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "codigo")]
        public string Codigo { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int CodigoExterno { get; set; }

        /// <summary>
        /// The nested settings use the shared flags type. The mapper tags mark the property Ignorar
        /// in both directions, so it is not paired the way the Lista and Padrao properties are.
        /// </summary>
        [MapeamentoGet(TipoMapeamento.Ignorar, typeof(ConfiguracaoDisponibilidade))]
        [MapeamentoSet(TipoMapeamento.Ignorar, typeof(ConfiguracaoDisponibilidadeLojaIntegrada))]
        [JsonProperty(PropertyName = "configuracoes")]
        public ConfiguracaoDisponibilidadeLojaIntegrada Configuracoes { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }

        [JsonProperty(PropertyName = "imagem")]
        public string Imagem { get; set; }

        [JsonProperty(PropertyName = "tipo")]
        public string Tipo { get; set; }
    }
}
