/*
 * Administrative treatment block: a typed processing result plus per-item entries left as untyped
 * objects.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class TratamentoAdministrativo
    {
        [JsonProperty("resultadoProcessamentoTA")]
        public ResultadoProcessamentoTa ResultadoProcessamentoTa { get; set; }

        [JsonProperty("itensTratamentoAdministrativo")]
        public object[] ItensTratamentoAdministrativo { get; set; }
    }
}
