/*
 * A shipment in JSON: its id, delivery time, price, creation and change timestamps, and the nested
 * shipping method.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Mapper.Anotacoes;
using System;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class EnvioLojaIntegrada
    {
        [JsonProperty(PropertyName = "id")]
        public int CodigoExterno { get; set; }

        [JsonProperty(PropertyName = "prazo")]
        public int Prazo { get; set; }

        [JsonProperty(PropertyName = "valor")]
        public decimal Valor { get; set; }
        /// <summary>
        /// Non-nullable, so a missing date key leaves DateTime.MinValue rather than null. The same
        /// holds for DataModificacao.
        /// </summary>
        [JsonProperty(PropertyName = "data_criacao")]
        public DateTime DataCriacao { get; set; }

        [JsonProperty(PropertyName = "data_modificacao")]
        public DateTime DataModificacao { get; set; }

        /// <summary>
        /// The nested method is tagged TipoMapeamento.Ignorar on both mapper sides, unlike the list
        /// and enum properties elsewhere, which use Lista or Padrao.
        /// </summary>
        [MapeamentoGet(TipoMapeamento.Ignorar, typeof(FormaEnvio))]
        [MapeamentoSet(TipoMapeamento.Ignorar, typeof(FormaEnvioLojaIntegrada))]
        [JsonProperty(PropertyName = "forma_envio")]
        public FormaEnvioLojaIntegrada FormaEnvio { get; set; }
    }
}
