/*
 * Maps the identification block of the response.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Identificacao
    {
        /// <summary>
        /// The JSON key numero is stored in NumeroDI.
        /// </summary>
        [JsonProperty("numero")]
        public string NumeroDI { get; set; }

        [JsonProperty("versao")]
        public long Versao { get; set; }

        [JsonProperty("importador")]
        public Importador Importador { get; set; }

        /// <summary>
        /// Kept as raw text. Filling a DateTime such as DeclaracaoUnicaImportacao.DataRegistro
        /// needs an explicit parse.
        /// </summary>
        [JsonProperty("dataRegistro")]
        public string DataRegistro { get; set; }

        [JsonProperty("responsavelRegistroNumero")]
        public string ResponsavelRegistroNumero { get; set; }

        [JsonProperty("informacaoComplementar")]
        public string InformacaoComplementar { get; set; }

        [JsonProperty("chaveAcesso")]
        public string ChaveAcesso { get; set; }
    }
}
