/*
 * Tests the sale price computed from a cost and its tax, expense and profit percentages, and the
 * rule that yields no price once those percentages reach 100. The properties are set first and
 * CalcularValorVenda is then called on the same object.
 */
using Mivorio.Empresarial.Negocios.Compras;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class CalculoValorVendaServicoTestes
    {
        [Fact]
        public void PrecoDeVendaCobreCustoComIcmsReduzidoTributosDespesasELucro()
        {
            var calculo = new CalculoValorVendaServico
            {
                ValorCusto = 75m,
                PercentualIcmsVenda = 12m,
                PercentualReducaoIcms = 50m,
                PercentualPisVenda = 1.65m,
                PercentualCofinsVenda = 7.6m,
                PercentualDespesasFixas = 5m,
                PercentualLucroEstimado = 4.75m
            };

            // Here the percentages add up to 25, and 100 less 25% gives back the cost of 75.
            Assert.Equal(100m, calculo.CalcularValorVenda());
            // After the call, the property holds the ICMS rate reduced by half, from 12 to 6.
            Assert.Equal(6m, calculo.PercentualIcmsVenda);
            Assert.Equal(25m, calculo.Soma);
        }

        [Fact]
        public void PercentuaisSomandoCemOuMaisNaoDaoPrecoDeVenda()
        {
            // A sum of exactly 100 and a sum of 110 both give 0.
            Assert.Equal(0m, new CalculoValorVendaServico { ValorCusto = 75m, PercentualDespesasFixas = 40m, PercentualLucroEstimado = 60m }.CalcularValorVenda());
            Assert.Equal(0m, new CalculoValorVendaServico { ValorCusto = 75m, PercentualDespesasFixas = 40m, PercentualLucroEstimado = 70m }.CalcularValorVenda());
        }
    }
}
