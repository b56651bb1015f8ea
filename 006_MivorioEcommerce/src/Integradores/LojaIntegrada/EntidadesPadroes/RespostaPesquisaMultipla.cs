/*
 * Envelope of a list search: paging data under meta, and the objects payload typed as object.
 */
using Newtonsoft.Json;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.EntidadesPadroes
{
    public class RespostaPesquisaMultipla
    {
        [JsonProperty(PropertyName = "meta")]
        public PaginacaoPesquisa Paginacao { get; set; }

        [JsonProperty(PropertyName = "objects")]
        public object DadosPesquisados { get; set; }
    }
}
