/*
 * Pairs protocol information with the access key it belongs to. Informacoes starts null.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    public class nProtNFe
    {
        public nInfProt Informacoes { get; set; }
        public string nChave { get; set; }
    }
}
