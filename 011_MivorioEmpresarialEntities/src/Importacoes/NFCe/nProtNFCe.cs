/*
 * Pairs an NFC-e key with its protocol details, which start empty.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFCe
{
    public class nProtNFCe
    {
        public string nChave { get; set; }
        public nInfProtNFCe Informacoes { get; set; } = new nInfProtNFCe();
    }
}
