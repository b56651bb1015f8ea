/*
 * Delivery configuration that adds a flag for generating installments from the delivery date.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface IConfiguracaoEntrega : IConfiguracao
    {
        bool GerarParcelasDataEntrega { get; set; }
    }
}
