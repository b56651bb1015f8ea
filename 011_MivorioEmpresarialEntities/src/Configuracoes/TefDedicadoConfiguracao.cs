namespace Mivorio.Empresarial.Entities.Configuracoes
{
    /// <summary>
    /// Settings for a dedicated TEF terminal; TipoTef names the file type the terminal uses.
    /// </summary>
    public class TefDedicadoConfiguracao
    {
        public string Servidor { get; set; }
        public string LojaTef { get; set; }
        public string TerminalTef { get; set; }
        public string CodigoPOS { get; set; }
        /// <summary>
        /// Tipo do arquivo do TEF dedicado (Fiserv, Cielo)
        /// </summary>
        public string TipoTef { get; set; }
    }
}
