/*
 * Holds one double ValorTotalBRL, which is 0 until assigned.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class MercadoriaLocalEmbarqueCover
    {
        public double ValorTotalBRL { get; set; }
    }
}
