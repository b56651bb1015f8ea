namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal
{
    /// <summary>
    /// Answer of the NFS-e service about an issued note.
    /// </summary>
    public class NotaFiscalEmissaoRetorno
    {
        public bool Sucesso { get; set; }
        public string Mensagem { get; set; }
        public NotaFiscalDadosRetorno DadosRetorno { get; set; }
    }
}
