namespace Mivorio.Empresarial.Entities.Importacoes.NFCe
{
    /// <summary>
    /// One payment (detPag) of a consumer invoice, as text; the card fields are filled only for card payments.
    /// </summary>
    public class nPagamentoNFCe
    {
        public string nChave { get; set; }
        public string tPag { get; set; }
        public string vPag { get; set; }
        public string tpIntegra { get; set; }
        public string CNPJ { get; set; }
        public string tBand { get; set; }
        public string cAut { get; set; }
    }
}
