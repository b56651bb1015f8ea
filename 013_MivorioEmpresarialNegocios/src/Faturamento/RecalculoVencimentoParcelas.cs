/*
 * Copies the spacing of instalment due dates from one payment onto another. The origin's due dates
 * are turned into day offsets from the origin's base due date. A PagamentoParcelas for the
 * destination then generates instalments from those offsets. Each generated due date is written
 * onto the destination instalment that has the same number.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Parametros;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class RecalculoVencimentoParcelas
    {
        private OrigemPagamento _origem;
        private IRepositorioBase _repositorioBase;
        public RecalculoVencimentoParcelas(OrigemPagamento origem, IRepositorioBase repositorioBase)
        {
            _origem = origem;
            _repositorioBase = repositorioBase;
        }
        private List<IntervaloFormaPagamento> GerarIntervalos(IPagamento pagamento, DateTime dataBase)
        {
            var intervalos = new List<IntervaloFormaPagamento>();
            var dias = 0;
            var item = 1;

            foreach (var parcela in pagamento.Parcelas)
            {
                // dias holds the running offset, so each step yields the whole days from dataBase
                // to this due date. For example, due dates 30 and 60 days after the base give
                // offsets 30 and 60, numbered 1 and 2 in parcel order.
                dias = dias + (parcela.DataVencimento - dataBase.AddDays(dias)).Days;
                intervalos.Add(new IntervaloFormaPagamento() { CodigoFormaPagamento = pagamento.CodigoFormaPagamento, Item = item++, Dias = dias });
            }

            return intervalos;
        }

        private IPagamentoParcela AlterarDataVencimentoParcela(IPagamentoParcela parcela, DateTime dataVencimento)
        {
            parcela.DataVencimento = dataVencimento;
            return parcela;
        }
        public List<IPagamentoParcela> RecalcularVencimentos(IPagamento pagamentoDestino, IPagamento pagamentoOrigem, OrigemPagamento origemDestino)
        {
            
            var pagamentoParcelasValidarParcelas = new PagamentoParcelas(_origem, pagamentoOrigem, _repositorioBase);
            var pagamentoParcelasRecalcular = new PagamentoParcelas(origemDestino, pagamentoDestino, _repositorioBase);
            // ObterDataBaseVencimento must return a value, because .Value throws
            // InvalidOperationException on null.
            var intervalos = GerarIntervalos(pagamentoOrigem, pagamentoParcelasValidarParcelas.ObterDataBaseVencimento().Value);
            // First throws if no destination instalment matches a generated NumeroParcela. The
            // returned items are the destination's own instalment objects, updated in place.
            return pagamentoParcelasRecalcular.GerarParcelasAutomaticamente(intervalos).Select((x) => AlterarDataVencimentoParcela(pagamentoDestino.Parcelas.First(y => y.NumeroParcela == x.NumeroParcela), x.DataVencimento)).ToList();
        }
    }
}
