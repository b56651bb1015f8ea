/*
 * A payment method as described in JSON. It is shaped like the shipping method but has no type
 * field, and its image key maps to CaminhoImagem.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class FormaPagamentoLojaIntegrada
    {
        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        [JsonProperty(PropertyName = "imagem")]
        public string CaminhoImagem { get; set; }

        [JsonProperty(PropertyName = "codigo")]
        public string Codigo { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int CodigoExterno { get; set; }

        /// <summary>
        /// The property name is singular, but it is bound to the plural "configuracoes" key, the
        /// same key the shipping method uses for its settings.
        /// </summary>
        [MapeamentoGet(TipoMapeamento.Ignorar, typeof(ConfiguracaoDisponibilidade))]
        [MapeamentoSet(TipoMapeamento.Ignorar, typeof(ConfiguracaoDisponibilidadeLojaIntegrada))]
        [JsonProperty(PropertyName = "configuracoes")]
        public ConfiguracaoDisponibilidadeLojaIntegrada Configuracao { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }
    }
}
