/*
 * Holds the monetary values of an imported service invoice as text; no field is derived from
 * another here, so BaseCalculo and ValorIss are not recomputed.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFSe
{
    /// <summary>
    /// Values of a service invoice, as text.
    /// </summary>
    public class nNFSeValores
    {
        public string ValorServicos { get; set; }
        public string ValorDeducoes { get; set; }
        public string BaseCalculo { get; set; }
        public string Aliquota { get; set; }
        public string ValorIss { get; set; }
        public string ValorIr { get; set; }
        public string ValorCredito { get; set; }
        public string DescontoIncondicionado { get; set; }
        public string DescontoCondicionado { get; set; }
        /// <summary>
        /// The net value is kept as given, even if it disagrees with the other fields.
        /// </summary>
        public string ValorLiquidoNfse { get; set; }
    }
}
