/*
 * Newtonsoft.Json shape of the meta block of a list search, holding the previous and next paths,
 * limit, offset and total_count.
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.EntidadesPadroes
{
    public class PaginacaoPesquisa
    {
        [JsonProperty(PropertyName = "previous")]
        public string CaminhoPesquisaAnterior { get; set; }

        [JsonProperty(PropertyName = "next")]
        public string CaminhoProximaPesquisa { get; set; }

        [JsonProperty(PropertyName = "limit")]
        public int NumeroLimitePesquisa { get; set; }

        [JsonProperty(PropertyName = "offset")]
        public int NumeroPosicao { get; set; }

        [JsonProperty(PropertyName = "total_count")]
        public int QuantidadeRegistro { get; set; }
    }
}
