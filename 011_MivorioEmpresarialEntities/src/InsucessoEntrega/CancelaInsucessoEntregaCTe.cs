/*
 * Extends InsucessoEntregaBase with the CT-e key, its protocol number and a cancellation protocol
 * number.
 */
namespace Mivorio.Empresarial.Entities.InsucessoEntrega
{
    public class CancelaInsucessoEntregaCTe : InsucessoEntregaBase
    {
        public string ChaveCTe { get; set; }
        public string NumeroProtocoloCTe { get; set; }
        public string NumeroProtocoloCTeCancelamento { get; set; }
    }
}
