/*
 * Describes one product line of an NFC-e, tied back to its note by nChave and nItem, with every
 * quantity and amount held as an unparsed string.
 */
using Mivorio.Empresarial.Entities.Importacoes.NFCe.Produtos;

namespace Mivorio.Empresarial.Entities.Importacoes.NFCe
{
    public class nProdutosNFCe
    {
        public string nItem { get; set; }
        public string nChave { get; set; }
        public string cProd { get; set; }
        public string cEAN { get; set; }
        public string xProd { get; set; }
        public string NCM { get; set; }
        public string CFOP { get; set; }
        public string uCom { get; set; }
        public string qCom { get; set; }
        public string vUnCom { get; set; }
        public string vProd { get; set; }
        public string vDesc { get; set; }
        public string indTot { get; set; }
        public string infAdProd { get; set; }
        public string natOp { get; set; }

        /// <summary>
        /// The four tax holders are created up front, so a line read without a given tax still
        /// exposes an object whose fields are null instead of a null object.
        /// </summary>
        public nIcmsNFCe Icms { get; set; } = new nIcmsNFCe();
        public nPisNFCe Pis { get; set; } = new nPisNFCe();
        public nCofinsNFCe Cofins { get; set; } = new nCofinsNFCe();
        public nCbsIbsNFCe CbsIbs { get; set; } = new nCbsIbsNFCe();
    }
}
