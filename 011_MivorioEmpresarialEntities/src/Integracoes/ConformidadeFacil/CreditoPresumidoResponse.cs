/*
 * Deserialization target for one presumed-credit code. It holds an integer code, a description,
 * boolean indicators and separate IBS and CBS validity periods.
 */
using Newtonsoft.Json;
using System;

namespace Mivorio.Empresarial.Entities.Integracoes.ConformidadeFacil
{
    public class CreditoPresumidoResponse
    {
        /// <summary>
        /// An int, so a missing key gives 0 and a JSON null throws.
        /// </summary>
        [JsonProperty("codCredPres")]
        public int codigo { get; set; }

        [JsonProperty("descrCredPres")]
        public string descricao { get; set; }

        [JsonProperty("indApropriaDfe")]
        public bool indicadorApropriaDfe { get; set; }

        [JsonProperty("indApropriaEvento")]
        public bool indicadorApropriaEvento { get; set; }

        [JsonProperty("indCondSuspensiva")]
        public bool indicadorCondicaoSuspensiva { get; set; }

        [JsonProperty("indIbs")]
        public bool indicadorIbs { get; set; }

        [JsonProperty("indCbs")]
        public bool indicadorCbs { get; set; }

        /// <summary>
        /// The validity dates are nullable, so a JSON null or missing key leaves them null. A
        /// non-null value that Newtonsoft cannot read as a date makes deserialization fail.
        /// </summary>
        [JsonProperty("dthIniVigIbs")]
        public DateTime? dataInicioVigenciaIbs { get; set; }

        [JsonProperty("dthFimVigIbs")]
        public DateTime? dataFimVigenciaIbs { get; set; }

        [JsonProperty("dthIniVigCbs")]
        public DateTime? dataInicioVigenciaCbs { get; set; }

        [JsonProperty("dthFimVigCbs")]
        public DateTime? dataFimVigenciaCbs { get; set; }

        [JsonProperty("indDeduzCredPres")]
        public bool indicadorDeduzCreditoPresumido { get; set; }
    }
}
