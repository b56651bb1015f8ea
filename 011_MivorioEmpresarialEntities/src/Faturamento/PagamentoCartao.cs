/*
 * Holds a card payment in memory and implements IPagamentoCartao. It carries NSU codes, the
 * operator receipt, brand, holder name, card number, installment count, card type, cancellation
 * date and a payment-ID string. It has no mapping attributes, unlike PagamentoCartaoOutrasNotas.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class PagamentoCartao : Financeiro.Cartoes.IPagamentoCartao
    {
        public int Codigo { get; set; }

        public int CodigoPagamento { get; set; }

        /// <summary>
        /// Nullable, so an unset card-payment kind stays null.
        /// </summary>
        public TipoPagamentoCartao? TipoPagamentoCartao { get; set; }

        public DateTime DataCadastro { get; set; }

        public DateTime DataAtualizacao { get; set; }

        public int CodigoUsuario { get; set; }

        public int CodigoUsuarioAtualizo { get; set; }

        public string Nsu { get; set; }

        public string NsuHost { get; set; }

        public string ReciboOperadora { get; set; }

        public string Bandeira { get; set; }

        public string Nome { get; set; }

        public string NumeroCartao { get; set; }

        /// <summary>
        /// Nullable, so a missing installment count is distinct from zero.
        /// </summary>
        public int? NumeroParcelas { get; set; }

        public DateTime? DataCancelamento { get; set; }

        public TipoCartao TipoCartao { get; set; }

        public string CodigoIdPagamentoStone { get; set; }
    }
}
