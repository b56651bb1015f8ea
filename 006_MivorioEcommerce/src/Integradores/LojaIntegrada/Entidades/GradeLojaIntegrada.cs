/*
 * A product grid with its list of named variations, each of which points back to its grid by
 * resource path.
 */
using Newtonsoft.Json;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Mapper.Anotacoes;
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class GradeLojaIntegrada
    {
        /// <summary>
        /// A plain int with default handling ignored, so a Codigo of 0 is omitted on write.
        /// </summary>
        [JsonProperty(PropertyName = "id_externo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int Codigo { get; set; }

        /// <summary>
        /// Nullable, and only null is omitted, so an id of 0 is still written as 0.
        /// </summary>
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        public int? CodigoExterno { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }

        [JsonProperty(PropertyName = "nome_visivel")]
        public string NomeVisivel { get; set; }

        [JsonProperty(PropertyName = "resource_uri")]
        public string Caminho { get; set; }

        /// <summary>
        /// Starts as an empty list, so an untouched grid serializes "variacoes" as [] rather than
        /// null. On read, Json.NET by default adds items into this existing list.
        /// </summary>
        [MapeamentoGet(TipoMapeamento.Lista, typeof(List<GradeVariacao>))]
        [MapeamentoSet(TipoMapeamento.Lista, typeof(List<GradeVariacaoLojaIntegrada>))]
        [JsonProperty(PropertyName = "variacoes")]
        public List<GradeVariacaoLojaIntegrada> Variacoes { get; set; } = new List<GradeVariacaoLojaIntegrada>();
    }
}
