/*
 * Transmission variant that adds the CT-e key and its protocol number.
 */
namespace Mivorio.Empresarial.Entities.InsucessoEntrega
{
    public class TransmiteInsucessoEntregaCte : InsucessoEntregaTransmissao
    {
        public string ChaveCTe { get; set; }
        public string NumeroProtocoloCTe { get; set; }
    }
}
