/*
 * Totals the accumulated withheld taxes (COFINS, CSLL, INSS, PIS and their sum) tied to one entry
 * and CPF/CNPJ. The constructor does all the loading. It reads the entry's invoice payments,
 * gathers the due dates of the installments of every deferred-payment (APrazo) payment, and asks
 * the accounting repository for the tax rows for those dates. CalcularValoresAcumulados only adds
 * up what was loaded, so its result is fixed when the object is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Repositorio.Contabilidade;

namespace Mivorio.Empresarial.Negocios.Contabilidade
{
    public class RetencaoImpostosAcumulativosDiarioServico
    {
        #region campos

        /// <summary>
        /// Stays null when the entry has no payments; CalcularValoresAcumulados checks for that.
        /// </summary>
        private List<DadosImpostosAcumulativoLancamento> _dadosLancamentos;
        #endregion campos

        #region Construtor

        public RetencaoImpostosAcumulativosDiarioServico(IRepositorioBase repositorioBase, int codigoLancamento, string cpfCnpj)
        {
            BuscarDados(codigoLancamento, repositorioBase, cpfCnpj);
        }

        #endregion construtor

        #region Métodos Privados

        private void BuscarDados(int codigoLancamento, IRepositorioBase repositorioBase, string cpfCnpj)
        {
            var pagamentoLancamentoServico = new PagamentoLancamentoServico(repositorioBase, OrigemPagamento.NotaFiscal, Entities.Faturamento.Enumeradores.TipoPagamento.Outros, codigoLancamento);

            // With no payments, no repository query runs and the loaded data stays null.
            if (pagamentoLancamentoServico.RetornarTodosPagamentos().Any())
            {
                var datas = new List<DateTime>();

                // Only APrazo payments contribute dates. Every installment's due date is added, so
                // repeated dates are passed on as they are.
                pagamentoLancamentoServico.RetornarTodosPagamentos().Where(x => x.TipoPagamento == Entities.Faturamento.Enumeradores.TipoPagamento.APrazo).ToList()
                    .ForEach(x => datas.AddRange(x.Parcelas.Select(y => y.DataVencimento)));


                _dadosLancamentos = new ContabilidadeRepositorio(repositorioBase).BuscarImpostosAcumulativosDiarios(codigoLancamento, cpfCnpj, datas);
            }
        }

        #endregion

        #region Métodos Públicos


        public DadosValoresImpostosAcumulativos CalcularValoresAcumulados()
        {
            var valores = new DadosValoresImpostosAcumulativos();

            // Returns a new, unfilled result object when nothing was loaded, instead of adding up
            // a null list.
            if (_dadosLancamentos == null)
            {
                return valores;
            }

            // Adds each tax field row by row into the same result object.
            _dadosLancamentos.ForEach(x =>
            {
                valores.ValorCofins += x.ValorCofins;
                valores.ValorCsll += x.ValorCsll;
                valores.ValorInss += x.ValorInss;
                valores.ValorPis += x.ValorPis;
                valores.ValorSomatorio += x.ValorSomatorio;
            });

            return valores;
        }

        #endregion Métodos Públicos
    }
}
