/*
 * Holds an NFS-e lot number, receipt date and protocol, all as text.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFSe
{
    public class nProtNFSe
    {
        public string NumeroLote { get; set; }
        public string DataRecebimento { get; set; }
        public string Protocolo { get; set; }
    }
}
