/*
 * Unmapped result carrying a sale value together with its discount amount and discount percentage.
 */
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    public class RetornoValoresIndice
    {
        public decimal ValorVenda { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal PercentualDesconto { get; set; }

    }
}
