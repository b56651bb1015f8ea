namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades
{
    /// <summary>
    /// Address of the issuing company sent to the NFS-e service.
    /// </summary>
    public class Endereco
    {
        /// <summary>The service's own id of the city (not the IBGE code).</summary>
        public long Id { get; set; }
        public string Logradouro { get; set; }
        public string Bairro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Cep { get; set; }
    }
}
