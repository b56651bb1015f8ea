/*
 * Wraps a double Valor used by CondicaoVendaCover.Frete.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class ItemFreteCover
    {
        public double Valor { get; set; }
    }
}
