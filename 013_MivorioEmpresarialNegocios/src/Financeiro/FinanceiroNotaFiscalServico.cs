/*
 * Deletes the financial records of a service invoice. The inherited deletion from
 * FinanceiroLancamentoFiscal runs first. Then the agenda commitments and receipts linked to the
 * invoice's receivable titles are removed by the invoice code. The constructor fixes the payment
 * origin to NotaFiscal.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Financeiro.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class FinanceiroNotaFiscalServico : FinanceiroLancamentoFiscal
    {
        #region Construtores
        public FinanceiroNotaFiscalServico(IRepositorioBase repositorio, int codigoLancamento) : base(repositorio, OrigemPagamento.NotaFiscal, codigoLancamento) { }
        #endregion

        #region Métodos 
        public override bool ExcluirLancamentosFinanceiro()
        {
            base.ExcluirLancamentosFinanceiro();
            _repositorioFinanceiro.ExcluirAgendaCompromissoTitulosReceberNota(_lancamentoFiscal.Codigo);
            _repositorioFinanceiro.ExcluirRecibosTitulosReceberNota(_lancamentoFiscal.Codigo);
            // The result is true whatever the three deletions did.
            return true;
        }
        #endregion
    }
}
