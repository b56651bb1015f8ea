namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao
{
    /// <summary>
    /// Construction work (obra) an NFS-e refers to.
    /// </summary>
    public class ObraNfse
    {
        public int Codigo { get; set; }
        public string CodigoObra { get; set; }
        public string CodigoART { get; set; }
        public string DescricaoObra { get; set; }
        public string IncricaoImobiliariaFiscal { get; set; }
    }
}
