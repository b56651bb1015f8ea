/*
 * Rescales a list of payments so that their values add up to an entry's total while each payment
 * keeps its share. For bank-slip payments that have instalments, the instalments are rescaled the
 * same way. Payments and instalments are changed in place, and Recalcular returns those same
 * objects.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Parametros;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Financeiro;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class RecalculoPagamentosLancamento
    {
        private readonly List<IPagamento> _pagamentosRecalcular;
        private readonly decimal _valorLancamento;
        private readonly decimal _valorPagamentos;
        public RecalculoPagamentosLancamento(List<IPagamento> pagamentos, decimal valorLancamento)
        {
            _pagamentosRecalcular = pagamentos;
            _valorLancamento = valorLancamento;
            // Summed once from the original values; RecalcularPagamento overwrites Valor in place,
            // so the proportions must come from this snapshot.
            _valorPagamentos = pagamentos.Sum(x => x.Valor);
        }

        private IPagamento RecalcularPagamento(IPagamento pagamento)
        {
            var recalcularPagametno = pagamento;
            // This variable refers to the same object as pagamento, so Valor is overwritten on the
            // caller's payment.
            recalcularPagametno.Valor = RecalcularValorProporcionalPagamento(pagamento.Valor);

            return pagamento.TipoPagamento != TipoPagamento.BoletoBancario || pagamento.Parcelas?.Any() != true ? recalcularPagametno : RecalcularParcelas(recalcularPagametno);
        }

        private IPagamento RecalcularParcelas(IPagamento pagamentoRecalculado)
        {
            // The old instalment total is taken before ForEach rewrites the values, so each share
            // is based on the original amounts; the rounding leftover then goes to the first
            // instalment.
            var valorPagamento = pagamentoRecalculado.Parcelas.Sum(x => x.Valor);
            pagamentoRecalculado.Parcelas.ForEach(x => x.Valor = RecalcularValorParcela(x, pagamentoRecalculado, valorPagamento));

            pagamentoRecalculado.Parcelas.First().Valor += (pagamentoRecalculado.Valor - pagamentoRecalculado.Parcelas.Sum(x => x.Valor));

            return pagamentoRecalculado;
        }

        private decimal RecalcularValorParcela(IPagamentoParcela parcela, IPagamento pagamento, decimal valorPagamento)
        {
            return valorPagamento == decimal.Zero ? Math.Round(pagamento.Valor / pagamento.Parcelas.Count, 2) : Math.Round(parcela.Valor/ valorPagamento * pagamento.Valor, 2);
        }
        private decimal RecalcularValorProporcionalPagamento(decimal valorPagamento)
        {
            // For example, payments of 30 and 70 for an entry of 150 become 45 and 105. If all
            // payments are zero, 100 split over 3 gives 33.33 each, and Recalcular adds the 0.01
            // difference to the first payment.
            return _valorPagamentos == decimal.Zero ? Math.Round(_valorLancamento / _pagamentosRecalcular.Count, 2) : Math.Round(valorPagamento / _valorPagamentos * _valorLancamento, 2);

        }

        public List<IPagamento> Recalcular()
        {
            var pagamentos = _pagamentosRecalcular.Select(x => RecalcularPagamento(x)).ToList();

            // Rounding leftover goes to the first payment (and its first instalment), so payments
            // always sum to the entry value.
            if (pagamentos.Any())
            {
                var diferenca = _valorLancamento - pagamentos.Sum(x => x.Valor);
                var primeiro = pagamentos.First();
                primeiro.Valor += diferenca;
                if (primeiro.TipoPagamento == TipoPagamento.BoletoBancario && primeiro.Parcelas?.Any() == true)
                    primeiro.Parcelas.First().Valor += diferenca;
            }

            return pagamentos;
        }
    }
}
