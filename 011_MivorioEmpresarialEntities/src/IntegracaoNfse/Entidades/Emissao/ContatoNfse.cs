namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao
{
    /// <summary>
    /// Phone and e-mail of an NFS-e party.
    /// </summary>
    public class ContatoNfse
    {
        public string Telefone { get; set; }
        public string TelefoneDdd { get; set; }
        public string Email { get; set; }
    }
}
