/*
 * Recomputes due dates for a payment's installments. The constructor generates the full date list
 * once, and Recalcular maps each installment through Mapeador into an IPagamentoParcela with a new
 * due date.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Mapper;

namespace Mivorio.Empresarial.Negocios.Faturamento.Pagamentos
{
	public class RecalculoVencimentosParcelasPagamentoServico
	{
		private readonly List<System.DateTime> _datasVencimento;

		private readonly IPagamento _pagamento;

		public RecalculoVencimentosParcelasPagamentoServico(IRepositorioBase repositorioBase, OrigemPagamento origemPagamento, IPagamento pagamento)
		{
			_datasVencimento = new GeracaoAutomaticaParcelasServico(origemPagamento, pagamento, repositorioBase).GerarDatasVencimento();
			_pagamento = pagamento;
		}

		public List<IPagamentoParcela> Recalcular()
		{
			return _pagamento.Parcelas.Select(x =>
				{
					IPagamentoParcela parcela = Mapeador.Mapear<PagamentoParcela, IPagamentoParcela>(x);

					// NumeroParcela is 1-based, so installment 3 takes _datasVencimento[2]. The
					// list must hold at least as many dates as the highest installment number.
					parcela.DataVencimento = _datasVencimento[parcela.NumeroParcela - 1];

					return parcela;
				}).ToList();
		}
	}
}
