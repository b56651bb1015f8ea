/*
 * Copies a payment that belongs to one billing entry onto another entry, possibly of a different
 * origin. The constructor loads the destination entry, the billing settings for the source entry's
 * company and branch, and the source's payment-form settings. CopiarPagamento builds the new
 * payment with its value scaled to the destination entry, then copies the instalments and resizes
 * them to that value. When the billing settings ask for it and the destination is an invoice, the
 * instalments also get new due dates. Both steps read _pagamentoDestino, so CopiarPagamento must
 * set it first.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Mapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Faturamento.Pagamentos
{
    public class CopiaPagamentoLancamentoServico
    {
        private readonly PagamentoLancamento _pagamentoOrigem;
        private readonly bool _pegarValorServicos;
        private readonly OrigemPagamento _origemPagamentoDestino;
        private readonly ILancamento _lancamentoDestino;
        private readonly IRepositorioBase _repositorioBase;
        private readonly FaturamentoConfiguracao _configuracaoFaturamento;
        private readonly Entities.FormaPagamento _formaPagamento;
        /// <summary>
        /// Filled only when due dates are recalculated; otherwise it stays unset.
        /// </summary>
        private List<DateTime> _datasVencimento;
        /// <summary>
        /// Set by CopiarPagamento before any instalment work reads it.
        /// </summary>
        private PagamentoLancamento _pagamentoDestino;

        public CopiaPagamentoLancamentoServico(IRepositorioBase repositorioBase, PagamentoLancamento pagamentoLancamento, OrigemPagamento origemPagamentoDestino, int codigoLancamento, bool pegarValorServicos = false)
        {
            _repositorioBase = repositorioBase;
            _pagamentoOrigem = pagamentoLancamento;
            _pegarValorServicos = pegarValorServicos;
            _origemPagamentoDestino = origemPagamentoDestino;
            _lancamentoDestino = new FaturamentoRepositorio(repositorioBase).ObterLancamento(origemPagamentoDestino, codigoLancamento) as ILancamento;
            _configuracaoFaturamento = new FaturamentoRepositorio(repositorioBase).ObterConfiguracao(pagamentoLancamento.RetornarLancamento().CodigoEmpresa, pagamentoLancamento.RetornarLancamento().CodigoFilial);
            _formaPagamento = new FaturamentoRepositorio(repositorioBase).ObterConfiguracoesFormaPagamento(pagamentoLancamento.RetornarLancamento().CodigoFormaPagamento);
        }

        private void CalcularValorNovoPagamento(Pagamento pagamento)
        {
            // Keeps the payment's share of its entry. For example, a source entry of 200, a
            // payment of 50 and a destination entry of 300 give 300 * (50 / 200) = 75.
            pagamento.Valor = Math.Round(_lancamentoDestino.Valor * (pagamento.Valor / _pagamentoOrigem.RetornarLancamento().Valor), 2);
        }

        private IPagamentoParcela BuscarMaiorParcelaPagamento(List<PagamentoParcela> parcelas)
        {
            // Sorting by NumeroParcela in ascending order means the instalment with the lowest
            // number is returned.
            return parcelas.OrderBy(x => x.NumeroParcela).AsEnumerable().First();
        }

        private List<PagamentoParcela> AjustarDiferencaValorParcelasPagamentosCopiados(List<PagamentoParcela> parcelas)
        {
            var parcelaDiferentePagamento = BuscarMaiorParcelaPagamento(parcelas);
            // Adds the rounding gap to that one instalment. For example, a payment of 100 split as
            // 33.33 three times leaves 0.01, so that instalment becomes 33.34.
            var ajusteDeValor = _pagamentoDestino.RetornarPagamento().Valor - parcelas.Sum(x => x.Valor);
            parcelaDiferentePagamento.Valor = Math.Round(ajusteDeValor + parcelaDiferentePagamento.Valor, 2);
            return parcelas;
        }

        private List<PagamentoParcela> RecalcularParcelas(List<IPagamentoParcela> parcelas)
        {
            if (ValidarNecessidadeRecalculoVencimentos())
            {
                var geracaoAutomatica = new GeracaoAutomaticaParcelasServico(_origemPagamentoDestino, _pagamentoDestino.RetornarPagamento(), _repositorioBase);
                _datasVencimento = geracaoAutomatica.GerarDatasVencimento();
            }

            // A null list yields null, so the value adjustment below is skipped and null is
            // returned.
            var parcelasPagamentoDestino = parcelas?.Select(x =>
            {
                var parcela = x.Mapear<PagamentoParcela, IPagamentoParcela>();
                parcela.CodigoLancamento = _lancamentoDestino.Codigo;
                // The condition is checked again for each instalment, so _datasVencimento is only
                // read when it was generated. Instalment numbers are taken as 1-based positions in
                // the generated date list.
                parcela.DataVencimento = ValidarNecessidadeRecalculoVencimentos() &&
                                         _datasVencimento.Any() ?
                    _datasVencimento[parcela.NumeroParcela - 1] : parcela.DataVencimento;
                return parcela;
            }).ToList();

            if (parcelasPagamentoDestino != null) { AjustarValorParcelas(parcelasPagamentoDestino); }

            return parcelasPagamentoDestino;
        }

        private List<PagamentoParcela> AjustarValorParcelas(List<PagamentoParcela> parcelas)
        {
            var valoresParcelas = parcelas.Select(x => x.Valor);
            var valorFinalLancamento = _pagamentoDestino.RetornarPagamento().Valor;

            // The instalments are redistributed so that they add up to the new payment's value.

            var parcelasProporcionais = UtilitarioTexto.DistribuirProporcionalmente(valorFinalLancamento, valoresParcelas, true, 2, _formaPagamento.GerarDiferencaPrimeiraParcela);

            for (int i = 0; i < parcelas.Count; i++)
            {
                // Results are assigned by index, so they must come back in the same order as the
                // input values.
                parcelas[i].Valor = parcelasProporcionais[i];
            }
            return parcelas;
        }

        private bool ValidarNecessidadeRecalculoVencimentos()
        {
            return _configuracaoFaturamento.AtualizarDataParcelasNotasFiscais &&
                   _origemPagamentoDestino == OrigemPagamento.NotaFiscal;
        }

        private Pagamento GerarNovoPagamento()
        {
            // The mapped copy is then pointed at the destination entry, with its code cleared.
            var pagamentoDestino = _pagamentoOrigem.RetornarPagamento().Mapear<Pagamento, IPagamento>();
            pagamentoDestino.CodigoLancamento = _lancamentoDestino.Codigo;
            pagamentoDestino.Codigo = 0;
            CalcularValorNovoPagamento(pagamentoDestino);
            return pagamentoDestino;
        }

        public PagamentoLancamento CopiarPagamento()
        {
            _pagamentoDestino = new PagamentoLancamento(_origemPagamentoDestino, _repositorioBase, GerarNovoPagamento());
            // This must follow the assignment above, because date generation and value adjustment
            // read _pagamentoDestino.
            var parcela = RecalcularParcelas(_pagamentoOrigem.RetornarPagamento().Parcelas);

            if (parcela != null && parcela.Any())
            {
                // When there are instalments, they are added and the payment is returned without
                // calling GravarPagamento. That call is made only when there are no instalments.
                parcela?.ForEach(_pagamentoDestino.AdicionarParcela);
                return _pagamentoDestino;
            }

            _pagamentoDestino.GravarPagamento();
            return _pagamentoDestino;
        }
    }
}
