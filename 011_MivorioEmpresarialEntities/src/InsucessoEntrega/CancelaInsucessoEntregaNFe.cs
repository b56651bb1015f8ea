/*
 * Extends InsucessoEntregaBase with a single extra value, NumeroProtocoloEvento.
 */
namespace Mivorio.Empresarial.Entities.InsucessoEntrega
{
    public class CancelaInsucessoEntregaNFe : InsucessoEntregaBase
    {
        public string NumeroProtocoloEvento { get; set; }
    }
}
