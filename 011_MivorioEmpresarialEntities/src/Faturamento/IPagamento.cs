/*
 * Contract for one payment of a posting: payment method, currency, wallet, maturity interval and
 * amounts, including change and compound interest. It also holds the installment list and inherits
 * the audit fields from IEntidadeBase.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface IPagamento : IEntidadeBase
    {
        int Codigo { get; set; }
        int CodigoLancamento { get; set; }
        int? CodigoMoeda { get; set; }
        TipoPagamento TipoPagamento { get; set; }
        int CodigoFormaPagamento { get; set; }
        int? CodigoCarteira { get; set; }
        string IntervaloVencimento { get; set; }
        /// <summary>
        /// The property has no setter, so callers cannot replace the list; AdicionarParcela is the
        /// declared way to add installments.
        /// </summary>
        List<IPagamentoParcela> Parcelas { get; }
        decimal Valor { get; set; }
        decimal ValorTroco { get; set; }
        decimal ValorMoeda { get; set; }
        decimal ValorTotalJurosCompostos { get; set; }
        bool UtilizouFormaPagamentoCabecalho { get; set; }
        bool TransacaoCredito { get; set; }
        void AdicionarParcela(IPagamentoParcela parcela);
    }
}
