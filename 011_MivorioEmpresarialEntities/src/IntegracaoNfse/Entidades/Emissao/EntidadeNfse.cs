namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao
{
    /// <summary>
    /// The provider, customer or intermediary of an NFS-e, with its contact and address read apart.
    /// </summary>
    public class EntidadeNfse
    {
        public int CodigoEntidade { get; set; }
        public string RazaoSocial { get; set; }
        public string Fantasia { get; set; }
        public string CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int CodigoMunicipio { get; set; }
        public ContatoNfse Contato { get; set; }
        public EnderecoNfse Endereco { get; set; }
    }
}
