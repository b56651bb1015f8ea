namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades
{
    /// <summary>
    /// Phone of a company or customer sent to the NFS-e service.
    /// </summary>
    public class Telefone
    {
        public string Ddd { get; set; }
        public string Numero { get; set; }
    }
}
