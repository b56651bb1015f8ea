namespace Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos
{
    /// <summary>
    /// PIS of an item, as text.
    /// </summary>
    public class nPis
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pPIS { get; set; }
        public string vPIS { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
    }
}
