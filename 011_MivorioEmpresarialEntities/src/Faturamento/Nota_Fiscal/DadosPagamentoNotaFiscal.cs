/*
 * Plain copy of an invoice payment's wallet, form, entry, amounts, audit users and dates, with no
 * mapping or logic.
 */
using System;

namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    public class DadosPagamentoNotaFiscal
    {
        /// <summary>
        /// Non-nullable here while PagamentoNotaFiscal.CodigoCarteira is nullable, so copying
        /// across has to decide what a null becomes.
        /// </summary>
        public int CodigoCarteira { get; set; }

        public int CodigoFormaPagamento { get; set; }

        public int CodigoLancamento { get; set; }

        public int CodigoUsuario { get; set; }

        public int CodigoUsuarioAt { get; set; }

        public decimal Valor { get; set; }

        public decimal ValorMoeda { get; set; }

        public DateTime DataAtualizacao { get; set; }

        public DateTime DataCadastro { get; set; }
    }
}
