/*
 * Copies the due-date spacing of one payment onto another. The origin payment's installments
 * become day offsets from its base due date. Those offsets drive installment generation for the
 * destination payment. Each generated due date is then written onto the destination installment
 * with the same number, changing it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Financeiro;


namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class RecalculoVencimentoParcelasServico
    {
        private readonly OrigemPagamento _origem;
        private readonly IRepositorioBase _repositorioBase;

        public RecalculoVencimentoParcelasServico(OrigemPagamento origem, IRepositorioBase repositorioBase) {
            _origem = origem;
            _repositorioBase = repositorioBase;
        }

        /// <summary>
        /// Dias is the running day count from dataBase; for example, a base of Jan 1 with due dates
        /// Jan 31 and Mar 2 gives 30, then 60.
        /// </summary>
        private List<IntervaloFormaPagamento> GerarIntervalos(IPagamento pagamento, DateTime dataBase) {
            var pagamentos = new List<IntervaloFormaPagamento>();

            int diasHistorico = 0;
            int i = 1;
            foreach (var parcela in pagamento.Parcelas) {
                diasHistorico += (parcela.DataVencimento - dataBase.AddDays(diasHistorico)).Days;
                
                pagamentos.Add(new IntervaloFormaPagamento {
                    CodigoFormaPagamento = pagamento.CodigoFormaPagamento,
                    Item = i++, 
                    Dias = diasHistorico
                });
            }
            return pagamentos;

        }

        /// <summary>
        /// Changes the given installment itself and returns that same object.
        /// </summary>
        private IPagamentoParcela AlterarDataVencimentoParcela(IPagamentoParcela parcela, DateTime dataVencimento) {
            parcela.DataVencimento = dataVencimento;
            return parcela;
        }

        public List<IPagamentoParcela> RecalcularVencimentos(IPagamento pagamentoDestino, IPagamento pagamentoOrigem, OrigemPagamento origemDestino) {
            var servicoOrigem = new GeracaoAutomaticaParcelasServico(_origem, pagamentoOrigem, _repositorioBase);
            var servicoDestino = new GeracaoAutomaticaParcelasServico(origemDestino, pagamentoDestino, _repositorioBase);

            var intervalos = GerarIntervalos(pagamentoOrigem, servicoOrigem.ObterDataBaseVencimento().Value);

            // Only due dates are taken from the generated installments, so the 0m amount never
            // reaches the destination. First throws if a generated number has no matching
            // destination installment.
            return servicoDestino.GerarParcelas(intervalos, 0m).Select(x => 
                AlterarDataVencimentoParcela(
                    pagamentoDestino.Parcelas.First(y => y.NumeroParcela == x.NumeroParcela), 
                    x.DataVencimento)).ToList();
        }
    }
}
