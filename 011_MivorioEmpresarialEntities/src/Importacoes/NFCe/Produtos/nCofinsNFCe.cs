namespace Mivorio.Empresarial.Entities.Importacoes.NFCe.Produtos
{
    /// <summary>
    /// COFINS of a consumer invoice item, as text.
    /// </summary>
    public class nCofinsNFCe
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pCOFINS { get; set; }
        public string vCOFINS { get; set; }
    }
}
