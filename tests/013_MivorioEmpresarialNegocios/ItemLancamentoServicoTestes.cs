using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Tests.SpedFiscal;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The payment method's price index on an item whose method applies it as a discount: a
    /// negative index adds to the discounts, a positive one raises the price. The payment method
    /// comes from the repository (the test's query answers).
    /// </summary>
    public class ItemLancamentoServicoTestes
    {
        [Theory]
        // +5%: the price goes up and the item's own discounts stay.
        [InlineData(5, 105, 10, 2)]
        // -5%: the price stays and the index joins the discounts (5 of 100, 5 points).
        [InlineData(-5, 100, 15, 7)]
        public void CalcularIndiceValor_MetodoComoDesconto(int indice, int valorVenda, int valorDesconto, int percentualDesconto)
        {
            ConsultasTeste.UsarConsultas(sql => ConsultasTeste.Linhas(
                new[] { "Codigo", "PercentualIndiceVenda", "MetodoIndiceVenda" }, new object[] { 4, (decimal)indice, 1 }));

            var retorno = new ItemLancamentoServico(RepositorioBaseEmpresarial.ObterInstancia).CalcularIndiceValor(100m, 10m, 2m, 4);

            Assert.Equal(valorVenda, retorno.ValorVenda);
            Assert.Equal(valorDesconto, retorno.ValorDesconto);
            Assert.Equal(percentualDesconto, retorno.PercentualDesconto);
        }
    }
}
