/*
 * Holds one payment of a billing entry: its type, form, installment count, amounts, change,
 * currency and audit fields. The payment also owns the list of its installments. The class has no
 * mapping attributes, and installments are collected through AdicionarParcela into Parcelas.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class Pagamento : IPagamento, IEntidadeBase
    {
        public int Codigo { get; set; }

        public int CodigoLancamento { get; set; }

        public int Item { get; set; }

        public TipoPagamento TipoPagamento { get; set; }

        public int CodigoFormaPagamento { get; set; }

        public int? CodigoCarteira { get; set; }

        public int QuantidadeParcelas { get; set; }

        public string IntervaloVencimento { get; set; }

        public decimal Valor { get; set; }

        public decimal ValorTroco { get; set; }

        public int? CodigoMoeda { get; set; }

        public decimal ValorMoeda { get; set; }

        public int CodigoUsuario { get; set; }

        public int CodigoUsuarioAtualizou { get; set; }

        public DateTime DataCadastro { get; set; }

        public DateTime DataAtualizacao { get; set; }

        public bool UtilizouFormaPagamentoCabecalho { get; set; }

        public DateTime DataCancelamento { get; set; }

        public decimal ValorTotalJurosCompostos { get; set; }

        public bool TransacaoCredito { get; set; }

        /// <summary>
        /// The property is getter-only and created with the object, so the list is never null and
        /// can't be replaced, only filled.
        /// </summary>
        public List<IPagamentoParcela> Parcelas { get; } = new List<IPagamentoParcela>();

        /// <summary>
        /// Appends without any checks, so null or duplicate installments are kept as given and
        /// their order follows the order of the calls.
        /// </summary>
        public void AdicionarParcela(IPagamentoParcela parcela)
        {
            Parcelas.Add(parcela);
        }
    }
}
