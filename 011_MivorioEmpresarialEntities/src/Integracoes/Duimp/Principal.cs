/*
 * Maps a payment's principal: date, revenue code, bank account, tax type, amount and interest.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Principal
    {
        /// <summary>
        /// The date arrives as text and is not parsed here.
        /// </summary>
        [JsonProperty("dataPagamento")]
        public string DataPagamento { get; set; }

        [JsonProperty("codigoReceita")]
        public string CodigoReceita { get; set; }

        [JsonProperty("banco")]
        public string Banco { get; set; }

        /// <summary>
        /// Agency and account are longs, so any leading zeros in the source are lost.
        /// </summary>
        [JsonProperty("agencia")]
        public long Agencia { get; set; }

        [JsonProperty("conta")]
        public long Conta { get; set; }

        [JsonProperty("tributo")]
        public Tributo Tributo { get; set; }

        [JsonProperty("valor")]
        public double Valor { get; set; }

        [JsonProperty("juros")]
        public Juros Juros { get; set; }
    }
}
