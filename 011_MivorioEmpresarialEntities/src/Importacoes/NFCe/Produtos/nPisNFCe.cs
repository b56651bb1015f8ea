namespace Mivorio.Empresarial.Entities.Importacoes.NFCe.Produtos
{
    /// <summary>
    /// PIS of a consumer invoice item, as text.
    /// </summary>
    public class nPisNFCe
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pPIS { get; set; }
        public string vPIS { get; set; }
    }
}
