/*
 * Uses decimal for ValorBRL, unlike its double counterparts, so mixing the two types needs
 * explicit casts.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class FreteItemDeclaracaoVinculadaCover
    {
        public decimal ValorBRL { get; set; }
    }
}
