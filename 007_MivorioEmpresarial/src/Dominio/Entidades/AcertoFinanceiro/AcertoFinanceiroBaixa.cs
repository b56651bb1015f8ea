/*
 * Holds one write-off's data: cheque movements, daily and advance entries, and titles in lists,
 * plus three decimal balances. The lists stay null until assigned; the balances are public fields,
 * not properties.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro
{
	public class AcertoFinanceiroBaixa 
	{
        #region Propriedades
        public List<ChequeMovimentacao> ChequesMovimentacao { get; set; }
        public decimal SaldoChequesRecebidos; 
        public decimal SaldoTitulosTerceiros;
        public decimal SaldoCaixaContaCorrente;
        public List<LancamentoDiario> LancamentosDiarios { get; set; }
        public List<LancamentoAdiantamento> LancamentosAdiantamento { get; set; }
        public List<TituloBaixa> Titulos { get; set; }
        #endregion
    }
}
