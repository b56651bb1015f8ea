/*
 * Holds one installment of a payment: its links to the payment and the entry, its number, due
 * date, amount and currency amount, optional wallet, compound interest and audit fields.
 */
using System;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class PagamentoParcela : IPagamentoParcela, IEntidadeBase
    {
        public int Codigo { get; set; }

        public int CodigoPagamento { get; set; }

        public int CodigoLancamento { get; set; }

        public int NumeroParcela { get; set; }

        public DateTime DataVencimento { get; set; }

        public decimal Valor { get; set; }

        public decimal ValorMoeda { get; set; }

        public int? CodigoCarteira { get; set; }

        public int CodigoUsuario { get; set; }

        public int CodigoUsuarioAtualizou { get; set; }

        public DateTime DataCadastro { get; set; }

        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Holds this installment's own interest figure. Pagamento.ValorTotalJurosCompostos is a
        /// separate field on the parent payment.
        /// </summary>
        public decimal ValorJurosCompostos { get; set; }
    }
}
