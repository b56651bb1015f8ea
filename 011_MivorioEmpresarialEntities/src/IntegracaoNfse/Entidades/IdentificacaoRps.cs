namespace Mivorio.Empresarial.IntegracaoNfse.Entidades
{
    /// <summary>
    /// Number, batch and series that identify an RPS.
    /// </summary>
    public class IdentificacaoRps
    {
        public string Numero { get; set; }
        public string NumeroLote { get; set; }
        public string Serie { get; set; }
    }
}
