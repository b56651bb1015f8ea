/*
 * Tracks one update script: its text, version and hash, whether and when it ran, any error
 * message, the original script it relates to, and the user who corrected it.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ScriptAtualizacaoDto
    {
        public int? Codigo { get; set; }
        public string Script { get; set; }
        public string Versao { get; set; }
        public bool Executado { get; set; }
        public DateTime? DataExecucao { get; set; }
        public string MensagemErro { get; set; }
        public string Hash { get; set; }
        public int? CodigoScriptOriginal { get; set; }
        public int? CodigoUsuarioCorrecao { get; set; }
    }
}
