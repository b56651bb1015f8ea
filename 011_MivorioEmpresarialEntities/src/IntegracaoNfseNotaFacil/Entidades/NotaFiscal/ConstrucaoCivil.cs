namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal
{
    /// <summary>
    /// Construction-work data of an NFS-e (obra, ART and material value).
    /// </summary>
    public class ConstrucaoCivil
    {
        public string CodigoObra { get; set; }
        public string CodigoArt { get; set; }
        public decimal ValorMaterial { get; set; }
    }
}
