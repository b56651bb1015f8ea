/*
 * Maps a payment's interest details. Every member is typed object, so each accepts any JSON value,
 * including null, and must be checked and converted before use.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Juros
    {
        [JsonProperty("codigoReceita")]
        public object CodigoReceita { get; set; }

        [JsonProperty("valor")]
        public object Valor { get; set; }

        [JsonProperty("dataPagamentoJuros")]
        public object DataPagamentoJuros { get; set; }

        [JsonProperty("bancoJuros")]
        public object BancoJuros { get; set; }

        [JsonProperty("agenciaJuros")]
        public object AgenciaJuros { get; set; }

        [JsonProperty("contaJuros")]
        public object ContaJuros { get; set; }
    }
}
