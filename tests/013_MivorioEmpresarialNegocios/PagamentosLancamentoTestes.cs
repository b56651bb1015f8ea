/*
 * Exercises payment generation and recalculation for billing documents. Tests that read settings
 * feed canned query results into the shared repository instance, each picked by a table name found
 * in the SQL text. The private cost-split method is reached by reflection on an object built
 * without its constructor. Each assertion traces a worked value: instalment dates and amounts, a
 * document total, a cent remainder and a proportional cost.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Financeiro.Faturamento;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Tests.SpedFiscal;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// Payments of a document: an order payment's instalments split the value over the intervals,
    /// each due date moved to the customer's best day (past it, to the next month) and off the
    /// weekend as the payment method says; the product total of an other-notes document; a cash daily entry's cost split. Settings,
    /// customer and payment method come from the repository (the test's query answers).
    /// </summary>
    public class PagamentosLancamentoTestes
    {
        [Fact]
        public void GerarParcelas_PedidoEmDuasParcelas_VencemNoMelhorDiaDoClienteForaDoFimDeSemana()
        {
            // The first branch whose table name appears in the SQL answers, and any other query
            // gets an empty DataTable. Customer 20 has NumeroMelhorDiaVencimento 14 and
            // NumeroMelhorDiaVirada 0, and ValidarMelhorDiaFormaPagamento is on.
            ConsultasTeste.UsarConsultas(sql =>
                sql.Contains("TBL_ENTIDADES") ? ConsultasTeste.Linhas(new[] { "Codigo", "NumeroMelhorDiaVencimento", "NumeroMelhorDiaVirada" }, new object[] { 20, 14, 0 })
                : sql.Contains("TBL_CONFIGURACOES_PEDIDOS") ? ConsultasTeste.Linhas(new[] { "ValidarMelhorDiaFormaPagamento", "GerarParcelasDataEntrega" }, new object[] { true, false })
                : sql.Contains("TBL_NOTAS_FATURAMENTO_CONFIGURACOES") ? ConsultasTeste.Linhas(new[] { "UtilizarCarteiraFormaPagamento" }, new object[] { false })
                // 2 = POSTERGAR_VENCIMENTO: a Saturday due date goes to Monday.
                : sql.Contains("TBL_FINANCEIRO_FORMAS_PAGAMENTO") ? ConsultasTeste.Linhas(new[] { "Codigo", "MetodoTituloVencidoFimSemana" }, new object[] { 4, 2 })
                : sql.Contains("TBL_IMPOSTOS") ? ConsultasTeste.Linhas(new[] { "PercentualIRRFNotaFiscal" }, new object[] { 0m })
                : new DataTable());

            var pedido = new Pedido { Codigo = 7, CodigoEmpresa = 1, CodigoFilial = 1, CodigoEntidade = 20, CodigoCarteira = 3, Valor = 100m, DataEmissao = new DateTime(2026, 1, 5) };
            // Payment 9 is on credit (APrazo) for the whole 100 of order 7 and uses payment method
            // 4, which the query answer describes.
            var pagamento = new Pagamento { Codigo = 9, CodigoLancamento = 7, CodigoFormaPagamento = 4, TipoPagamento = TipoPagamento.APrazo, Valor = 100m };

            // The string "30/45" gives two instalments, 30 and 45 days after the issue date, and
            // their value of 100 is split evenly.
            var parcelas = new GeracaoAutomaticaParcelasServico(OrigemPagamento.Pedido, pagamento, RepositorioBaseEmpresarial.ObterInstancia, pedido).GerarParcelas("30/45");

            // 05/01 + 30 = 04/02, before the 14th: Saturday 14/02 -> Monday 16/02.
            // 05/01 + 45 = 19/02, past the 14th: Saturday 14/03 -> Monday 16/03.
            Assert.Equal(new[] { new DateTime(2026, 2, 16), new DateTime(2026, 3, 16) }, parcelas.Select(x => x.DataVencimento));
            Assert.Equal(new[] { 50m, 50m }, parcelas.Select(x => x.Valor));
            Assert.Equal(new[] { 1, 2 }, parcelas.Select(x => x.NumeroParcela));
            // Every instalment carries the order's CodigoCarteira 3, and the settings answer has
            // UtilizarCarteiraFormaPagamento false.
            Assert.All(parcelas, x => Assert.Equal(3, x.CodigoCarteira));
        }

        [Fact]
        public void ObterValorTotalProdutoLancamento_OutrasNotas_SomaItensEServicosDaNotaEmitida()
        {
            // The checks run in this order. The document-total query comes first, then any
            // payment-method query, which gets an empty table with only a Codigo column. Every
            // other query gets one row for document 5 of customer 20.
            ConsultasTeste.UsarConsultas(sql =>
                sql.Contains("FROM TBL_NOTAS_EMITIDAS AS LANCAMENTO") ? ConsultasTeste.Linhas(new[] { "VL_TOTAL" }, new object[] { 250m })
                : sql.Contains("FORMAS_PAGAMENTO") ? ConsultasTeste.Tabela(("Codigo", typeof(int)))
                : ConsultasTeste.Linhas(new[] { "Codigo", "CodigoEmpresa", "CodigoFilial", "CodigoEntidade" }, new object[] { 5, 1, 1, 20 }));

            var servico = new PagamentoLancamentoServico(RepositorioBaseEmpresarial.ObterInstancia, OrigemPagamento.OutrasNotas, TipoPagamento.Outros, 5);

            // The total is the VL_TOTAL that the document query returns, 250, for a service built
            // for document 5 of the other-notes origin.
            Assert.Equal(250m, servico.ObterValorTotalProdutoLancamento());
        }

        [Fact]
        public void GerarParcelas_AcrescimoPercentualEValorFixo_SoOPercentualEntraNoTotal()
        {
            // Only the amounts are checked here, with best day 0 and
            // ValidarMelhorDiaFormaPagamento false.
            ConsultasTeste.UsarConsultas(sql =>
                sql.Contains("TBL_ENTIDADES") ? ConsultasTeste.Linhas(new[] { "Codigo", "NumeroMelhorDiaVencimento", "NumeroMelhorDiaVirada" }, new object[] { 20, 0, 0 })
                : sql.Contains("TBL_CONFIGURACOES_PEDIDOS") ? ConsultasTeste.Linhas(new[] { "ValidarMelhorDiaFormaPagamento", "GerarParcelasDataEntrega" }, new object[] { false, false })
                : sql.Contains("TBL_NOTAS_FATURAMENTO_CONFIGURACOES") ? ConsultasTeste.Linhas(new[] { "UtilizarCarteiraFormaPagamento" }, new object[] { false })
                // 2% per instalment takes precedence over the fixed 5.00, which is then not charged.
                : sql.Contains("TBL_FINANCEIRO_FORMAS_PAGAMENTO") ? ConsultasTeste.Linhas(new[] { "Codigo", "PercentualAdicionalParcelas", "ValorAdicionalParcelas" }, new object[] { 4, 2m, 5m })
                : sql.Contains("TBL_IMPOSTOS") ? ConsultasTeste.Linhas(new[] { "PercentualIRRFNotaFiscal" }, new object[] { 0m })
                : new DataTable());

            var pedido = new Pedido { Codigo = 7, CodigoEmpresa = 1, CodigoFilial = 1, CodigoEntidade = 20, CodigoCarteira = 3, Valor = 100m, DataEmissao = new DateTime(2026, 1, 5) };
            var pagamento = new Pagamento { Codigo = 9, CodigoLancamento = 7, CodigoFormaPagamento = 4, TipoPagamento = TipoPagamento.APrazo, Valor = 100m };
            // The intervals are passed directly, items 1 and 2 at 30 and 60 days, so the 100
            // splits into two 50s before the surcharge.
            var intervalos = new System.Collections.Generic.List<Mivorio.Empresarial.Entities.Financeiro.IntervaloFormaPagamento>
            {
                new Mivorio.Empresarial.Entities.Financeiro.IntervaloFormaPagamento { Item = 1, Dias = 30 },
                new Mivorio.Empresarial.Entities.Financeiro.IntervaloFormaPagamento { Item = 2, Dias = 60 },
            };

            // PagamentoParcelas is called with explicit intervals instead of the string form that
            // GerarParcelas takes above.
            var parcelas = new PagamentoParcelas(OrigemPagamento.Pedido, pagamento, RepositorioBaseEmpresarial.ObterInstancia, pedido).GerarParcelasAutomaticamente(intervalos);

            // 50.00 + 2% = 51.00 each.
            Assert.Equal(new[] { 51m, 51m }, parcelas.Select(x => x.Valor));
        }

        [Fact]
        public void RecalculoPagamentos_TresPagamentosIguais_SomamOTotalDoLancamento()
        {
            var pagamentos = Enumerable.Range(1, 3)
                .Select(x => (IPagamento)new Pagamento { Codigo = x, TipoPagamento = TipoPagamento.Avista, Valor = 10m })
                .ToList();

            // Recalcular aims at the document total of 100, and the payments' own 10 each do not
            // appear in the result. 100 / 3 = 33.333, and 33.33 taken three times gives only
            // 99.99.
            var recalculados = new RecalculoPagamentosLancamento(pagamentos, 100m).Recalcular();

            // 33.33 each, with the leftover cent on the first payment.
            Assert.Equal(new[] { 33.34m, 33.33m, 33.33m }, recalculados.Select(x => x.Valor));
        }

        [Fact]
        public void CustoDesdobradoAVista_CadaLancamentoDiarioLevaAParteDoItemNoSeuValor()
        {
            var campos = BindingFlags.NonPublic | BindingFlags.Instance;
            // Built without a constructor, so only the two fields set below hold objects, and both
            // are empty instances.
            var financeiro = (FinanceiroLancamentoFiscal)FormatterServices.GetUninitializedObject(typeof(FinanceiroLancamentoFiscal));
            typeof(FinanceiroLancamentoFiscal).GetField("_lancamentoFiscal", campos).SetValue(financeiro, new Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.NotaFiscal());
            typeof(FinanceiroLancamentoFiscal).GetField("_filial", campos).SetValue(financeiro, new Mivorio.Empresarial.Entities.Filial.Filial());

            // A daily entry of 300 on a note of 1000 whose subgroup items come to 700.
            var custo = (CustoDesdobrado)typeof(FinanceiroLancamentoFiscal).GetMethod("CriarCustoDesdobradoPagamentoAVista", campos).Invoke(financeiro,
                new object[] { new LancamentoDiario { ValorEntrada = 300m }, new DadosDesdobramentoCusto { ValorItem = 700m, ValorTotal = 1000m, CodigoCentroCusto = 5 } });

            // The entry's share is its value times the item's part of the note: 300 × 700 / 1000 =
            // 210.
            Assert.Equal(210m, custo.ValorCusto);
        }
    }
}
