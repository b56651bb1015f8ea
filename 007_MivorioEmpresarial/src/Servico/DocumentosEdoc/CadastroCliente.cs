/*
 * Maps a client registration record to and from JSON through Newtonsoft.Json. Every property is
 * marked DefaultValueHandling.Populate, so a property missing from the JSON being read is set to
 * its default rather than keeping whatever the target object already held. No member has a
 * DefaultValueAttribute, so that default is null for the strings and 0 for Numero. Populate does
 * not skip defaults when writing, so null and zero values still appear in serialized output.
 */
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Servico.DocumentosEdoc
{
    public class CadastroCliente
    {
        #region Propriedades

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Cliente { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Bairro { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Cep { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Cidade { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string CodigoCliente { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string CompanyId { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Complemento { get; set; }

        /// <summary>
        /// DataDesativacao and Desativado are both strings, so the text received is kept as is and
        /// never read as a date or a boolean.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string DataDesativacao { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Desativado { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Email { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Estado { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string InscricaoEstadual { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string InscricaoFederal { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string InscricaoMunicipal { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Logadouro { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Nome { get; set; }

        /// <summary>
        /// Numero is the only non-string property, so a missing key gives 0 and a value that cannot
        /// be converted to an integer makes deserialization throw.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public int Numero { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Organizacao { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string SubsidiaryId { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string Telefone { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string WebSite { get; set; }

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public string ContactId { get; set; }

        #endregion Propriedades
    }
}
