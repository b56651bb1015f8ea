/*
 * Pairs a negotiated currency code string with a double amount in that currency.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class SeguroCover
    {

        public string CodigoMoedaNegociada { get; set; }
        public double ValorMoedaNegociada { get; set; }
    }
}
