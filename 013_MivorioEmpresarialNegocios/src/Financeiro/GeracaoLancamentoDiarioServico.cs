/*
 * Records a DARF payment as an inflow daily entry for an invoice, then optionally posts it to
 * accounting. The constructor loads the system defaults and the company/branch billing settings
 * once. Every entry it builds takes its DARF current account, accounting account and history code
 * from those settings. Gerar builds the entry from the invoice, stores it, and calls accounting
 * only when the system settings enable it and a code of at least zero came back.
 */
using System;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Padroes;
using Entities = Mivorio.Empresarial.Entities;
using Repositorio = Mivorio.Empresarial.Repositorio.Financeiro;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class GeracaoLancamentoDiarioServico
    {
        #region Propriedades

        private readonly Repositorio.Financeiro.FinanceiroRepositorio _repositorioFinanceiro;
        private readonly Entities.Faturamento.FaturamentoConfiguracao _configuracoesFinanceiro;
        private readonly FaturamentoRepositorio _faturamentoRepositorio;
        private readonly Entities.Padroes.ConfiguracoesPadraoSistema _configuracoesPadraoSistema;
        
        #endregion

        /// <summary>
        /// The settings are read here for the given company and branch and reused by every later
        /// Gerar call.
        /// </summary>
        public GeracaoLancamentoDiarioServico(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial)
        {
            _repositorioFinanceiro = new Repositorio.Financeiro.FinanceiroRepositorio(repositorioBase);
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorioBase);
            _configuracoesPadraoSistema = new PadroesRepositorio(repositorioBase).ObterConfiguracoesPadraoSistema();
            _configuracoesFinanceiro = _repositorioFinanceiro.ObterConfiguracoesFaturamento(codigoEmpresa, codigoFilial);
        }
        
        #region MétodosPrivados
        
        private LancamentoDiario RetornarLancamento(int codigoLancamento, string numeroDarf, decimal valor)
        {
            // The entry is looked up with origin NotaFiscal, so the code must be an invoice code.
            // Entity, company, branch and document number are copied from it.
            var lanc = (_faturamentoRepositorio.ObterLancamento(OrigemPagamento.NotaFiscal, codigoLancamento) as ILancamento);
            var data = DateTime.Today;
            
            return new LancamentoDiario
            {
                CodigoEntidade = lanc.CodigoEntidade, CodigoEmpresa = lanc.CodigoEmpresa, CodigoFilial = lanc.CodigoFilial,
                DataLancamento = data, DataContabil = data, DataCadastro = data, DataAtualizacao = data,
                ValorEntrada = valor, ValorSaida = 0,
                CodigoContaCorrente = _configuracoesFinanceiro.CodigoContaCorrenteDarf,
                CodigoContaCorrenteEntrada = _configuracoesFinanceiro.CodigoContaContabilDarf ?? 0,
                CodigoHistorico = _configuracoesFinanceiro.CodigoHistoricoContabilDarf,
                ContaCorrenteSaida = null,
                CodigoContaGerencial = null,
                NumeroDocumento = lanc.NumeroDocumento,
                Referente = "Pagamento DARF n. " + numeroDarf,
                Observacao = ""
            };
        }
        
        #endregion

        #region Métodos

        /// <summary>
        /// codigoFilial is passed only to the accounting step. The entry's own branch comes from
        /// the invoice.
        /// </summary>
        public void Gerar(int codigoLancamento, int codigoFilial, string numeroDarf, decimal valor)
        {
            var codigoLancamentoDiario = _repositorioFinanceiro.GravarLancamentoDiario(
                RetornarLancamento(codigoLancamento, numeroDarf, valor)
            );
            // A negative code from the save skips accounting, as does a disabled Contabilizar
            // setting.
            if (_configuracoesPadraoSistema.Contabilizar && codigoLancamentoDiario >= 0)
            {
                _repositorioFinanceiro.ExecutarContabilizacao(codigoLancamentoDiario,
                    Entities.Financeiro.Enumeradores.OrigemContabilizacao.LancamentoDiarioEntrada, codigoFilial, 1, 1);
            }
        }
        #endregion
    }
}
