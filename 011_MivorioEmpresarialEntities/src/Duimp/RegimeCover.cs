/*
 * Wraps a single int Codigo, which is 0 when unset.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class RegimeCover
    {
        public int Codigo { get; set; }
    }
}
