/*
 * Holds the header data of one imported NFC-e as strings, with the source XDocument kept alongside
 * them in xmlNfce.
 */
using System.Xml.Linq;
namespace Mivorio.Empresarial.Entities.Importacoes.NFCe
{
    public class nNFCe
    {
        public string nChave { get; set; }
        public string cNF { get; set; }
        public string Serie { get; set; }
        public string nNF { get; set; }
        public string Mod { get; set; }
        public string dEmi { get; set; }
        public string hEmi { get; set; }
        public string TpNF { get; set; }
        public string xImportado { get; set; }
        public string infCpl { get; set; }
        public string infAdFisco { get; set; }
        public string modFrete { get; set; }
        public XDocument xmlNfce { get; set; }
        /// <summary>
        /// Unlike in the product class, these four nested objects start as null and must be
        /// assigned before their members are read.
        /// </summary>
        public nProtNFCe Protocolo { get; set; }
        public nTotalNFCe Total { get; set; }
        public nEmitenteNFCe Emitente { get; set; }
        public nDestinatarioNFCe Destinatario { get; set; }
    }
}
