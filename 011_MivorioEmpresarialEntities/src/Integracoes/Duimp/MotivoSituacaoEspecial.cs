/*
 * Single-code wrapper, reused in Carga for the unit, the origin country and the special situation.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class MotivoSituacaoEspecial
    {
        [JsonProperty("codigo")]
        public string Codigo { get; set; }
    }
}
