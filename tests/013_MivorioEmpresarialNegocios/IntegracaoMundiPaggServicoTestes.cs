/*
 * Checks that the slip request built by PopularEnviarPedidoBoleto carries the installment amount
 * in whole cents. It checks this once for an invoice installment and once for a receivable title
 * installment. The nested subclass exists only to call the inherited builder, and it fills every
 * other argument with empty objects and fixed literals.
 */
using System;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.IntegracaoApiPE.Entidades.Boletos;
using Mivorio.Empresarial.Negocios.Integracoes.PequenasEmpresas.MundiPagg;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The slip request sent to the gateway carries the installment amount in cents, from the
    /// invoice installment or from the receivable title installment.
    /// </summary>
    public class IntegracaoMundiPaggServicoTestes
    {
        private class Pedido : IntegracaoMundiPaggServicoBase
        {
            /// <summary>
            /// An invoice is passed only with an invoice installment, and a receivable title only
            /// with a title installment, so each call gives the builder exactly one source.
            /// </summary>
            public EnviarPedidoBoleto Montar(PagamentoParcelaNotaFiscal parcelaNota, TituloReceberParcela parcelaTitulo) =>
                PopularEnviarPedidoBoleto(parcelaNota, parcelaNota == null ? null : new NotaFiscal(), new Convenio(), new Entidade(), new Cidade(), "token", 123, "001",
                    parcelaTitulo, parcelaTitulo == null ? null : new TituloReceber());
        }

        [Fact]
        public void ValorDaParcelaVaiEmCentavos()
        {
            var daNota = new Pedido().Montar(new PagamentoParcelaNotaFiscal { NumeroParcela = 1, Valor = 150.5m }, null);
            var doTitulo = new Pedido().Montar(null, new TituloReceberParcela { NumeroParcela = 2, Valor = 80m });

            // 150.5 becomes 15050 and 80 becomes 8000 (the value times 100). The same figure must
            // appear both as the send quantity and as the first item's Resultado.
            Assert.Equal(15050, daNota.Envio.QuantidadeEnvio);
            Assert.Equal(15050, daNota.Itens[0].Resultado);
            Assert.Equal(8000, doTitulo.Envio.QuantidadeEnvio);
            Assert.Equal(8000, doTitulo.Itens[0].Resultado);
        }
    }
}
