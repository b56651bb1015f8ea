namespace Mivorio.Empresarial.IntegracaoNfse.Entidades
{
    /// <summary>
    /// Query of an RPS already sent: its protocol and batch, the provider and the credentials.
    /// </summary>
    public class ConsultarRps
    {
        public string Protocolo { get; set; }
        public string NumeroLote { get; set; }
        public string SenhaCertificado { get; set; }
        public IdentificacaoRps IdentificacaoRps { get; set; }
        public string Certificado { get; set; }
        public Emissao.EntidadeNfse Prestador { get; set; }
        public bool Homologacao { get; set; }
        public string CodigoIbgeCidade { get; set; }
        public string Senha { get; set; }
    }
}
