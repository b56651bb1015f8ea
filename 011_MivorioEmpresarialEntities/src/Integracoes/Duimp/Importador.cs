/*
 * Maps the importer as a type string and its ni identifier, both kept as text.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Importador
    {
        [JsonProperty("tipoImportador")]
        public string TipoImportador { get; set; }

        [JsonProperty("ni")]
        public string Ni { get; set; }
    }
}
