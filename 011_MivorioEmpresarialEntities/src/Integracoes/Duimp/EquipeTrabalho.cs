/*
 * Maps one work team entry from the response as an organ acronym, a code and a description, all
 * kept as strings.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class EquipeTrabalho
    {
        [JsonProperty("siglaOrgao")]
        public string SiglaOrgao { get; set; }
        
        [JsonProperty("codigo")]
        public string Codigo { get; set; }
        
        [JsonProperty("descricao")]
        public string Descricao { get; set; }
    }
}
