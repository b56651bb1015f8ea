/*
 * Plain data holder for one numbered day-count item of a payment method, with a day limit and the
 * date and time it was last updated.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class FinanceiroFormasPagamentoDias
    {
        public int CodigoFormaPagamento { get; set; }
        public int NumeroItem { get; set; }
        public int NumeroDias { get; set; }
        public int NumeroDiasLimite { get; set; }
        public DateTime DataAtualizacao { get; set; }
    }
}
