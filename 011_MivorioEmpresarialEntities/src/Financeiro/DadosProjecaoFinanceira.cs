/*
 * Unmapped holder pairing a code with an installment number and its due date.
 */
using System;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    public class DadosProjecaoFinanceira
    {
        #region PROPRIEDADES

		public int Codigo { get; set; }
        public int NumeroParcela { get; set; }
        public DateTime DataVencimento { get; set; }

		#endregion
    }
}
