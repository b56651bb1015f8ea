using System;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// One instalment of a payment, with due date and value.
    /// </summary>
    public interface IPagamentoParcela : IEntidadeBase
    {
        /// <summary>
        /// Código do pagemento (mesmo código da entidade IPagamentoFiscal)
        /// </summary>
        int Codigo { get; set; }
        /// <summary>
        /// Código do cabeçalho (mesmo código da entidade ILancamentoEntregaCompleto, código do pedido)
        /// </summary>
        int CodigoPagamento { get; set; }
        /// <summary>
        /// Código do cabeçalho (mesmo código da entidade ILancamentoEntregaCompleto, código do pedido)
        /// </summary>
        int CodigoLancamento { get; set; }
        /// <summary>
        /// Número da parcela atual
        /// </summary>
        int NumeroParcela { get; set; }
        /// <summary>
        /// Data de vencimento da parcela
        /// </summary>
        DateTime DataVencimento { get; set; }
        /// <summary>
        /// Valor da parcela em questão
        /// </summary>
        decimal Valor { get; set; }
        /// <summary>
        /// Valor da moeda estrangeira referente à parcela, ou o valor em dolar como no nome antigo
        /// </summary>
        decimal ValorMoeda { get; set; }
        /// <summary>
        /// Portfolio for this instalment, which may differ from the payment's.
        /// </summary>
        int? CodigoCarteira { get; set; }
        /// <summary>
        /// Compound interest added to this instalment.
        /// </summary>
        decimal ValorJurosCompostos { get; set; }
    }
}
