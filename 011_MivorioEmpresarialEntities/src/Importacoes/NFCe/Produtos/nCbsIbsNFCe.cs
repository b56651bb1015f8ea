/*
 * Carries the CBS/IBS fields of one NFC-e product line as raw strings, so callers must parse the
 * amounts themselves.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFCe.Produtos
{
    public class nCbsIbsNFCe
    {
        public string CST { get; set; }
        public string cClassTrib { get; set; }
        public string vBC { get; set; }
        public string vIBS { get; set; }
        public string pIBSUF { get; set; }
        public string vIBSUF { get; set; }
        public string pCBS { get; set; }
        public string vCBS { get; set; }
    }
}
