/*
 * One payment entry: the declaration version it came from and its principal details.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Pagamento
    {
        [JsonProperty("versaoOrigem")]
        public long VersaoOrigem { get; set; }

        [JsonProperty("principal")]
        public Principal Principal { get; set; }
    }
}
