/*
 * Reads the cargo block of the return with Newtonsoft, mapping each camelCase key to a property
 * through JsonProperty.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Carga
    {
        /// <summary>
        /// The declared unit, origin country and special-situation reason all reuse the
        /// single-codigo shape, so only a code string is read for each.
        /// </summary>
        [JsonProperty("unidadeDeclarada")]
        public MotivoSituacaoEspecial UnidadeDeclarada { get; set; }

        [JsonProperty("tipoIdentificacaoCarga")]
        public string TipoIdentificacaoCarga { get; set; }

        [JsonProperty("identificacao")]
        public string Identificacao { get; set; }

        /// <summary>
        /// Insurance reuses the Frete shape: a currency code plus a nullable amount.
        /// </summary>
        [JsonProperty("seguro")]
        public Frete Seguro { get; set; }

        [JsonProperty("frete")]
        public Frete Frete { get; set; }

        [JsonProperty("paisProcedencia")]
        public MotivoSituacaoEspecial PaisProcedencia { get; set; }

        [JsonProperty("motivoSituacaoEspecial")]
        public MotivoSituacaoEspecial MotivoSituacaoEspecial { get; set; }
    }
}
