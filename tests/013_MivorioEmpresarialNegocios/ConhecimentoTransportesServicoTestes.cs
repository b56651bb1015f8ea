using System.Dynamic;
using System.Reflection;
using Mivorio.Empresarial.Negocios.Cte;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The retained IRRF and CSLL totals written again into the CT-e remarks: each amount keeps its
    /// own label, even when the old amounts are equal or only the CSLL label is there.
    /// </summary>
    public class ConhecimentoTransportesServicoTestes
    {
        private static string Atualizar(string observacao, decimal irrf, decimal csll)
        {
            dynamic valores = new ExpandoObject();
            valores.valorIRRF = irrf;
            valores.valorCSSL = csll;
            var metodo = typeof(ConhecimentoTransportesServico).GetMethod("AtualizarValoresImpostosDescricaoObsGerais", BindingFlags.NonPublic | BindingFlags.Instance);
            return (string)metodo.Invoke(new ConhecimentoTransportesServico(null), new object[] { observacao, valores });
        }

        [Fact]
        public void CadaValorRetidoSubstituiSoOSeuRotulo()
        {
            Assert.Equal("Frete Vl. IRRF Ret: 5.00 Vl. CSLL Ret: 3.00", Atualizar("Frete Vl. IRRF Ret: 3.00 Vl. CSLL Ret: 3.00", 5m, 3m));
            Assert.Equal("Frete Vl. IRRF Ret: 4.50 Vl. CSLL Ret: 2.00", Atualizar("Frete Vl. IRRF Ret: 1.00 Vl. CSLL Ret: 4.50", 4.5m, 2m));
            Assert.Equal("Frete Vl. CSLL Ret: 4.00", Atualizar("Frete Vl. CSLL Ret: 3.00", 0m, 4m));
        }
    }
}
