using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Servico.Contabilizacao;
using Xunit;

namespace Mivorio.Empresarial.Tests.Servico.Contabilizacao
{
    /// <summary>
    /// A regra de uma configuração de tabela contábil ("@VL_TOTAL+@VL_JUROS_BAIXA...") vira a
    /// expressão de colunas que a consulta de valores da origem soma.
    /// </summary>
    public class ContabilizacaoRegraTestes
    {
        [Fact]
        public void BaixaAPagarLevaAsVariaveisDaRegraParaAsColunasDoPagamento()
        {
            var regra = new ContabilizacaoRegraTitulosAPagarBaixa();

            var ajustada = regra.AjustarRegra("@VL_TOTAL+@VL_JUROS_BAIXA+@VL_MULTA_BAIXA-@VL_DESCONTO_BAIXA-@VL_OUTRAS_DEDUCOES_BAIXA+@VL_ICMS", "ContasPagarBaixa");

            // VL_OUTRAS_DEDUCOES_CP sobrevive à troca de "@VL_OUTRAS" por 0; os impostos da nota viram 0.
            Assert.Equal("VL_PAGAMENTO+VL_JURO+VL_MULTA-VL_DESCONTO-VL_OUTRAS_DEDUCOES_CP+0", regra.ObterRegra(ajustada));
        }

        [Fact]
        public void RegraVaziaContabilizaOTotalExcetoNoLancamentoDiario()
        {
            Assert.Equal("VL_TOTAL", new ContabilizacaoRegraNotaVenda().ObterRegra(""));
            Assert.Equal("VL_ENTRADA", new ContabilizacaoRegraLancamentoDiario(OrigemContabilizacao.LancamentoDiarioEntrada).ObterRegra(""));
            Assert.Equal("VL_SAIDA", new ContabilizacaoRegraLancamentoDiario(OrigemContabilizacao.LancamentoDiarioSaida).ObterRegra("@VL_TOTAL"));
        }

        [Fact]
        public void ItensDaNotaDeCompraTrocamSoNomesInteiros()
        {
            var regra = new ContabilizacaoRegraNotaCompraItens();

            // "@VL_TOTAL " vira 0 nos itens, mas não corta VL_TOTAL_ITEM_PRODUTOS_SERVICOS.
            Assert.Equal("VL_PRODUTOS_SERVICOS-VL_DESCONTO_RATEADO+0+VL_IPI", regra.ObterRegra("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS-@VL_DESCONTO_RATEADO+@VL_TOTAL+@VL_IPI"));
        }

        [Fact]
        public void ItensDaNotaDeCompraTrocamTambemAUltimaVariavel()
        {
            // "@VL_TOTAL" no fim da regra também vira 0 nos itens, em vez de somar o total da nota.
            Assert.Equal("VL_IPI+0", new ContabilizacaoRegraNotaCompraItens().ObterRegra("@VL_IPI+@VL_TOTAL"));
        }

        [Fact]
        public void RequisicaoZeraAsOutrasAdicoesEDeducoesInteiras()
        {
            Assert.Equal("VL_TOTAL+0-0", new ContabilizacaoRegraRequisicao().ObterRegra("@VL_TOTAL+@VL_OUTRAS_ADICAO-@VL_OUTRAS_DEDUCOES_BAIXA"));
        }

        [Fact]
        public void RequisicaoLevaOTotalDosItensProdutosEServicosInteiro()
        {
            // "@VL_TOTAL_ITEM" não corta "@VL_TOTAL_ITEM_PRODUTOS_SERVICOS" em VL_PRODUTOS_PRODUTOS_SERVICOS.
            Assert.Equal("VL_PRODUTOS_SERVICOS+VL_PRODUTOS", new ContabilizacaoRegraRequisicao().ObterRegra("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS+@VL_TOTAL_ITEM"));
        }

        [Fact]
        public void ItensDaRequisicaoZeramODescontoDaBaixa()
        {
            // "@VL_DESCONTO" não corta "@VL_DESCONTO_BAIXA" em VL_DESCONTO_RATEADO_BAIXA.
            Assert.Equal("VL_PRODUTOS_SERVICOS-0", new ContabilizacaoRegraRequisicaoItens().ObterRegra("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS-@VL_DESCONTO_BAIXA"));
        }
    }
}
