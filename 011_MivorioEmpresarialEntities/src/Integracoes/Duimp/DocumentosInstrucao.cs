/*
 * Maps one instruction document as a type code plus a list of code and value keyword pairs.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class DocumentosInstrucao
    {
        [JsonProperty("tipo")]
        public MotivoSituacaoEspecial Tipo { get; set; }

        [JsonProperty("palavrasChave")]
        public PalavrasChave[] PalavrasChave { get; set; }
    }
}
