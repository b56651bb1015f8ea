/*
 * Holds one double, ValorBRL, for a linked declaration item.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class SeguroItemDeclaracaoVinculadaCover
    {
        public double ValorBRL { get; set; }
    }
}
