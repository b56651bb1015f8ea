namespace Mivorio.Ecommerce
{
    /// <summary>
    /// Discount coupon; Valor is nullable, so a coupon may carry no monetary value at all.
    /// </summary>
    public class CupomDesconto
    {
        /// <summary>
        /// Nome do cupom de desconto.
        /// </summary>
        public string Codigo { get; set; }
        /// <summary>
        /// Valor monetário do desconto.
        /// </summary>
        public decimal? Valor { get; set; }
    }
}
