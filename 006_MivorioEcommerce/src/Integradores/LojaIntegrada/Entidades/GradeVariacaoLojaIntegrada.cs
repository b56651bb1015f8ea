/*
 * One variation within a grid, linked back to its grid through a resource path held as a string.
 */
using Newtonsoft.Json;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Entidades
{
    public class GradeVariacaoLojaIntegrada
    {
        /// <summary>
        /// Left out of outgoing JSON when null, so a variation that has not been created yet is
        /// sent without a path.
        /// </summary>
        [JsonProperty(PropertyName = "resource_uri", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Caminho { get; set; }

        /// <summary>
        /// The set rule carries the prefix "/api/v1/grades/". The get rule captures the trailing
        /// digits, so "/api/v1/grades/12" yields "12". Both rules are tagged TipoRestricao.Nao.
        /// </summary>
        [ConversaoSet(TipoConversaoRestricao.ConverterRestricao, TipoRestricao.Nao, "/api/v1/grades/")]
        [ConversaoGet(TipoConversaoRestricao.ECompararCaminho, TipoRestricao.Nao, "/api/v1/grades/(\\d+)")]
        [JsonProperty(PropertyName = "grade", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string CodigoExternoGrade { get; set; }

        [JsonProperty(PropertyName = "id_externo", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int? Codigo { get; set; }

        /// <summary>
        /// Omitted on write while still 0; "id_externo" is omitted in the same way while null.
        /// </summary>
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int CodigoExterno { get; set; }

        [JsonProperty(PropertyName = "nome")]
        public string Nome { get; set; }
    }
}
