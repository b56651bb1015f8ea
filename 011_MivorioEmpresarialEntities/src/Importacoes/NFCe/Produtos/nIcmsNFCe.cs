namespace Mivorio.Empresarial.Entities.Importacoes.NFCe.Produtos
{
    /// <summary>
    /// ICMS of a consumer invoice item, as text.
    /// </summary>
    public class nIcmsNFCe
    {
        public string orig { get; set; }
        public string CST { get; set; }
        public string CSOSN { get; set; }
        public string vBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
    }
}
