/*
 * Maps the documents block. Instruction documents and dossiers are typed, while processes and
 * foreign export declarations are left as untyped object arrays.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Duimp
{
    using Newtonsoft.Json;

    public class Documentos
    {
        [JsonProperty("documentosInstrucao")]
        public DocumentosInstrucao[] DocumentosInstrucao { get; set; }

        /// <summary>
        /// Elements take whatever JSON token arrives, so callers must check their runtime type.
        /// </summary>
        [JsonProperty("processos")]
        public object[] Processos { get; set; }

        [JsonProperty("declaracoesExportacaoEstrangeira")]
        public object[] DeclaracoesExportacaoEstrangeira { get; set; }

        [JsonProperty("dossies")]
        public Dossy[] Dossies { get; set; }
    }
}
