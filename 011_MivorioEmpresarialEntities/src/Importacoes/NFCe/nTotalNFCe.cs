/*
 * Keeps consumer invoice totals as the XML text, with no arithmetic, so nothing checks that the
 * parts add up to vTotal.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFCe
{
    /// <summary>
    /// Consumer invoice totals, as text.
    /// </summary>
    public class nTotalNFCe
    {
        /// <summary>
        /// NF-e XML writes amounts with a dot as the decimal separator, so convert them with an
        /// invariant culture.
        /// </summary>
        public string vBC { get; set; }
        public string vBCST { get; set; }
        public string vCOFINS { get; set; }
        public string vDesc { get; set; }
        public string vFrete { get; set; }
        public string vICMS { get; set; }
        public string vICMSDeson { get; set; }
        public string vPIS { get; set; }
        public string vProd { get; set; }
        public string vTotal { get; set; }
    }
}
