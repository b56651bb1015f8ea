/*
 * Unmapped row shape for a cash-movement listing, combining dates, origin, wallet and currency
 * descriptions with entry, exit, balance and charge amounts. Saldo is a plain settable value and
 * is not computed from ValorEntrada and ValorSaida here. NumeroDocumento is an int, while
 * LancamentoDiario stores its document number as a string.
 */
using System;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    public class MovimentacaoCaixa
    {
        #region PROPRIEDADES

        public DateTime DataMovimentacao { get; set; }
        public string Origem { get; set; }
        public int? CodigoOrigemDados { get; set; }
        public int? CodigoCarteira { get; set; }
        public int? CodigoMoeda { get; set; }
        public string DescricaoCarteira { get; set; }
        public string DescricaoMoeda { get; set; }
        public decimal ValorMoeda { get; set; }
        public decimal ValorEntrada { get; set; }
        public decimal ValorSaida { get; set; }
        public decimal Saldo { get; set; }
        public int NumeroDocumento { get; set; }
        public decimal ValorJuro { get; set; }
        public decimal ValorMulta { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorAcrescimo { get; set; }
        public decimal ValorDeducoes { get; set; }
        #endregion
    }
}
