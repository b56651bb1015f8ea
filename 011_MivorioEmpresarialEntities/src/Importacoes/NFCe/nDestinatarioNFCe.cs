/*
 * Carries consumer invoice recipient data as unparsed strings; any property never assigned stays
 * null.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFCe
{
    /// <summary>
    /// Consumer invoice recipient, as text.
    /// </summary>
    public class nDestinatarioNFCe
    {
        /// <summary>
        /// The NF-e layout gives a recipient either a CNPJ or a CPF, so expect one of the two to be
        /// null.
        /// </summary>
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public string indIEDest { get; set; }
        public string IE { get; set; }
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xBairro { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
    }
}
