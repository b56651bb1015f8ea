/*
 * Holds a single double, ValorTotalBRL, which reads 0 when never set.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class SeguroValoresCalculadosDuimpCover
    {
        public double ValorTotalBRL { get; set; }
    }
}
