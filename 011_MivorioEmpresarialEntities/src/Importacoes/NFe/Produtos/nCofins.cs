namespace Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos
{
    /// <summary>
    /// COFINS of an item, as text.
    /// </summary>
    public class nCofins
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pCOFINS { get; set; }
        public string vCOFINS { get; set; }
        public string qBCProd { get; set; }
        public string vAliqProd { get; set; }
    }
}
