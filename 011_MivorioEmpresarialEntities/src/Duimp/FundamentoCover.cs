/*
 * Wraps a single int Codigo that defaults to 0.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class FundamentoCover
    {
        public int Codigo { get; set; }
    }
}
