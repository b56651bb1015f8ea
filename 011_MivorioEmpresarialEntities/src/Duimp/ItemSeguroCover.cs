/*
 * Wraps a double Valor used by CondicaoVendaCover.Seguro.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class ItemSeguroCover
    {
        public double Valor { get; set; }
    }
}
