/*
 * Filter and paging body for a commercial-brand search. Every property is nullable and marked to
 * be left out of the JSON when null, so only what a caller sets reaches the request. The paging
 * constructor fills page and rows per page; the parameterless one produces an empty object until
 * properties are assigned.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ApiSigaConsultaMarcaComercialEnvioDto
    {
        [JsonProperty("page", NullValueHandling = NullValueHandling.Ignore)]
        public int? NumeroPagina { get; set; }

        [JsonProperty("rowsPerPage", NullValueHandling = NullValueHandling.Ignore)]
        public int? RegistrosPorPagina { get; set; }

        /// <summary>
        /// The flags are three-state: null drops the key, while false is still sent, so IsCorrosivo
        /// = false adds "corrosivo":false and leaving it null adds nothing.
        /// </summary>
        [JsonProperty("agriculturaOrganica", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsAgriculturaOrganica { get; set; }

        [JsonProperty("corrosivo", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsCorrosivo { get; set; }

        [JsonProperty("dispensaReceita", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDispensaReceita { get; set; }

        [JsonProperty("inflamavel", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsInflamavel { get; set; }

        [JsonProperty("nomeMarcaComercial", NullValueHandling = NullValueHandling.Ignore)]
        public string NomeMarcaComercial { get; set; }

        [JsonProperty("nomeProdutoAgrotoxico", NullValueHandling = NullValueHandling.Ignore)]
        public string NomeProdutoAgrotoxico { get; set; }

        [JsonProperty("produtoBiologico", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsProdutoBiologico { get; set; }

        [JsonProperty("registroMapaIbama", NullValueHandling = NullValueHandling.Ignore)]
        public string CodigoRegistroMapaIbama { get; set; }

        [JsonProperty("ultimosAtualizados", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsUltimosAtualizados { get; set; }

        public ApiSigaConsultaMarcaComercialEnvioDto()
        {
        }

        /// <summary>
        /// For page 2 with 50 rows and nothing else set, the body is {"page":2,"rowsPerPage":50}.
        /// </summary>
        public ApiSigaConsultaMarcaComercialEnvioDto(int numeroPagina, int registrosPorPagina)
        {
            NumeroPagina = numeroPagina;
            RegistrosPorPagina = registrosPorPagina;
        }
    }
}
