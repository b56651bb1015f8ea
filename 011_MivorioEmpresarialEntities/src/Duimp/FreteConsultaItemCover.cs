/*
 * Carries one double ValorBRL, which reads 0 when never set.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class FreteConsultaItemCover
    {
        public double ValorBRL { get; set; }
    }
}
