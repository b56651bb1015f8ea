/*
 * Carries four decimal markup values as a plain object with no table mapping and no logic, so
 * every value starts at zero.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.NotaCompra
{
    public class DadosRegraMarkup
    {
        public decimal ValorRegra { get; set; }

        public decimal ValorRegraMinimo { get; set; }

        public decimal ValorMinimoVenda { get; set; }

        public decimal ValorVenda { get; set; }
    }
}
