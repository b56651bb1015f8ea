/*
 * Removes the financial records of fiscal entries that come from an invoice; the base type gets
 * the origin fixed to NotaFiscal.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Financeiro.Faturamento;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class FinanceiroNotaFiscal : FinanceiroLancamentoFiscal
    {

        public FinanceiroNotaFiscal(IRepositorioBase repositorio, int codigoLancamento) : base(repositorio, Entities.Faturamento.OrigemPagamento.NotaFiscal, codigoLancamento)
        {
        }

        public override bool ExcluirLancamentosFinanceiro()
        {
            // The base cleanup runs first and its result is ignored. The agenda commitments and
            // receipts of this invoice's receivable titles are then removed by its code, and true
            // is returned.
            base.ExcluirLancamentosFinanceiro();

            _repositorioFinanceiro.ExcluirAgendaCompromissoTitulosReceberNota(_lancamentoFiscal.Codigo);

            _repositorioFinanceiro.ExcluirRecibosTitulosReceberNota(_lancamentoFiscal.Codigo);

            return true;
        }
    }
}
