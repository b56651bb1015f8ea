/*
 * Keeps the invoice totals exactly as strings, with no sums computed or checked, so a total that
 * disagrees with the item values passes through unnoticed.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    /// <summary>
    /// Invoice totals (ICMSTot), as text.
    /// </summary>
    public class nTotal
    {
        /// <summary>
        /// NF-e XML writes decimals with a dot, so convert these with an invariant culture rather
        /// than the machine's.
        /// </summary>
        public string vBC { get; set; }
        public string vBCST { get; set; }
        public string vCOFINS { get; set; }
        public string vDesc { get; set; }
        public string vFCP { get; set; }
        public string vFCPST { get; set; }
        public string vFCPSTRet { get; set; }
        public string vFrete { get; set; }
        public string vICMS { get; set; }
        public string vICMSDeson { get; set; }
        public string vII { get; set; }
        public string vIPI { get; set; }
        public string vIPIDevol { get; set; }
        public string vOutro { get; set; }
        public string vPIS { get; set; }
        public string vProd { get; set; }
        public string vST { get; set; }
        public string vSeg { get; set; }
        public string vServ { get; set; }
        public string vTotal { get; set; }
    }
}
