namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    /// <summary>
    /// Six boolean flags named after parts of an accounting history text; all of them default to
    /// false.
    /// </summary>
    public sealed class ConfiguracaoHistoricoContabil
    {
        public bool xComplemento { get; set; }
        public bool xDocumento { get; set; }
        public bool xEntidade { get; set; }
        public bool xCheque { get; set; }
        public bool xParcela { get; set; }
        public bool xReferente { get; set; }
    }
}
