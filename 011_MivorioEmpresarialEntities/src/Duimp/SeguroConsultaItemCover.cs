/*
 * Holds a single double, ValorBRL, with no other data or logic.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class SeguroConsultaItemCover
    {
        public double ValorBRL { get; set; }
    }
}
