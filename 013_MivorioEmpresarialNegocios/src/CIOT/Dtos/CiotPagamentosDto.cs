/*
 * Holds one payment line of a CIOT, keyed by CodigoCiot and CodigoItem. It names the credited
 * party and the payment details: bank, agency and account, a payment code, a PIX key, an
 * indicator, and optional instalment data.
 */
using Mivorio.Empresarial.Utilitarios.Enums.CIOT;
using System;

namespace Mivorio.Empresarial.Negocios.CIOT.Dtos
{
    public class CiotPagamentosDto
    {
        public int? Codigo { get; set; }
        public int CodigoCiot { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoCreditado { get; set; }
        public string CnpjCpfCreditado { get; set; }
        /// <summary>
        /// Only this enum value is mapped from the table. CiotPagamentosMap ignores
        /// DescricaoTipoPagamento and CnpjCpfCreditado in the table-to-DTO map.
        /// </summary>
        public ETipoPagamento NumeroTipoPagamento { get; set; }
        public string DescricaoTipoPagamento { get; set; }
        public int? CodigoBanco { get; set; }
        public int? NumeroAgencia { get; set; }
        public int? NumeroConta { get; set; }
        public string CodigoPagamento { get; set; }
        public string ChavePix { get; set; }
        public string IndicadorPagamentoPix { get; set; }
        public EIndicadorPagamento IndicadorPagamento { get; set; }
        /// <summary>
        /// All three instalment fields are nullable, so a payment can carry no instalment at all.
        /// </summary>
        public int? NumeroParcela { get; set; }
        public DateTime? DataVencimentoParcela { get; set; }
        public decimal? ValorParcela { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public int CodigoUsuarioAtualizou { get; set; }
        public string NomeUsuarioAtualizou { get; set; }
        public DateTime? DataCadastro { get; set; }
        public DateTime? DataAtualizacao { get; set; }
    }
}
