/*
 * Groups the values used to check a flex balance: optional flex seller code, variation percents,
 * maximum negative value, current and new balance and base unit value, all decimal.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Flex
{
    public sealed class SaldoFlexValidar
    {
        #region Propriedades

        public int? CodigoVendedorFlex { get; set; }

        public decimal PercentualVariacao { get; set; }

        public decimal PercentualVariacaoGerente { get; set; }

        public decimal PercentualVariacaoVendedor { get; set; }

        public decimal ValorMaximoNegativo { get; set; }

        public decimal ValorSaldoAtual { get; set; }

        public decimal ValorUnitarioBase { get; set; }

        public decimal ValorSaldoNovo { get; set; }

        #endregion Propriedades
    }
}
