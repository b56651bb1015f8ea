/*
 * Builds everything needed to write off one financial settlement batch: cheque transfer movements,
 * advance entries, daily ledger entries and title write-offs. The constructor loads the batch and
 * a write-off configuration (ledger account and history), and nearly every query and entry reads
 * them. ObterAcertoFinanceiroBaixar runs the steps in a fixed order. Redeemed cheques are paid
 * first from the batch advance, then from the received movements, and whatever each movement has
 * left then settles the titles in due-date order. Each step changes the cheque, movement and title
 * objects in place, so it sees the balances the previous step left. Split amounts are rounded to
 * cents, away from zero.
 */
using Mivorio.Empresarial.Dominio.Entidades.AcertoFinanceiro;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Servico.AcertoFinanceiro
{
    public class AcertoFinanceiro
    {
        #region Atributos

        /// <summary>
        /// The batch loaded in the constructor. Its branch, company, entity, batch code, operation
        /// type, settlement date and advance value feed every query and every entry built here.
        /// </summary>
        private Dominio.Entidades.AcertoFinanceiro.AcertoFinanceiroModel _acertoFinanceiro;
        /// <summary>
        /// Built once in the constructor. A value greater than zero replaces the account or history
        /// of each movement in ConfigurarContaContabilMovimentacoes, and the values are also
        /// written into the SQL as ISNULL fallbacks.
        /// </summary>
        private readonly ConfiguracaoBaixaTitulo _configuracaoBaixaTitulo;
        /// <summary>
        /// Written into several queries as a quoted SQL literal, and used as the observation of the
        /// advance movement.
        /// </summary>
        private readonly string _observacaoPadrao;
        /// <summary>
        /// Shared repository used by most lookups. Methods that open their own RepositorioBase
        /// dispose that local instance in a finally or using block; this field is left as it is.
        /// </summary>
        private RepositorioBase _repositorio = new RepositorioBase();

        #endregion Atributos

        #region Construtores

        public AcertoFinanceiro(int codigoAcertoFinanceiro)
        {
            // Must run first, because building the configuration on the next line reads the
            // batch's entity, branch and company.
            _acertoFinanceiro = AcertoFinanceiroUtilitarios.ObterAcertoFinanceiro(codigoAcertoFinanceiro);
            // Runs the client ledger-account and default-history lookups during construction. If
            // the entity has no ledger account, ObterContaContabilCliente throws
            // AcertoFinanceiroException and the object is never created.
            _configuracaoBaixaTitulo = ObterConfiguracaoBaixaTitulo();
            _observacaoPadrao = string.Format("Título baixado através do Acerto Financeiro lote: {0}", codigoAcertoFinanceiro);
        }

        #endregion Construtores

        #region Métodos
        /// <summary>
        /// Retorna null quando o valor de adiantamento não é maior que zero.
        /// Obtém a conta corrente de adiantamento, o histórico de adiantamento e a conta contábil de entrada.
        /// Para cada cheque, cria o lançamento de adiantamento e os lançamentos diários do valor e de juros e multa.
        /// </summary>
        private List<LancamentoAdiantamento> ObterLancamentosAdiantamentoCheques(List<Cheque> cheques, List<LancamentoDiario> lancamentoDiarios)
        {
            decimal percentualUtilizacaoCheque;
            decimal valorTotalCheque;
            var codigoContaCorrente = 0;
            var codigoHistoricoContabil = 0;
            var codigoContaContabil = 0;
            List<LancamentoAdiantamento> lancamentosAdiantamento = new List<LancamentoAdiantamento>();

            // Local copy of the batch advance. It shrinks by what each cheque uses, so later
            // cheques only get what is left. The batch value itself is not changed.
            decimal valorAdiantamentoAbater = _acertoFinanceiro.ValorAdiantamento;

            // Returns null rather than an empty list. The caller stores that null as
            // LancamentosAdiantamento, no daily entries are added, and cheque balances stay whole
            // for the movements to pay.
            if (valorAdiantamentoAbater <= 0) return null;

            // These three lookups run only when there is an advance. Each one can throw
            // AcertoFinanceiroException: for example, a history code of zero after its fallback,
            // or a failed account query.
            codigoContaCorrente = ObterContaCorrenteAdiantamentoCliente();
            codigoHistoricoContabil = ObterHistoricoAdiantamento();
            codigoContaContabil = ObterContaContabilEntrada();

            foreach (var cheque in cheques)
            {
                // The amount owed on the cheque includes its monthly interest and fine, so the
                // advance share is measured against this gross total.
                valorTotalCheque = cheque.ValorCheque + cheque.ValorJurosMensal + cheque.ValorMultaMensal;

                // Example: advance 75 against a cheque of 100 + 30 interest + 20 fine (total 150)
                // gives 50%. That yields a value of 50, a fine of 10 and interest of 15, for a
                // total of 75. Once the advance is used up, the percentage becomes 0 for the
                // remaining cheques.
                percentualUtilizacaoCheque = CalcularPercentualUtilizacao(valorAdiantamentoAbater, valorTotalCheque);

                decimal valorChequeAbater = Math.Round(cheque.ValorCheque * percentualUtilizacaoCheque / 100, 2, MidpointRounding.AwayFromZero);
                decimal valorMulta = Math.Round(cheque.ValorMultaMensal * percentualUtilizacaoCheque / 100, 2, MidpointRounding.AwayFromZero);
                decimal valorJuros = Math.Round(cheque.ValorJurosMensal * percentualUtilizacaoCheque / 100, 2, MidpointRounding.AwayFromZero);
                // The total is rebuilt from the rounded parts, so the amount taken from the
                // advance and from the cheque matches exactly what is posted, cent for cent.
                valorTotalCheque = valorChequeAbater + valorMulta + valorJuros;

                // One advance entry is added per cheque even when its value is zero. Only the
                // daily entries below are skipped for zero amounts.
                lancamentosAdiantamento.Add(RetornarLancamentoAdiantamento(codigoContaCorrente, valorTotalCheque, cheque.CodigoLancamento));

                // The principal and the interest-plus-fine go into separate daily entries, so they
                // can carry different descriptions. Each is added only when positive.
                if (valorChequeAbater > 0) lancamentoDiarios.Add(RetornarLancamentoDiario(codigoContaCorrente, codigoHistoricoContabil, codigoContaContabil, valorChequeAbater, $"Valor referente adiantamento abatendo valor de cheque: {cheque.CodigoLancamento}. Acerto Financeiro lote: {_acertoFinanceiro.CodigoAcertoFinanceiro}"));
                if (valorMulta + valorJuros > 0) lancamentoDiarios.Add(RetornarLancamentoDiario(codigoContaCorrente, codigoHistoricoContabil, codigoContaContabil, valorMulta + valorJuros, $"Valor referente adiantamento abatendo juro e multa de cheque: {cheque.CodigoLancamento}. Acerto Financeiro lote: {_acertoFinanceiro.CodigoAcertoFinanceiro}"));

                // The cheque is reduced in place. ObterLancamentosDiariosCheques later pays only
                // the ValorSaldoTotal left here, and it splits using these reduced components.
                cheque.ValorJurosMensal -= valorJuros;
                cheque.ValorMultaMensal -= valorMulta;
                cheque.ValorCheque -= valorChequeAbater;
                cheque.ValorSaldoTotal -= valorTotalCheque;
                // The loop does not stop when the advance reaches zero. Later cheques just get 0%
                // and produce zero-valued advance entries.
                valorAdiantamentoAbater -= valorTotalCheque;
            }

            return lancamentosAdiantamento;
        }

        private List<ChequeMovimentacao> ObterChequesMovimentacao(List<Cheque> cheques)
        {
            // Only the cheque values are used. In ObterAcertoFinanceiroBaixar this runs before the
            // advance reduces the cheques, so each movement carries the cheque's full value.
            var movimentacoesCheques = new List<Dominio.Entidades.AcertoFinanceiro.ChequeMovimentacao>();

            foreach (var cheque in cheques)
            {
                // Finds the account the cheque leaves from: the entry account of its latest
                // earlier movement, or else the cheque's own account. It throws
                // AcertoFinanceiroException when neither is usable.
                var codigoContaCorrenteSaida = ObterContaCorrenteSaidaTransferenciaCheque(cheque.CodigoLancamento, cheque.CodigoContaCorrente);

                // The entry account and history come from the redeeming operation of the cheque.
                // The payment is the cheque value plus interest and fine, rounded to cents.
                var chequeMovimentacao = new Dominio.Entidades.AcertoFinanceiro.ChequeMovimentacao
                {
                    CodigoContaCorrenteEntrada = cheque.CodigoContaCorrenteEntrada,
                    CodigoContaCorrenteSaida = codigoContaCorrenteSaida,
                    CodigoHistorico = cheque.CodigoHistoricoContabil,
                    CodigoFilial = cheque.CodigoFilial,
                    CodigoLancamento = cheque.CodigoLancamento,
                    NumeroDocumento = cheque.NumeroDocumento,
                    Observacoes = cheque.Observacao,
                    ValorPagamento = Math.Round(cheque.ValorCheque + cheque.ValorJurosMensal + cheque.ValorMultaMensal, 2, MidpointRounding.AwayFromZero)
                };

                movimentacoesCheques.Add(chequeMovimentacao);
            }
            return movimentacoesCheques;
        }

        //percorro a lista de movimentações
        //pego a conta contabil do juro da filial
        //pego o historico do juro da filial
        //percorro os cheques com saldo
        // calculo os percentuais a baixar do valor, juros e multa
        // pego a conta contabil da configuração ou, sem ela, a do cliente
        // lançamento divido entre o pgto realizado em cheque e outro para o juro e multa, dado baixa no valor de cada um
        private List<LancamentoDiario> ObterLancamentosDiariosCheques(List<Cheque> cheques, List<Movimentacao> movimentacoes, List<LancamentoDiario> lancamentoDiarios)
        {
            // Branch-level interest account and history, read once before the loops and used for
            // every interest-and-fine entry below. A failed query surfaces as
            // AcertoFinanceiroException.
            var contaContabilJuro = ObterContaContabilJurosFilial();
            var historicoJuro = ObterHistoricoContabilJurosFilial();

            // Each movement is applied to the cheques still owing. What a movement has left
            // afterwards is what ObterTitulosBaixar can use for titles.
            foreach(var movimentacao in movimentacoes)
            {
                // The filter is evaluated again on each pass of the outer loop. Cheques cleared by
                // the advance or by an earlier movement (ValorSaldoTotal at zero) are skipped.
                foreach (var cheque in cheques.Where(cheque => cheque.ValorSaldoTotal > 0))
                { 
                    decimal percentualUtilizacaoCheque;
                    decimal valorChequeAbater;
                    decimal valorMultaMensalAbater;
                    decimal valorJurosMensalAbater;

                    // Example: movement 80 against a cheque balance of 100 (value 80, interest 15,
                    // fine 5). The share is 80%, so the amounts taken are value 64, interest 12
                    // and fine 4, and 80 is consumed from both sides.
                    percentualUtilizacaoCheque = CalcularPercentualUtilizacao(movimentacao.ValorRecebido, cheque.ValorSaldoTotal);
                    // The amount actually consumed: the whole movement if it is smaller, otherwise
                    // the cheque's whole remaining balance.
                    var valorMovimentacaoAbater = RetornarMenorValor(movimentacao.ValorRecebido, cheque.ValorSaldoTotal);
                    valorChequeAbater = Math.Round(cheque.ValorCheque * percentualUtilizacaoCheque / 100, 2, MidpointRounding.AwayFromZero);
                    valorJurosMensalAbater = Math.Round(cheque.ValorJurosMensal * percentualUtilizacaoCheque / 100, 2, MidpointRounding.AwayFromZero);
                    valorMultaMensalAbater = Math.Round(cheque.ValorMultaMensal * percentualUtilizacaoCheque / 100, 2, MidpointRounding.AwayFromZero);

                    // Evaluated for every cheque. When the configuration account is zero, this
                    // queries the client's account each time and throws if the client has none.
                    var contaContabilCliente = _configuracaoBaixaTitulo.CodigoContaContabil > 0 ? _configuracaoBaixaTitulo.CodigoContaContabil : ObterContaContabilCliente(_acertoFinanceiro.CodigoEntidade);

                    #region baixa movimentação valor cheque

                    //esse aqui é o diario de entrada do pagamento em cheques
                    lancamentoDiarios.Add
                        (
                            RetornarLancamentoDiario
                            (
                                movimentacao.CodigoContaCorrente,
                                movimentacao.CodigoHistorico,
                                movimentacao.CodigoContaContabil == 0 ? contaContabilCliente : movimentacao.CodigoContaContabil,
                                valorChequeAbater,
                                $"Valor referente a recebimento abatendo cheque: {cheque.CodigoLancamento}. Acerto Financeiro lote: {_acertoFinanceiro.CodigoAcertoFinanceiro}"
                            )
                        );

                    //esse aqui é o lançamento de entrada do juro e multa do cheque!!
                    lancamentoDiarios.Add
                        (
                            RetornarLancamentoDiario
                            (
                                movimentacao.CodigoContaCorrente,
                                historicoJuro, contaContabilJuro,
                                valorJurosMensalAbater + valorMultaMensalAbater,
                                $"Valor referente a recebimento abatendo juros e multa de cheque:{cheque.CodigoLancamento}. Acerto Financeiro lote: {_acertoFinanceiro.CodigoAcertoFinanceiro}"
                            )
                        );
                    // The components are reduced by their rounded shares, while ValorSaldoTotal is
                    // reduced by the consumed amount. The filter above and the loop exit both rely
                    // on that total.
                    cheque.ValorCheque -= valorChequeAbater;
                    cheque.ValorJurosMensal -= valorJurosMensalAbater;
                    cheque.ValorMultaMensal -= valorMultaMensalAbater;
                    cheque.ValorSaldoTotal -= valorMovimentacaoAbater;

                    #endregion baixa movimentação valor cheque
                    // The remaining received value is carried into title settlement, because
                    // ObterTitulosBaixar only uses movements whose ValorRecebido is still above
                    // zero.
                    movimentacao.ValorRecebido -= valorMovimentacaoAbater;
                    // An exact zero ends this movement's pass over the cheques. A movement larger
                    // than all cheque balances keeps its remainder for titles.
                    if (movimentacao.ValorRecebido == 0) break;
                }
            }

            // Returns the same list instance the caller passed in. Interest entries are added even
            // when zero, and the caller filters out zero values.
            return lancamentoDiarios;
        }

        private int ObterContaContabilJurosFilial()
        {
            try
            {
                // The branch code comes from the batch. The result is the receivable-interest
                // ledger account.
                var consultaSql = $"SELECT CD_CONTA_CTB_JURO_REC FROM TBL_EMPRESAS_FILIAIS WHERE TBL_EMPRESAS_FILIAIS.CD_FILIAL = {_acertoFinanceiro.CodigoFilial}";

                return _repositorio.BuscarPorQuery<int>(consultaSql);
            }
            catch
            {
                // Any failure of the query, whatever its cause, is reported with this message.
                throw new AcertoFinanceiroException("Filial sem Contábil de juros cadastrada");
            }
        }

        private int ObterHistoricoContabilJurosFilial()
        {
            try
            {
                // Same branch row as the interest account, but reading the receivable-interest
                // history code.
                var consultaSql = $"SELECT CD_HISTORICO_JURO_REC FROM TBL_EMPRESAS_FILIAIS WHERE TBL_EMPRESAS_FILIAIS.CD_FILIAL = {_acertoFinanceiro.CodigoFilial}";

                return _repositorio.BuscarPorQuery<int>(consultaSql);
            }
            catch
            {
                // Any failure of the query is reported with this message.
                throw new AcertoFinanceiroException("Filial sem historico contábil de juros cadastrado");
            }
        }
        private List<TituloBaixa> ObterTitulosBaixar(List<Titulo> titulos, List<Movimentacao> movimentacoes)
        {
            // One write-off per movement-and-title pair that gets an amount. A title paid by
            // several movements gets several entries.
            var titulosBaixar = new List<TituloBaixa>();
            var optanteConsolidado = _repositorio.BuscarPorQuery<int?>($"SELECT NR_REGIME_APURACAO_CUSTOS FROM DBO.TBL_EMPRESAS_FILIAIS WITH (NOLOCK) WHERE CD_FILIAL = {this._acertoFinanceiro.CodigoFilial} AND CD_EMPRESA = {this._acertoFinanceiro.CodigoEmpresa}");
            // Returns 0 when no default currency is configured. That is only fatal for a pair
            // where neither the movement nor the title has a currency.
            var moedaPadrao = ObterMoedaPadrao();
            // Null entries are dropped, which covers the advance slot when there is no advance,
            // and so are movements already used up on cheques. The filter is lazy and reads
            // ValorRecebido when each movement is reached.
            var movimentacoesConsiderar = movimentacoes.Where(movimentacao => (movimentacao != null) && (movimentacao.ValorRecebido > decimal.Zero));
            // Sum of every non-null movement, zeros included. It is taken once and then reduced as
            // titles are paid, so it always holds what remains to be distributed.
            var valorTotalMovimentacoes = movimentacoes.Where(movimentacao => (movimentacao != null)).Select(movimentacao => movimentacao.ValorRecebido).Sum();

            foreach (var movimentacao in movimentacoesConsiderar)
            {
                // Titles keep their query order, which is due date, so earlier titles are settled
                // first. Titles already cleared are skipped because the filter is evaluated again
                // for each movement.
                var titulosConsiderar = titulos.Where(titulo => titulo.ValorSaldoTotal > decimal.Zero);
                // Once no title owes anything, the remaining movements are not examined at all.
                if (titulosConsiderar.Count() == 0)
                {
                    break;
                }

                foreach (var titulo in titulosConsiderar)
                {
                    // The next free item number for the bill installment: MAX + 1, or 1 when there
                    // are no write-offs yet, counting those already built in this batch.
                    var maiorItem = Math.Max(ObterItemMaximoTituloParcela(titulo.CodigoLancamento, titulo.NumeroParcela), titulosBaixar.Where(baixa => baixa.CodigoLancamento == titulo.CodigoLancamento && baixa.NumeroParcela == titulo.NumeroParcela).Select(baixa => baixa.CodigoItem + 1).DefaultIfEmpty(0).Max());
                    // The movement's currency wins. The title's currency is used only when the
                    // movement has none, and the configured default only when both are null.
                    var codigoMoeda = (movimentacao.CodigoMoeda != null) ? movimentacao.CodigoMoeda : titulo.CodigoMoeda;
                    var percentualUtilizacao = new decimal(0);
                    var valorBaixarPercentualBaixar = new decimal(0);
                    var valorVariacaoMoeda = new decimal(0);
                    var optanteConsolidadoTitulo = false;

                    // Stops the whole build rather than write a write-off with no currency.
                    if ((codigoMoeda == null) && (moedaPadrao == 0))
                    {
                        throw new AcertoFinanceiroException("Código da Moeda Padrão para Baixa de Títulos não Configurada");
                    }

                    // Partial payment of this title. Example: title balance 1000 and movements 300
                    // and 200 (total 500). Since 500 < 1000, the first movement is consolidated
                    // and its share is 300*100/500 = 60% of each component. The second then sees a
                    // total of 200 against a balance of 700 and takes 100%, so the last movement
                    // carries the rest of the components.
                    if (movimentacao.ValorRecebido < titulo.ValorSaldoTotal)
                    {
                        optanteConsolidadoTitulo = (valorTotalMovimentacoes < titulo.ValorSaldoTotal);
                        // Without consolidation the share is measured against the title. Example:
                        // movement 300, title 1000, movement total 1500 gives 30% of every
                        // component.
                        percentualUtilizacao = (movimentacao.ValorRecebido * 100) / ((optanteConsolidadoTitulo) ? valorTotalMovimentacoes : titulo.ValorSaldoTotal);
                        valorBaixarPercentualBaixar = movimentacao.ValorRecebido;
                    }
                    else
                    {
                        // The movement covers the title completely. Every remaining component is
                        // taken in full, and the amount settled is the title's whole
                        // ValorSaldoTotal.
                        percentualUtilizacao = 100;
                        valorBaixarPercentualBaixar = titulo.ValorSaldoTotal;
                    }

                    var valorCotacao = default(decimal);

                    // Only received movements carry their own exchange rate and can produce an
                    // exchange variation. Other types keep the title's rate.
                    if (movimentacao.tipo == Enumerador.TipoAcertoFinanceiroRecebimento.Recebimento)
                    {
                        valorCotacao = movimentacao.ValorCotacao;

                        if (titulo.ValorCotacao > 0)
                        {
                            // Example: title rate 5.00 and movement rate 5.50 give (1 - 1.1) * -1
                            // = 0.10. The variation on 300 settled is then 30.00. The rate
                            // difference itself is rounded to two decimals before it is applied.
                            var taxaDolar = Math.Round((1 - (movimentacao.ValorCotacao / titulo.ValorCotacao)) * -1, 2, MidpointRounding.AwayFromZero);
                            valorVariacaoMoeda = Math.Round((valorBaixarPercentualBaixar * taxaDolar), 2, MidpointRounding.AwayFromZero);
                        }
                    }
                    else
                    {
                        valorCotacao = titulo.ValorCotacao;
                    }

                    // Each discount, interest, fine, deduction and addition is the same share of
                    // the title's remaining component, rounded to cents.
                    var valorBaixaDesconto = Math.Round((titulo.ValorDesconto * percentualUtilizacao / 100), 2, MidpointRounding.AwayFromZero);
                    var valorBaixaJuros = Math.Round((titulo.ValorJurosMensal * percentualUtilizacao) / 100, 2, MidpointRounding.AwayFromZero);
                    var valorBaixaMulta = Math.Round((titulo.ValorMultaMensal * percentualUtilizacao) / 100, 2, MidpointRounding.AwayFromZero);
                    var valorBaixaOutrasDedulcoes = Math.Round((titulo.ValorOutrasDeducoes * percentualUtilizacao) / 100, 2, MidpointRounding.AwayFromZero);
                    var valorBaixaOutrosAcrescimos = Math.Round((titulo.ValorOutrosAcrescimos * percentualUtilizacao) / 100, 2, MidpointRounding.AwayFromZero);
                    // In consolidated mode the principal is whatever is left of the movement after
                    // the net of the components, so the amounts add up to the movement. Otherwise
                    // it is the same share of ValorSaldo.
                    var valorPagamento = (optanteConsolidadoTitulo) ? (movimentacao.ValorRecebido - (valorBaixaJuros + valorBaixaMulta + valorBaixaOutrosAcrescimos - valorBaixaDesconto - valorBaixaOutrasDedulcoes)) : Math.Round((titulo.ValorSaldo * percentualUtilizacao) / 100, 2, MidpointRounding.AwayFromZero);
                    var valorTotal = valorPagamento + valorBaixaJuros + valorBaixaMulta + valorBaixaOutrosAcrescimos - valorBaixaDesconto - valorBaixaOutrasDedulcoes;
                    // Difference, in cents, between the amount that must be settled and what the
                    // rounded parts add up to. The adjustment block below absorbs it.
                    var validarValorBaixa = valorBaixarPercentualBaixar - valorTotal;

                    #region Acerto de Baixa

                    if (validarValorBaixa != 0)
                    {
                        // When the components add up to more than zero, the whole difference is
                        // moved into the principal, which keeps ValorTotal equal to the amount
                        // settled.
                        if (valorBaixaJuros + valorBaixaMulta + valorBaixaOutrosAcrescimos + valorBaixaDesconto + valorBaixaOutrasDedulcoes > 0)
                        {
                            valorPagamento += validarValorBaixa;
                        }
                        else
                        {
                            var validarPositivo = (validarValorBaixa < 0);
                            // Number of one-cent steps: the absolute difference times 100, with
                            // the cast truncating any fraction of a cent. For example, 0.03 gives
                            // three steps.
                            var tentativasAcerto = !(validarPositivo) ? (int)(validarValorBaixa * new decimal(100)) : (int)(validarValorBaixa * new decimal(-100));
                            var valoresValidar = !(validarPositivo) ? new decimal(.01) : new decimal(-.01);

                            // Each step moves whichever component is currently largest by one
                            // cent. Discount and other deductions move with the sign of the step,
                            // and interest, fine and additions move against it. On ties the
                            // discount is checked first.
                            for (int i = 0; i < tentativasAcerto; i++)
                            {
                                var valoresAtuais = new List<decimal>() { valorBaixaDesconto, valorBaixaJuros, valorBaixaMulta, valorBaixaOutrasDedulcoes, valorBaixaOutrosAcrescimos };
                                var maiorValor = valoresAtuais.Max();

                                if (valorBaixaDesconto == maiorValor)
                                {
                                    valorBaixaDesconto += valoresValidar;
                                }
                                else if (valorBaixaJuros == maiorValor)
                                {
                                    valorBaixaJuros -= valoresValidar;
                                }
                                else if (valorBaixaMulta == maiorValor)
                                {
                                    valorBaixaMulta -= valoresValidar;
                                }
                                else if (valorBaixaOutrasDedulcoes == maiorValor)
                                {
                                    valorBaixaOutrasDedulcoes += valoresValidar;
                                }
                                else if (valorBaixaOutrosAcrescimos == maiorValor)
                                {
                                    valorBaixaOutrosAcrescimos -= valoresValidar;
                                }
                            }
                        }
                    }

                    #endregion Acerto de Baixa

                    // ValorPagamento holds the principal part and ValorTotalPagamento the full
                    // amount settled for this pair. CodigoItem is the next free item for this
                    // installment.
                    var baixaTitulo = new TituloBaixa()
                    {
                        CodigoCliente = 1,
                        CodigoContaContabil = movimentacao.CodigoContaContabil,
                        CodigoContaCorrente = movimentacao.CodigoContaCorrente,
                        CodigoConvenio = titulo.CodigoConvenio,
                        CodigoFilial = titulo.CodigoFilial,
                        CodigoFormaPagamento = movimentacao.CodigoFormaPagamento,
                        CodigoFormaPagamentoBaixa = movimentacao.CodigoFormaPagamento,
                        CodigoHistorico = movimentacao.CodigoHistorico,
                        CodigoItem = maiorItem,
                        CodigoLancamento = titulo.CodigoLancamento,
                        CodigoMoeda = (codigoMoeda != null) ? (int)codigoMoeda : moedaPadrao,
                        CodigoNotaFaturamento = titulo.CodigoNotaFaturamento,
                        CodigoTabelaContabil = movimentacao.CodigoTabelaContabil,
                        DataVencimento = titulo.DataVencimento,
                        GerouRemessa = titulo.GerouRemessa,
                        NumeroDocumento = titulo.NumeroDocumento,
                        NumeroParcela = titulo.NumeroParcela,
                        NumeroParcelas = titulo.NumeroParcelas,
                        Observacoes = movimentacao.Observacoes,
                        ValorCotacao = valorCotacao,
                        valorCotacaoBaixa = movimentacao.ValorCotacao,
                        ValorDesconto = valorBaixaDesconto,
                        ValorJurosMensal = valorBaixaJuros,
                        ValorMultaMensal = valorBaixaMulta,
                        ValorOutrasDeducoes = valorBaixaOutrasDedulcoes,
                        ValorOutrosAcrescimos = valorBaixaOutrosAcrescimos,
                        ValorPagamento = valorPagamento,
                        ValorParcela = titulo.ValorParcela,
                        ValorVariacaoMoeda = valorVariacaoMoeda,
                        ValorTotalPagamento = valorBaixarPercentualBaixar
                    };

                    // Added before the next pair is built, because the next item number for the
                    // same installment looks through this list.
                    titulosBaixar.Add(baixaTitulo);

                    // The title is reduced in place, so a later movement works on what is left.
                    // The title filter drops it once ValorSaldoTotal reaches zero.
                    titulo.ValorSaldo -= valorPagamento;
                    titulo.ValorDesconto -= valorBaixaDesconto;
                    titulo.ValorJurosMensal -= valorBaixaJuros;
                    titulo.ValorMultaMensal -= valorBaixaMulta;
                    titulo.ValorOutrasDeducoes -= valorBaixaOutrasDedulcoes;
                    titulo.ValorOutrosAcrescimos -= valorBaixaOutrosAcrescimos;
                    titulo.ValorSaldoTotal -= valorBaixarPercentualBaixar;

                    // Keeps the running total in step, so the consolidated test for the next pair
                    // compares against what is still to be distributed.
                    valorTotalMovimentacoes -= valorBaixarPercentualBaixar;
                    movimentacao.ValorRecebido -= valorBaixarPercentualBaixar;

                    // A used-up movement stops its pass over the titles, and the outer loop moves
                    // on to the next movement that still has value.
                    if (movimentacao.ValorRecebido == 0)
                    {
                        break;
                    }
                }
            }

            return titulosBaixar;
        }

        //recebe o valorTotal e o valor a utilizar.
        // caso o valor total for maior ou igual ao valor a utilizar retorna 100;
        // caso contrario multiplica o valor total por 100 e divide pelo valor a utilizar
        private decimal CalcularPercentualUtilizacao(decimal valorTotal, decimal valorUtilizar)
        {
            // A total covering the whole amount returns 100, so a zero amount to use with a
            // non-negative total never reaches the division.
            if (valorTotal >= valorUtilizar)
            {
                return 100;
            }

            // Example: total 30 against 120 to use gives 30*100/120 = 25.
            return (valorTotal * 100) / valorUtilizar;
        }

        private string RetornarSqlPesquisaTitulosReceber()
        {
            // Reads the receivable installments linked to the batch, with the batch's own balance
            // and component values for each installment.
            var retorno = new StringBuilder();

            retorno.AppendLine("SELECT ACERTO_FINANCEIRO_TITULOS_ARECEBER.VL_DESCONTO AS VALOR_DESCONTO, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_TITULOS_ARECEBER.VL_JUROS_MENSAL AS VALOR_JUROS_MENSAL, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_TITULOS_ARECEBER.VL_MULTA_MENSAL AS VALOR_MULTA_MENSAL, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_TITULOS_ARECEBER.VL_OUTRAS_DEDUCOES AS VALOR_OUTRAS_DEDUCOES, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_TITULOS_ARECEBER.VL_OUTROS_ACRESCIMOS AS VALOR_OUTROS_ACRESCIMOS, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_TITULOS_ARECEBER.VL_PARCELA AS VALOR_PARCELA, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO AS VALOR_SALDO, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_TITULOS_ARECEBER.VL_SALDO_TOTAL AS VALOR_SALDO_TOTAL, ");
            retorno.AppendLine("       TITULOS_ARECEBER.CD_CLIENTE AS CODIGO_ENTIDADE, ");
            retorno.AppendLine("       ISNULL(TITULOS_ARECEBER.CD_CONVENIO_PARCELA, 0) AS CODIGO_CONVENIO, ");
            retorno.AppendLine("       TITULOS_ARECEBER.CD_FILIAL AS CODIGO_FILIAL, ");
            retorno.AppendLine("       TITULOS_ARECEBER.CD_FORMA_PAGAMENTO AS CODIGO_FORMA_PAGAMENTO, ");
            retorno.AppendLine("       TITULOS_ARECEBER.CD_LANCAMENTO AS CODIGO_LANCAMENTO, ");
            retorno.AppendLine("       TITULOS_ARECEBER.CD_MOEDA AS CODIGO_MOEDA, ");
            retorno.AppendLine("       TITULOS_ARECEBER.CD_NOTA_FATURAMENTO AS CODIGO_NOTA_FATURAMENTO, ");
            retorno.AppendLine("       TITULOS_ARECEBER.DT_VENCIMENTO AS DATA_VENCIMENTO, ");
            retorno.AppendLine("       TITULOS_ARECEBER.NR_DOCUMENTO AS NUMERO_DOCUMENTO, ");
            retorno.AppendLine("       TITULOS_ARECEBER.NR_PARCELA AS NUMERO_PARCELA, ");
            retorno.AppendLine("       TITULOS_ARECEBER.NR_PARCELAS AS NUMERO_PARCELAS, ");
            retorno.AppendLine("       TITULOS_ARECEBER.VL_COTACAO AS VALOR_COTACAO, ");
            retorno.AppendLine("       TITULOS_ARECEBER.X_GEROU_REMESSA AS GEROU_REMESSA ");
            retorno.AppendLine("FROM DBO.TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS ACERTO_FINANCEIRO_TITULOS_ARECEBER WITH (NOLOCK) ");
            // The convention code becomes 0 when it is missing.
            retorno.AppendLine("JOIN DBO.SEL_FINANCEIRO_TITULOS_ARECEBER_ACERTO_FINANCEIRO TITULOS_ARECEBER WITH (NOLOCK) ON ACERTO_FINANCEIRO_TITULOS_ARECEBER.CD_ID_PARCELA = TITULOS_ARECEBER.CD_ID_PARCELA ");
            retorno.AppendLine($"WHERE ACERTO_FINANCEIRO_TITULOS_ARECEBER.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro} ");
            // The due-date order decides which titles ObterTitulosBaixar settles first.
            retorno.AppendLine("ORDER BY TITULOS_ARECEBER.DT_VENCIMENTO ");

            return retorno.ToString();
        }

        private string RetornarSqlPesquisaTitulosPagar()
        {
            // Payable installments of the batch. The branch and client come from the batch header,
            // and the convention and remittance flag are the constant 0.
            var retorno = new StringBuilder();

            retorno.AppendLine("SELECT TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.VL_DESCONTO AS VALOR_DESCONTO, ");
            retorno.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.VL_JUROS_MENSAL AS VALOR_JUROS_MENSAL, ");
            retorno.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.VL_MULTA_MENSAL AS VALOR_MULTA_MENSAL, ");
            retorno.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.VL_OUTRAS_DEDUCOES AS VALOR_OUTRAS_DEDUCOES, ");
            retorno.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.VL_OUTROS_ACRESCIMOS AS VALOR_OUTROS_ACRESCIMOS, ");
            retorno.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.VL_PARCELA AS VALOR_PARCELA, ");
            retorno.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.VL_SALDO AS VALOR_SALDO, ");
            // The installment's VL_SALDO fills both the balance and the total balance columns.
            retorno.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.VL_SALDO AS VALOR_SALDO_TOTAL, ");
            retorno.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO.CD_CLIENTE AS CODIGO_ENTIDADE, ");
            retorno.AppendLine("       0 AS CODIGO_CONVENIO, ");
            retorno.AppendLine("       TBL_FINANCEIRO_ACERTO_FINANCEIRO.CD_FILIAL AS CODIGO_FILIAL, ");
            retorno.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.CD_FORMA_PAGAMENTO AS CODIGO_FORMA_PAGAMENTO, ");
            retorno.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO AS CODIGO_LANCAMENTO, ");
            retorno.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.CD_MOEDA AS CODIGO_MOEDA, ");
            retorno.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.CD_NOTA_EMITIDA AS CODIGO_NOTA_FATURAMENTO, ");
            retorno.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.DT_VENCIMENTO AS DATA_VENCIMENTO, ");
            retorno.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.NR_DOCUMENTO AS NUMERO_DOCUMENTO, ");
            retorno.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.NR_PARCELA AS NUMERO_PARCELA, ");
            retorno.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.NR_PARCELAS AS NUMERO_PARCELAS, ");
            retorno.AppendLine("       TBL_FINANCEIRO_TITULOS_APAGAR.VL_COTACAO AS VALOR_COTACAO, ");
            retorno.AppendLine("       0 AS GEROU_REMESSA ");
            retorno.AppendLine("FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS ");
            retorno.AppendLine("INNER JOIN TBL_FINANCEIRO_ACERTO_FINANCEIRO ON TBL_FINANCEIRO_ACERTO_FINANCEIRO.CD_ACERTO_FINANCEIRO = TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.CD_ACERTO_FINANCEIRO ");
            retorno.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS ON TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.CD_ID = TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.CD_ID_PARCELA ");
            retorno.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.CD_LANCAMENTO ");
            retorno.AppendLine($"WHERE TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro} ");
            // Same due-date ordering as the receivable query, so settlement order follows due date
            // here too.
            retorno.AppendLine("ORDER BY TBL_FINANCEIRO_TITULOS_APAGAR_PARCELAS.DT_VENCIMENTO ");

            return retorno.ToString();
        }

        private string RetornarSqlPesquisaTitulosOperacaoPagar()
        {
            // Starts with UNION ALL because ObterMovimentacoes appends it to the cash and account
            // query. Its column order has to match that query's columns one for one.
            var retorno = new StringBuilder();

            retorno.Append("UNION ALL ");
            // The configuration's account and history are written in as literals for every cheque
            // row of the batch.
            retorno.Append($"SELECT {_configuracaoBaixaTitulo.CodigoContaContabil} AS CODIGO_CONTA_CONTABIL, ");
            retorno.Append("        0 AS CODIGO_CONTA_CORRENTE, ");
            retorno.Append("        NULL AS CODIGO_FORMA_PAGAMENTO, ");
            retorno.Append($"       {_configuracaoBaixaTitulo.CodigoHistorico} AS CODIGO_HISTORICO, ");
            retorno.Append("        1 AS CODIGO_MOEDA, ");
            retorno.Append("        NULL AS CODIGO_TABELA_CONTABIL, ");
            retorno.Append($"       '{_observacaoPadrao}' AS OBSERVACOES, ");
            retorno.Append("        3 AS TIPO, ");
            retorno.Append("        0 AS VALOR_COTACAO, ");
            retorno.Append("        CHEQUES_RECEBIDOS.VL_CHEQUE AS VALOR_RECEBIDO ");
            retorno.Append("FROM DBO.TBL_FINANCEIRO_ACERTO_FINANCEIRO_CHEQUES AS CHEQUES_RECEBIDOS WITH (NOLOCK) ");
            retorno.Append($"WHERE CHEQUES_RECEBIDOS.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro} ");

            return retorno.ToString();
        }

        private string RetornarSqlPesquisaTitulosOperacaoReceber()
        {
            var retorno = new StringBuilder();
            // Two further result sets follow the cash and account query: received cheques of the
            // batch, and third-party titles. Each takes its operation's account and history, or
            // the configuration values when those are null.
            retorno.Append("UNION ALL ");

            retorno.AppendLine($"SELECT ISNULL(CD_CONTA_CONTABIL,{_configuracaoBaixaTitulo.CodigoContaContabil}) as CODIGO_CONTA_CONTABIL,");
            // The received cheque's own write-off account is used as the current account of this
            // movement.
            retorno.AppendLine("        CHEQUES_RECEBIDOS.CD_CONTA_CORRENTE_BAIXA AS CODIGO_CONTA_CORRENTE,");
            retorno.AppendLine("\t    NULL AS CODIGO_FORMA_PAGAMENTO,");
            retorno.AppendLine($"\t    ISNULL(CD_HISTORICO_CONTABIL,{_configuracaoBaixaTitulo.CodigoHistorico}) AS CODIGO_HISTORICO,");
            retorno.AppendLine("\t    ISNULL(CD_MOEDA,null) AS CODIGO_MOEDA,");
            retorno.AppendLine("\t    OPERACAO.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL,");
            retorno.AppendLine($"\t    '{_observacaoPadrao}' AS OBSERVACOES,");
            retorno.AppendLine("\t    3 AS TIPO,");
            retorno.AppendLine("\t    0 AS VALOR_COTACAO,");
            retorno.AppendLine("\t    CHEQUES_RECEBIDOS.VL_CHEQUE AS VALOR_RECEBIDO");
            retorno.AppendLine("FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_CHEQUES_RECEBIDOS AS CHEQUES_RECEBIDOS");
            retorno.AppendLine("INNER JOIN TBL_FINANCEIRO_ACERTO_FINANCEIRO_OPERACAO AS OPERACAO ON OPERACAO.CD_OPERACAO = CHEQUES_RECEBIDOS.CD_OPERACAO");
            retorno.AppendLine($"WHERE CHEQUES_RECEBIDOS.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro} ");
            retorno.AppendLine("UNION ALL ");
            retorno.AppendLine($"SELECT ISNULL(CD_CONTA_CONTABIL,{_configuracaoBaixaTitulo.CodigoContaContabil}) AS CODIGO_CONTA_CONTABIL,");
            // The operation's current account is used, and the third-party title's write-off
            // account when the operation has none.
            retorno.AppendLine("       ISNULL(OPERACAO.CD_CONTA_CORRENTE,TITULOS_TERCEIROS.CD_CONTA_CORRENTE_BAIXA) AS CODIGO_CONTA_CORRENTE,");
            retorno.AppendLine("\t   NULL AS CODIGO_FORMA_PAGAMENTO,");
            retorno.AppendLine($"\t   ISNULL(OPERACAO.CD_HISTORICO_CONTABIL,{_configuracaoBaixaTitulo.CodigoHistorico} )  AS CODIGO_HISTORICO,");
            retorno.AppendLine("\t   OPERACAO.CD_MOEDA AS CODIGO_MOEDA,");
            retorno.AppendLine("\t   OPERACAO.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL,");
            retorno.AppendLine($"\t   '{_observacaoPadrao}' AS OBSERVACOES,");
            retorno.AppendLine("\t   4 AS TIPO,");
            retorno.AppendLine("\t   0 AS VALOR_COTACAO,");
            retorno.AppendLine("\t   TITULOS_TERCEIROS.VL_TITULO AS VALOR_RECEBIDO");
            retorno.AppendLine("FROM DBO.TBL_FINANCEIRO_ACERTO_FINANCEIRO_TITULOS_TERCEIROS AS TITULOS_TERCEIROS");
            retorno.AppendLine("INNER JOIN TBL_FINANCEIRO_ACERTO_FINANCEIRO_OPERACAO AS OPERACAO ON OPERACAO.CD_OPERACAO = TITULOS_TERCEIROS.CD_OPERACAO");
            retorno.AppendLine($"WHERE TITULOS_TERCEIROS.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro} ");

            return retorno.ToString();
        }

        private LancamentoAdiantamento RetornarLancamentoAdiantamento(int codigoContaCorrente, decimal valor, int codigoLancamento)
        {
            // The entry and exit current accounts are the same advance account. The date is the
            // batch's settlement date.
            return new LancamentoAdiantamento
            {
                CodigoFilial = _acertoFinanceiro.CodigoFilial,
                CodigoLancamento = codigoLancamento,
                DataLancamento = _acertoFinanceiro.DataAcerto,
                ContaCorrenteEntrada = codigoContaCorrente,
                ContaCorrenteSaida = codigoContaCorrente,
                ValorSaida = valor,
                Referente = $"Baixa do ADTO referente a cheques resgatados no acerto financeiro lote: {_acertoFinanceiro.CodigoAcertoFinanceiro}"
            };
        }

        private LancamentoDiario RetornarLancamentoDiario(int codigoContaCorrente, int codigoHistorico, int codigoContaContabil, decimal valor, string referente, int? codigoOperacao = null)
        {
            // The document number is the batch code, so every daily entry can be traced to its
            // batch. The date and accounting date are both the settlement date.
            return new LancamentoDiario
            {
                CodigoEntidade = _acertoFinanceiro.CodigoEntidade,
                CodigoFilial = _acertoFinanceiro.CodigoFilial,
                CodigoContaCorrente = codigoContaCorrente,
                CodigoOperacao = codigoOperacao,
                DataLancamento = _acertoFinanceiro.DataAcerto,
                DataContabil = _acertoFinanceiro.DataAcerto,
                Valor = valor,
                CodigoHistoricoContabil = codigoHistorico,
                CodigoContaContabil = codigoContaContabil,
                NumeroDocumento = _acertoFinanceiro.CodigoAcertoFinanceiro,
                Referente = referente
            };
        }

        //retorna o menor valor das duas entradas.
        //valorA menor que o valorB então retorna valorA
        private decimal RetornarMenorValor(decimal valorA, decimal ValorB)
        {
            // When the values are equal, ValorB is returned, which is the same number.
            if (valorA < ValorB)
            {
                return valorA;
            }

            return ValorB;
        }

        // usa a conta contábil padrão da configuração financeira da filial;
        // se for zero, busca a conta do plano de contas pelo CPF/CNPJ do cliente
        private int ObterContaContabilEntrada()
        {
            // A repository separate from the shared field, disposed in the finally block.
            RepositorioBase repositorioBase = new RepositorioBase();
            try
            {
                var contaContabil = repositorioBase.BuscarPorQuery<int>($"SELECT ISNULL(CD_CONTA_CONTABIL_PADRAO,0) FROM TBL_FINANCEIRO_CONFIGURACOES WHERE CD_FILIAL = {_acertoFinanceiro.CodigoFilial}");
                // A branch default of zero (or null, through ISNULL) switches to the
                // chart-of-accounts account whose CPF/CNPJ matches the batch entity.
                if (contaContabil == 0)
                {
                    var consultaContaContabil = new StringBuilder();

                    consultaContaContabil.AppendLine("SELECT CD_CONTA FROM SEL_CONTABIL_PLANO_CONTAS ");
                    consultaContaContabil.AppendLine("INNER JOIN SEL_CLIENTES ON SEL_CLIENTES.NR_CPFCNPJ = SEL_CONTABIL_PLANO_CONTAS.NR_CPFCNPJ");
                    consultaContaContabil.AppendLine($"WHERE SEL_CLIENTES.CD_ENTIDADE = {_acertoFinanceiro.CodigoEntidade}");

                    contaContabil = repositorioBase.BuscarPorQuery<int>(consultaContaContabil.ToString());
                }
                return contaContabil;
            }
            catch
            {
                // Either query failing surfaces with this single message.
                throw new AcertoFinanceiroException("Conta contábil não informada informada!");
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }

        private int ObterContaCorrenteSaidaTransferenciaCheque(int codigoLancamento, int? codigoContaCorrenteCheque)
        {
            RepositorioBase repositorio = new RepositorioBase();
            int? contaCorrenteEntradaAntiga;
            int? codigoContaCorrenteSaida;
            int contaCorrente;
            try
            {
                // The entry account of the cheque's most recent movement (highest item), or null
                // when the cheque has no movement.
                contaCorrenteEntradaAntiga = repositorio.BuscarPorQuery<int?>($"SELECT TOP(1) CD_CONTA_CORRENTE_ENTRADA FROM DBO.TBL_FINANCEIRO_CHEQUES_RECEBIDOS_MOVIMENTACAO WITH (NOLOCK) WHERE CD_LANCAMENTO = {codigoLancamento} ORDER BY CD_ITEM DESC");
                // The nullable sum is null when either side is null. It serves only as the
                // validity test below.
                codigoContaCorrenteSaida = (codigoContaCorrenteCheque + contaCorrenteEntradaAntiga);
                // Throws when both accounts are missing, or when both are present and add up to
                // zero or less.
                if (((contaCorrenteEntradaAntiga == null) && (codigoContaCorrenteCheque == null)) || (codigoContaCorrenteSaida <= 0))
                {
                    throw new AcertoFinanceiroException("Verificar no cadastro dos cheques a conta corrente de transferência para finalização do acerto.");
                }
                // An earlier movement's entry account is preferred when positive. Otherwise the
                // cheque's own account is used.
                contaCorrente = (contaCorrenteEntradaAntiga > 0) ? contaCorrenteEntradaAntiga.Value : codigoContaCorrenteCheque.Value;
            }
            finally
            {
                repositorio.Dispose();
            }
            return contaCorrente;
        }

        private int ObterHistoricoPadrao()
        {
            try
            {
                var consultaHistoricoContabil = new StringBuilder();

                // A null configured history becomes 0.
                consultaHistoricoContabil.Append("SELECT ISNULL(CD_HISTORICO_PADRAO, 0) AS CodigoHistorico ");
                consultaHistoricoContabil.Append("  FROM DBO.TBL_FINANCEIRO_CONFIGURACOES WITH (NOLOCK) ");
                consultaHistoricoContabil.Append($"WHERE CD_FILIAL = {_acertoFinanceiro.CodigoFilial} ");
                consultaHistoricoContabil.Append($"  AND CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa}");

                return _repositorio.BuscarPorQuery<int>(consultaHistoricoContabil.ToString());
            }
            catch
            {
                // Any failure of the query is reported with this message.
                throw new AcertoFinanceiroException("Filial sem historico de recebimento informado!");
            }
        }

        private int ObterItemMaximoTituloParcela(int codigoLancamento, int numeroParcela)
        {
            var repositorio = new RepositorioBase();
            var consultaItem = new StringBuilder();
            // MAX over no rows is null, so COALESCE turns it into 0 and the result is 1 for an
            // installment with no write-offs yet.
            consultaItem.Append("SELECT COALESCE(MAX(CD_ITEM), 0) + 1 ");
            consultaItem.Append("FROM DBO.TBL_FINANCEIRO_TITULOS_ARECEBER_BAIXAS WITH (NOLOCK) ");
            consultaItem.Append($"WHERE CD_LANCAMENTO = {codigoLancamento} AND NR_PARCELA = {numeroParcela} ");

            var item = repositorio.BuscarPorQuery<int?>(consultaItem.ToString());
            // Covers the case where the query yields no value at all, giving the same first item
            // number, 1.
            if (item == null)
            {
                return 1;
            }

            return item.GetValueOrDefault();
        }

        private int ObterMoedaPadrao()
        {
            var repositorio = new RepositorioBase();
            var consultaMoeda = new StringBuilder();
            // Payable batches read the column with the _CP suffix, and receivable batches read the
            // plain default column.
            consultaMoeda.Append($"SELECT CD_MOEDA_PADRAO{(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Pagar ? "_CP" : "")} ");
            consultaMoeda.Append("FROM DBO.TBL_FINANCEIRO_CONFIGURACOES WITH (NOLOCK) ");
            consultaMoeda.Append($"WHERE CD_FILIAL = {_acertoFinanceiro.CodigoFilial} AND CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa}");

            var moeda = repositorio.BuscarPorQuery<int?>(consultaMoeda.ToString());
            // 0 stands for no configured default currency.
            if (moeda == null)
            {
                return 0;
            }
            return moeda.GetValueOrDefault();

        }

        private int ObterContaCorrenteAdiantamentoCliente()
        {
            var consultaContaCorrente = new StringBuilder();
            consultaContaCorrente.Append("SELECT TOP(1) CD_CONTA_CORRENTE_SAIDA ");
            consultaContaCorrente.Append("FROM DBO.TBL_ENTIDADES_ADIANTAMENTOS WITH (NOLOCK) ");
            consultaContaCorrente.Append($"WHERE CD_ENTIDADE = {_acertoFinanceiro.CodigoEntidade} AND ");
            consultaContaCorrente.Append($"      CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa}  AND");
            // The advance flag column depends on the operation type: the client flag for
            // receivables and the supplier flag otherwise.
            consultaContaCorrente.Append($"      X_ADTO_{(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? "CLIENTE" : "FORNECEDOR")} = 1");

            try
            {
                var contaCorrenteAdiantamentoClinete = _repositorio.BuscarPorQuery<int?>(consultaContaCorrente.ToString());

                // With no advance row, it falls back to the branch's current account marked for
                // client advances.
                contaCorrenteAdiantamentoClinete = (contaCorrenteAdiantamentoClinete ?? ObterContaCorrenteCliente());

                if (contaCorrenteAdiantamentoClinete != null)
                {
                    return contaCorrenteAdiantamentoClinete.Value;
                }
                throw new AcertoFinanceiroException($"Código da Conta Corrente não Configurada para o {(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? "Cliente" : "Fornecedor")}");
            }
            catch
            {
                throw new AcertoFinanceiroException("Erro ao buscar a conta corrente de adiantamento do cliente");
            }
        }

        /// <summary>
        /// Returns null when the entity has no current account marked for client advances in this
        /// branch and company.
        /// </summary>
        private int? ObterContaCorrenteCliente()
        {
            var consultaContaCorrente = new StringBuilder();
            consultaContaCorrente.AppendLine("SELECT CD_CONTA_CORRENTE ");
            consultaContaCorrente.AppendLine("FROM TBL_FINANCEIRO_CONTA_CORRENTE");
            consultaContaCorrente.AppendLine($"WHERE CD_ENTIDADE = {_acertoFinanceiro.CodigoEntidade} AND ");
            consultaContaCorrente.AppendLine("     X_CONTA_ADIANTAMENTO_CLIENTE = 1 AND");
            consultaContaCorrente.AppendLine($"\t  CD_FILIAL = {_acertoFinanceiro.CodigoFilial} AND ");
            consultaContaCorrente.AppendLine($"\t  CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa}");

            return _repositorio.BuscarPorQuery<int?>(consultaContaCorrente.ToString());
        }

        private string ObterCpfOuCnpjCliente(int codigoCliente)
        {
            var consulta = $"SELECT NR_CPFCNPJ FROM DBO.TBL_ENTIDADES WITH (NOLOCK) WHERE CD_ENTIDADE = {codigoCliente}";
            var repositorio = new RepositorioBase();
            try
            {
                // Uses its own repository, disposed in the finally block. Exceptions pass through
                // unchanged.
                return repositorio.BuscarPorQuery<string>(consulta);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        private int ObterHistoricoAdiantamentoCliente()
        {
            var consultaHistoricoAdiantamento = new StringBuilder();
            var repositorio = new RepositorioBase();
            consultaHistoricoAdiantamento.Append("SELECT CD_HISTORICO_ADIANTAMENTO_CLIENTE ");
            consultaHistoricoAdiantamento.Append("  FROM DBO.TBL_EMPRESAS_FILIAIS WITH (NOLOCK) ");
            consultaHistoricoAdiantamento.Append($"WHERE CD_FILIAL = {_acertoFinanceiro.CodigoFilial}");
            consultaHistoricoAdiantamento.Append($"  AND CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa}");

            try
            {
                // A null branch history falls back to the configuration history. A stored 0 does
                // not fall back.
                var historicoContabil = repositorio.BuscarPorQuery<int?>(consultaHistoricoAdiantamento.ToString());

                var historicoContabilFormatado = historicoContabil ?? _configuracaoBaixaTitulo.CodigoHistorico;

                // Zero after the fallback means no usable history, and this stops the advance
                // processing.
                if (historicoContabilFormatado == 0)
                {
                    throw new AcertoFinanceiroException("Código do Histórico Contabil Padrão para Adiantamento de Cliente não Configurado");
                }

                return historicoContabilFormatado;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        private string ObterNumeroRegistroInternacional(int codigoCliente)
        {
            var consulta = $"SELECT NR_REGISTRO_INTERNACIONAL FROM DBO.TBL_ENTIDADES WITH (NOLOCK) WHERE CD_ENTIDADE = {codigoCliente}";
            var repositorio = new RepositorioBase();
            try
            {
                // Uses its own repository, disposed in the finally block. Exceptions pass through
                // unchanged.
                return repositorio.BuscarPorQuery<string>(consulta);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        private string ObterNumeroRegistroInternacionalFormatado(string numeroRegistroInternacional)
        {
            long numeroRegistroInternacionalInteiro;
            // Only a value that parses as a long and has 11 or 14 characters is formatted.
            // Examples: 12345678901 becomes 123.456.789-01, and 11222333000144 becomes
            // 11.222.333/0001-44.
            if (long.TryParse(numeroRegistroInternacional, out numeroRegistroInternacionalInteiro))
            {
                if (numeroRegistroInternacional.Length == 11)
                {
                    //cpf
                    return $"{numeroRegistroInternacional.Substring(0, 3)}.{numeroRegistroInternacional.Substring(3, 3)}.{numeroRegistroInternacional.Substring(6, 3)}-{numeroRegistroInternacional.Substring(9, 2)}";
                }
                else if (numeroRegistroInternacional.Length == 14)
                {
                    //cnpj
                    return $"{numeroRegistroInternacional.Substring(0, 2)}.{numeroRegistroInternacional.Substring(2, 3)}.{numeroRegistroInternacional.Substring(5, 3)}/{numeroRegistroInternacional.Substring(8, 4)}-{numeroRegistroInternacional.Substring(12, 2)}";
                }
            }

            // Values of any other length, values that do not parse, and null are returned
            // unchanged.
            return numeroRegistroInternacional;
        }

        private List<Titulo> ObterTitulos()
        {
            try
            {
                // The operation type picks the receivable or payable query. Both return rows
                // ordered by due date.
                return new List<Titulo>(_repositorio.BuscarTodosPorQuery<Titulo>(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? RetornarSqlPesquisaTitulosReceber() : RetornarSqlPesquisaTitulosPagar()));
            }
            catch (Exception)
            {
                throw;
            }
        }

        private List<Movimentacao> ObterMovimentacoes()
        {
            var consulta = new StringBuilder();

            // Missing account, current account and history become 0.
            // ConfigurarContaContabilMovimentacoes and the checks below treat 0 as not set.
            consulta.AppendLine("SELECT ISNULL(OPERACAO.CD_CONTA_CONTABIL,0) AS CODIGO_CONTA_CONTABIL,");
            consulta.AppendLine("       ISNULL(OPERACAO.CD_CONTA_CORRENTE,0) AS CODIGO_CONTA_CORRENTE,");
            consulta.AppendLine("\t   CAIXA_CONTA.CD_FORMA_PAGAMENTO AS CODIGO_FORMA_PAGAMENTO,");
            consulta.AppendLine("\t   ISNULL(OPERACAO.CD_HISTORICO_CONTABIL,0) AS CODIGO_HISTORICO,");
            consulta.AppendLine("\t   CAIXA_CONTA.CD_MOEDA AS CODIGO_MOEDA,");
            consulta.AppendLine("\t   OPERACAO.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL,");
            // The row's observation is used, or the default batch text when it is null.
            consulta.AppendLine($"\t   ISNULL(CAIXA_CONTA.DS_OBS, '{_observacaoPadrao}') AS OBSERVACOES,");
            consulta.AppendLine("\t   2 AS TIPO,");
            consulta.AppendLine("\t   CAIXA_CONTA.VL_COTACAO AS VALOR_COTACAO,");
            consulta.AppendLine("\t   CAIXA_CONTA.VL_PAGAMENTO AS VALOR_RECEBIDO     \t");
            consulta.AppendLine("FROM TBL_FINANCEIRO_ACERTO_FINANCEIRO_CAIXA_CONTA CAIXA_CONTA");
            consulta.AppendLine("INNER JOIN TBL_FINANCEIRO_ACERTO_FINANCEIRO_OPERACAO AS OPERACAO ON OPERACAO.CD_OPERACAO = CAIXA_CONTA.CD_OPERACAO");
            consulta.AppendLine($"WHERE CAIXA_CONTA.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro} ");

            // Adds the cheque rows, and for receivables the third-party title rows, as further
            // UNION ALL result sets.
            consulta.Append(_acertoFinanceiro.TipoOperacao == TipoOperacaoAcertoFinanceiro.Receber ? RetornarSqlPesquisaTitulosOperacaoReceber() : RetornarSqlPesquisaTitulosOperacaoPagar());

            try
            {
                // Copying into a list runs the override iterator once, so every movement already
                // holds the configuration values when those are set.
                var movimentacoes = new List<Movimentacao>(ConfigurarContaContabilMovimentacoes(_repositorio.BuscarTodosPorQuery<Movimentacao>(consulta.ToString())));

                // Checks run only when one configuration value is missing, because otherwise the
                // override has filled both fields on every movement.
                if (_configuracaoBaixaTitulo.CodigoContaContabil == 0 || _configuracaoBaixaTitulo.CodigoHistorico == 0)
                {
                    // Non-received movements still missing a history or account cause a failure.
                    // The message names whichever configuration value is zero.
                    var movimentacoesTenhamInformacoes = movimentacoes.Cast<Movimentacao>().Where(movimentacao => (movimentacao.tipo != TipoAcertoFinanceiroRecebimento.Recebimento) && ((movimentacao.CodigoHistorico == 0) || (movimentacao.CodigoContaContabil == 0))).Count() > 0;
                    if (movimentacoesTenhamInformacoes)
                    {
                        if (_configuracaoBaixaTitulo.CodigoContaContabil == 0 && _configuracaoBaixaTitulo.CodigoHistorico == 0)
                        {
                            throw new AcertoFinanceiroException("Conta Contabil e Histórico Contábil para Baixa de Títulos não Configurados");
                        }
                        else if (_configuracaoBaixaTitulo.CodigoContaContabil == 0)
                        {
                            throw new AcertoFinanceiroException("Conta Contábil para Baixa de Títulos não Configurada");
                        }
                        else
                        {
                            throw new AcertoFinanceiroException("Histórico Contábil para Baixa de Títulos não Configurados");
                        }
                    }
                }

                return movimentacoes;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //se a empresa gera conta contabil automatica
        //  se o cliente é estrangeiro, busca no plano de contas pelo registro internacional
        //  senão busca pelo CPF/CNPJ, por prefixo quando a empresa usa conta contábil matriz/filial
        //senão busca a conta contábil cadastrada para a entidade
        private int ObterContaContabilCliente(int codigoCliente, bool validarContaNula = true)
        {
            // This local repository hides the field inside the block and is used only for the
            // final account query. The helper lookups use their own repositories or the field.
            using (var _repositorio = new RepositorioBase())
            {
                string consulta;
                if (IsEmpresaGeraContaContabilAutomatica())
                {
                    if (IsEntidadeEstrangeira(codigoCliente))
                    {
                        var whereCnpj = "";
                        var nrRegistroInternacional = ObterNumeroRegistroInternacional(codigoCliente);
                        if (!string.IsNullOrEmpty(nrRegistroInternacional))
                        {
                            // A number containing a dot is matched as stored. Otherwise both the
                            // formatted and the raw forms are tried.
                            if (nrRegistroInternacional.Contains("."))
                            {
                                whereCnpj = $"NR_CPFCNPJ = '{nrRegistroInternacional.Replace("'", "''")}'";
                            }
                            else
                            {
                                whereCnpj = $"NR_CPFCNPJ = '{ObterNumeroRegistroInternacionalFormatado(nrRegistroInternacional).Replace("'", "''")}' OR NR_CPFCNPJ = '{nrRegistroInternacional.Replace("'", "''")}'";
                            }
                        }
                        consulta = $"SELECT CD_CONTA FROM DBO.TBL_CONTABIL_PLANO_CONTAS WITH (NOLOCK) WHERE ({whereCnpj}) AND (X_ATRIBUTO = 1) AND (CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa})";
                    }
                    else
                    {
                        var cnpjCpfCliente = ObterCpfOuCnpjCliente(codigoCliente);
                        if (IsEmpresaUtilizaContaContabilMatrizFilial())
                        {
                            // At most the first ten characters of the CPF/CNPJ are matched
                            // anywhere in the chart-of-accounts number.
                            consulta = $"SELECT CD_CONTA FROM DBO.TBL_CONTABIL_PLANO_CONTAS WITH (NOLOCK) WHERE (NR_CPFCNPJ Like '%{cnpjCpfCliente.Substring(0, Math.Min(cnpjCpfCliente.Length, 10)).Replace("'", "''")}%') AND (X_ATRIBUTO = 1) AND (CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa})";
                        }
                        else
                        {
                            consulta = $"SELECT CD_CONTA FROM DBO.TBL_CONTABIL_PLANO_CONTAS WITH (NOLOCK) WHERE (NR_CPFCNPJ = '{cnpjCpfCliente?.Replace("'", "''")}') AND (X_ATRIBUTO = 1) AND (CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa})";
                        }
                    }
                }
                else
                {
                    // Without automatic account generation, the account registered for the entity
                    // in this company is used.
                    consulta = $"SELECT CD_CONTA_CTB_CLI FROM DBO.TBL_ENTIDADES_CONTA_CONTABEIS WITH (NOLOCK) WHERE (CD_ENTIDADE = {codigoCliente}) AND (CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa})";
                }

                var contaContabilCliente = _repositorio.BuscarPorQuery<int?>(consulta);

                // A found account is returned. Otherwise the result depends on validarContaNula:
                // throw, or return 0.
                if (contaContabilCliente != null)
                {
                    return contaContabilCliente.Value;
                }

                if (validarContaNula)
                {
                    throw new AcertoFinanceiroException("Conta Contabil do Cliente não Configurada");
                }
                return 0;
            }
        }

        private int ObterContaContabil(int codigoCliente)
        {
            // The client lookup runs only for a non-zero code and can throw. When the code is 0,
            // the financial configuration default is used.
            var contaContabil = codigoCliente == 0 ? 0 : ObterContaContabilCliente(codigoCliente, true);
            if (codigoCliente == 0)
            {
                contaContabil = ObterContaContabilConfiguracaoFinanceiro();
            }
            return contaContabil;
        }

        private int ObterContaContabilConfiguracaoFinanceiro()
        {
            var consultaContaContabil = new StringBuilder();

            consultaContaContabil.Append("SELECT ISNULL(CD_CONTA_CONTABIL_PADRAO, 0) AS CodigoContaContabil ");
            consultaContaContabil.Append("  FROM DBO.TBL_FINANCEIRO_CONFIGURACOES WITH (NOLOCK) ");
            consultaContaContabil.Append($"WHERE CD_FILIAL = {_acertoFinanceiro.CodigoFilial} ");
            consultaContaContabil.Append($"  AND CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa}");

            // A missing row or a null default both end up as 0.
            var retorno = _repositorio.BuscarPorQuery<int?>(consultaContaContabil.ToString());
            if (retorno == null)
            {
                return 0;
            }

            return retorno.GetValueOrDefault();
        }

        // troca a conta e o historico das movimentações pelos da configuração quando estes estiverem preenchidos.
        private IEnumerable<Movimentacao> ConfigurarContaContabilMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            // Lazy: nothing runs until the result is enumerated. The movement objects themselves
            // are changed, not copies made by this method.
            foreach (var movimentacao in movimentacoes)
            {
                movimentacao.CodigoContaContabil = _configuracaoBaixaTitulo.CodigoContaContabil > 0 ? _configuracaoBaixaTitulo.CodigoContaContabil : movimentacao.CodigoContaContabil;
                movimentacao.CodigoHistorico = _configuracaoBaixaTitulo.CodigoHistorico > 0 ? _configuracaoBaixaTitulo.CodigoHistorico : movimentacao.CodigoHistorico;
                yield return movimentacao;
            }
        }

        // monta a configuração de baixa com a conta contabil do cliente
        // (ou a da configuração financeira quando não há cliente) e o historico padrão
        private ConfiguracaoBaixaTitulo ObterConfiguracaoBaixaTitulo()
        {
            try
            {
                // Called from the constructor, so both lookups run, and can throw, while the
                // object is being built.
                return new ConfiguracaoBaixaTitulo()
                {
                    CodigoContaContabil = ObterContaContabil(_acertoFinanceiro.CodigoEntidade),
                    CodigoHistorico = ObterHistoricoPadrao()
                };
            }
            catch (Exception)
            {
                throw;
            }
        }

        private List<Cheque> ObterChequesResgatados()
        {
            var retorno = new StringBuilder();

            // One row per redeemed cheque, with the original values plus the redeeming operation's
            // current account, history and ledger account.
            retorno.AppendLine("SELECT ACERTO_FINANCEIRO_CHEQUES.CD_LANCAMENTO AS CODIGO_LANCAMENTO, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_CHEQUES.VL_CHEQUE AS VALOR_CHEQUE, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_CHEQUES.VL_JUROS_MENSAL AS VALOR_JUROS_MENSAL, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_CHEQUES.VL_MULTA_MENSAL AS VALOR_MULTA_MENSAL, ");
            retorno.AppendLine("       ACERTO_FINANCEIRO_CHEQUES.VL_SALDO_TOTAL AS VALOR_SALDO_TOTAL, ");
            retorno.AppendLine("       CHEQUES_RECEBIDOS.CD_CONTA_CORRENTE AS CODIGO_CONTA_CORRENTE, ");
            retorno.AppendLine("       CHEQUES_RECEBIDOS.CD_EMPRESA AS CODIGO_EMPRESA, ");
            retorno.AppendLine("       CHEQUES_RECEBIDOS.CD_FILIAL AS CODIGO_FILIAL, ");
            retorno.AppendLine("       CHEQUES_RECEBIDOS.NR_DOCUMENTO AS NUMERO_DOCUMENTO,");
            retorno.AppendLine("       CHEQUES_RECEBIDOS.DS_OBS AS OBSERVACAO,");
            retorno.AppendLine("\t    OPERACAO_CHEQUE.CD_CONTA_CORRENTE_RESGATE AS CODIGO_CONTA_CORRENTE_ENTRADA,");
            retorno.AppendLine("\t    OPERACAO_CHEQUE.CD_HISTORICO_CONTABIL_RESGATE AS CODIGO_HISTORICO_CONTABIL,");
            retorno.AppendLine("       ACERTO_FINANCEIRO_CHEQUES.CD_OPERACAO AS CODIGO_OPERACAO, ");
            retorno.AppendLine("       OPERACAO_CHEQUE.CD_CONTA_CONTABIL_LANCAMENTO_DIARIO AS CODIGO_CONTA_CONTABIL ");
            retorno.AppendLine("FROM DBO.TBL_FINANCEIRO_ACERTO_FINANCEIRO_CHEQUES ACERTO_FINANCEIRO_CHEQUES WITH (NOLOCK)");
            retorno.AppendLine("INNER JOIN SEL_FINANCEIRO_CHEQUES_RECEBIDOS_ACERTO_FINANCEIRO CHEQUES_RECEBIDOS WITH (NOLOCK) ON ACERTO_FINANCEIRO_CHEQUES.CD_LANCAMENTO = CHEQUES_RECEBIDOS.CD_LANCAMENTO ");
            // Inner joins: a cheque without a matching received-cheque row or operation is left
            // out.
            retorno.AppendLine("INNER JOIN TBL_FINANCEIRO_ACERTO_FINANCEIRO_OPERACAO OPERACAO_CHEQUE ON OPERACAO_CHEQUE.CD_OPERACAO = ACERTO_FINANCEIRO_CHEQUES.CD_OPERACAO");
            retorno.AppendLine($"WHERE ACERTO_FINANCEIRO_CHEQUES.CD_ACERTO_FINANCEIRO = {_acertoFinanceiro.CodigoAcertoFinanceiro} ");

            try
            {
                return new List<Cheque>(_repositorio.BuscarTodosPorQuery<Cheque>(retorno.ToString()));
            }
            catch (Exception)
            {
                // Any failure of the query is reported with this message.
                throw new AcertoFinanceiroException("Erro ao buscar cheques resgatados");
            }
        }

        private Movimentacao ObterMovimentacaoAdiantamento()
        {
            // No advance gives null. The caller still inserts it, and ObterTitulosBaixar skips
            // null movements.
            if (_acertoFinanceiro.ValorAdiantamento <= 0)
            {
                return null;
            }

            // The advance becomes an extra movement carrying the configuration account, the
            // advance current account and history, and the full advance as its received value.
            return new Movimentacao
            {
                CodigoContaContabil = _configuracaoBaixaTitulo.CodigoContaContabil,
                CodigoContaCorrente = ObterContaCorrenteAdiantamentoCliente(),
                CodigoFormaPagamento = null,
                CodigoHistorico = ObterHistoricoAdiantamento(),
                CodigoMoeda = null,
                CodigoTabelaContabil = null,
                Observacoes = _observacaoPadrao,
                tipo = TipoAcertoFinanceiroRecebimento.Adiantamento,
                ValorCotacao = 0,
                ValorRecebido = _acertoFinanceiro.ValorAdiantamento
            };
        }

        private bool IsEmpresaGeraContaContabilAutomatica()
        {
            var consultaContaCtb = $"SELECT X_GERA_CONTA_CTB_AUTOMATICA FROM DBO.TBL_EMPRESAS WITH (NOLOCK) WHERE CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa}";
            try
            {
                // A null flag counts as no automatic generation.
                var geraContaCtb = _repositorio.BuscarPorQuery<bool?>(consultaContaCtb);
                return (geraContaCtb ?? false);
            }
            catch (Exception)
            {
                throw new AcertoFinanceiroException("Impossivel carregar configuração de conta contabil automatica da empresa");
            }
        }

        private bool IsEmpresaUtilizaContaContabilMatrizFilial()
        {
            var consulta = $"SELECT X_USA_CONTA_CTB_MATRIZ_FILIAL FROM DBO.TBL_EMPRESAS WITH (NOLOCK) WHERE CD_EMPRESA = {_acertoFinanceiro.CodigoEmpresa}";
            try
            {
                // A null flag counts as not using the matrix and branch account.
                var usa = _repositorio.BuscarPorQuery<bool?>(consulta);
                return (usa ?? false);
            }
            catch (Exception)
            {
                throw new AcertoFinanceiroException("Impossivel carregar conta contabil matriz filial");
            }
        }

        private bool IsEntidadeEstrangeira(int codigoCliente)
        {
            var consulta = new StringBuilder();
            consulta.Append("SELECT CIDADES.X_ESTRANGEIRA ");
            consulta.Append("  FROM DBO.TBL_ENTIDADES CLIENTES WITH (NOLOCK) ");
            consulta.Append("  JOIN DBO.TBL_ENDERECO_CIDADES CIDADES WITH (NOLOCK) ");
            consulta.Append("    ON CLIENTES.CD_CIDADE = CIDADES.CD_CIDADE ");
            consulta.Append($"WHERE CLIENTES.CD_ENTIDADE = {codigoCliente}");

            try
            {
                // A null flag, for example a city without the flag set, counts as not foreign.
                var cidadeEstrangeira = _repositorio.BuscarPorQuery<bool?>(consulta.ToString());
                return (cidadeEstrangeira ?? false);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Métodos

        #region Servicos

        /// <summary>
        /// Obtém as movimentações, os títulos e os cheques resgatados do acerto financeiro e monta
        /// as movimentações de cheques, os lançamentos de adiantamento, os lançamentos diários
        /// com valor maior que zero e as baixas dos títulos.
        /// </summary>
        public AcertoFinanceiroBaixa ObterAcertoFinanceiroBaixar()
        {
            // Movements, titles and cheques are read before anything changes, and the later steps
            // change these same objects.
            var movimentacoes = ObterMovimentacoes();
            var titulos = ObterTitulos();
            var chequesResgatados = ObterChequesResgatados();
            var lancamentoDiarios = new List<LancamentoDiario>();
            // Initializer order matters: the cheque movements are built from full cheque values
            // before the advance reduces the cheques.
            var acertoFinanceiroBaixa = new AcertoFinanceiroBaixa
            {
                ChequesMovimentacao = ObterChequesMovimentacao(chequesResgatados),
                LancamentosAdiantamento = ObterLancamentosAdiantamentoCheques(chequesResgatados, lancamentoDiarios

                )
            };

            // Runs after the advance step, so movements only pay what the advance left on each
            // cheque. Zero-valued entries are dropped here.
            acertoFinanceiroBaixa.LancamentosDiarios = ObterLancamentosDiariosCheques(chequesResgatados, movimentacoes, lancamentoDiarios).FindAll(x => x.Valor > 0);
            // Inserted after cheque processing, so the advance does not pay cheques here. At index
            // 0 it settles titles before any other movement.
            movimentacoes.Insert(0, ObterMovimentacaoAdiantamento());

            // Titles get what each movement has left after the cheques, in due-date order.
            acertoFinanceiroBaixa.Titulos = ObterTitulosBaixar(titulos, movimentacoes);

            return acertoFinanceiroBaixa;
        }

        /// <summary>
        /// Retorna a conta contabil do cliente informado.
        /// </summary>
        public int ObterContaContabilClienteAcerto(int codigoCliente)
        {
            // Validates the account, so it throws AcertoFinanceiroException when the client has no
            // ledger account.
            return ObterContaContabilCliente(codigoCliente);
        }
        /// <summary>
        /// Retorna o historico do adiantamento do cliente em acerto.
        /// </summary>
        public int ObterHistoricoAdiantamento()
        {
            // Throws when neither the branch nor the configuration provides a non-zero history.
            return ObterHistoricoAdiantamentoCliente();
        }

        #endregion Servicos
    }
}
