/*
 * Invoicing configuration that adds a flag for validating the payment method's best day.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface IConfiguracaoFaturamento : IConfiguracao
    {
        bool ValidarMelhorDiaFormaPagamento { get; set; }
    }
}
