/*
 * Computes, stores and removes per-item flex balances for a branch's sellers in TBL_FLEX_SALDOS,
 * where each row is keyed by source item, origin and period. The constructor loads the branch's
 * flex settings once, and several operations do nothing or return null when the branch has none or
 * no period is open. The private ObterSaldoFlexAdicionarOuAtualizar derives an item's balance from
 * its total and a base unit value, then checks it against the branch's negative limit and
 * variation percentages, throwing or asking an approval callback. AdicionarOuAtualizarSaldos runs
 * that for every item of a posting and writes all results in one transaction, while
 * _saldosPendentesVendedor carries earlier items' effects into later checks.
 * GerarTransferenciaSaldos chains these steps to move balances between postings.
 */
using Mivorio.Empresarial.Dominio.Entidades.Flex;
using Mivorio.Empresarial.Dominio.Entidades.Flex.LancamentoItem;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Servico.Flex
{
    /// <summary>
    /// An instance keeps the branch settings for its whole lifetime, and _saldosPendentesVendedor
    /// is instance state that is set only while AdicionarOuAtualizarSaldos computes its items.
    /// </summary>
    public class SaldoFlex
    {
        /// <summary>
        /// Null when the branch has no flex configuration; IsFilialUtilizaFlex tests exactly this.
        /// </summary>
        private readonly Dominio.Entidades.Flex.FilialFlex _filialFlex;

        // Per-seller balance changes already computed for earlier items of the posting being saved.
        private Dictionary<int, decimal> _saldosPendentesVendedor;

        /// <summary>
        /// Settings are read once here and are not reloaded, so changes to the branch configuration
        /// are seen only by new instances.
        /// </summary>
        public SaldoFlex(int codigoFilial)
        {
            _filialFlex = ObterFilialFlex(codigoFilial);
        }

        /// <summary>
        /// Marks the stored balances of every item of a posting as Transferido, restricted to the
        /// given origin and the open period. Nothing happens when no period is open or the posting
        /// has no items.
        /// </summary>
        private void AtualizarStatusSaldosParaTransferidos(OrigemSaldoFlex origem, int codigoLancamento)
        {
            var periodo = ObterPeriodoAberto();
            if (periodo is not null)
            {
                var origensSaldosFlex = LancamentoItem.Criar(origem).ObterLancamentos(codigoLancamento);
                if (origensSaldosFlex.Count() > 0)
                {
                    // Builds the IN list from the items' identifications, for example items 10 and
                    // 11 give "10,11".
                    var codigosIdentificacoes = string.Join(",", origensSaldosFlex.Select(item => item.CodigoIdentificacao));

                    var repositorio = new RepositorioBase();
                    var query = new StringBuilder()
                        .Append("UPDATE DBO.TBL_FLEX_SALDOS ")
                        .Append(string.Format("  SET CD_STATUS = {0} ", (int)StatusSaldoFlex.Transferido))
                        .Append(string.Format("WHERE CD_ID_ITEM_ORIGEM IN ({0}) ", codigosIdentificacoes))
                        .Append(string.Format("  AND CD_ORIGEM = {0}", (int)origem))
                        .Append(string.Format("  AND CD_PERIODO = {0}", periodo.CdPeriodo));

                    // The catch only rethrows unchanged; the finally disposes the repository
                    // whether or not the update fails.
                    try
                    {
                        repositorio.Query(query.ToString());
                    }
                    catch { throw; }
                    finally
                    {
                        repositorio.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// An item qualifies only when it is not promotional, has a seller, and that seller is
        /// unblocked in this branch's flex setup. The seller query runs only after the two
        /// in-memory checks pass.
        /// </summary>
        private bool IsAdicionarSaldoFlex(Dominio.Entidades.Flex.LancamentoItem.LancamentoItem lancamentoItem)
        {
            if (lancamentoItem.ValorProdutoPromocional)
            {
                return false;
            }

            if (!lancamentoItem.CodigoVendedor.HasValue)
            {
                return false;
            }

            return IsVendedorFlexDesbloqueado(lancamentoItem.CodigoVendedor.Value);
        }

        private bool IsFilialUtilizaFlex()
        {
            return _filialFlex is not null;
        }

        /// <summary>
        /// Completo keeps any nonzero balance, Simplificado only positive ones; for example -5.00
        /// is kept under Completo and dropped under Simplificado, and 0 is never kept. Any other
        /// method gives false.
        /// </summary>
        private bool IsGerarSaldoFlex(decimal valorSaldoFlex)
        {
            return (_filialFlex.MetodoUtilizacaoFlex == MetodoUtilizacaoFlex.Completo && valorSaldoFlex != decimal.Zero) ||
                   (_filialFlex.MetodoUtilizacaoFlex == MetodoUtilizacaoFlex.Simplificado && valorSaldoFlex > decimal.Zero);
        }

        /// <summary>
        /// Reads the product's X_VALIDA_FLEX flag; when it reads false, the product takes no part
        /// in flex and its item gets no balance.
        /// </summary>
        private bool IsValidarFlex(int codigoProduto)
        {
            var repositorio = new RepositorioBase();
            var query = String.Format("SELECT X_VALIDA_FLEX FROM DBO.TBL_MATERIAIS WHERE CD_MATERIAL = {0}", codigoProduto);

            try
            {
                return repositorio.BuscarPorQuery<bool>(query.ToString());
            }
            catch { throw; }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// The percentage check is skipped only when a stored balance exists, already carries
        /// manager approval and has the same value, so an approval stays valid only while the
        /// amount is unchanged.
        /// </summary>
        private bool IsValidarPercentualVariacao(Dominio.Entidades.Flex.SaldoFlex saldoFlex, decimal valorSaldoFlex)
        {
            return saldoFlex is null || 
                  !saldoFlex.xPercentualVariacaoLiberadoGerente ||
                   saldoFlex.vlSaldo != valorSaldoFlex;
        }

        /// <summary>
        /// Same rule as the percentage check, applied to the approval for going below the branch's
        /// negative limit.
        /// </summary>
        private bool IsValidarValorInferiorMinimo(Dominio.Entidades.Flex.SaldoFlex saldoFlex, decimal valorSaldoFlex)
        {
            return saldoFlex is null ||
                  !saldoFlex.xValorInferiorMinimoLiberado ||
                   saldoFlex.vlSaldo != valorSaldoFlex;
        }

        /// <summary>
        /// Looks for the seller's registration under the branch's flex code with X_BLOQUEADO = 0
        /// and reads the result as a bool.
        /// </summary>
        private bool IsVendedorFlexDesbloqueado(int codigoVendedor)
        {
            var repositorio = new RepositorioBase();
            var query = new StringBuilder()
                .Append("SELECT 1 ")
                .Append("  FROM DBO.TBL_FLEX_VENDEDORES WITH (NOLOCK) ")
                .Append(string.Format("WHERE CD_VENDEDOR = {0} ", codigoVendedor))
                .Append(string.Format("  AND CD_FILIAL_FLEX = {0} ", _filialFlex.CodigoFilialFlex))
                .Append("   AND X_BLOQUEADO = 0");
            try
            {
                return repositorio.BuscarPorQuery<bool>(query.ToString());
            }
            catch { throw; }
            finally
            {
                repositorio.Dispose();
            }
        }

        private Dominio.Entidades.Flex.FilialFlex ObterFilialFlex(int codigoFilial)
        {
            var filialFlex = new FilialFlex(codigoFilial);
            return filialFlex.ObterFilialFlex();
        }

        /// <summary>
        /// Reads the number of decimal places for unit values of the given branch, using 2 when the
        /// query yields null. It only formats the base unit value in an error message.
        /// </summary>
        private int ObterNumeroCasasDecimaisValorUnitario(int codigoFilial)
        {
            var repositorio = new RepositorioBase();
            var query = string.Format("SELECT NR_CASAS_DECIMAIS_VALOR_UNITARIO FROM DBO.TBL_EMPRESAS_FILIAIS WHERE CD_FILIAL = {0}", codigoFilial);

            try
            {
                return repositorio.BuscarPorQuery<int?>(query) ?? 2;
            }
            catch { throw; }
            finally 
            {
                repositorio.Dispose(); 
            }
        }

        /// <summary>
        /// Looks up the open period only when the branch uses flex; callers treat a null result as
        /// nothing to do.
        /// </summary>
        private Dominio.Entidades.Flex.PeriodoFlex ObterPeriodoAberto()
        {
            if (IsFilialUtilizaFlex())
            {
                var periodoFlex = new PeriodoFlex(_filialFlex.CodigoFilial);
                return periodoFlex.ObterPeriodoAberto();
            }

            return null;
        }

        /// <summary>
        /// The status comes from the origin-specific SaldoFlexStatus for the whole posting, so
        /// every item of a posting gets the same status.
        /// </summary>
        private StatusSaldoFlex ObterStatusSaldoFlex(OrigemSaldoFlex origem, int codigoLancamento)
        {
            return SaldoFlexStatus.Criar(origem).ObterStatus(codigoLancamento);
        }

        /// <summary>
        /// The base unit value comes from the origin-specific ValorVenda for the posting, evaluated
        /// for the item's product.
        /// </summary>
        private decimal ObterValorVenda(OrigemSaldoFlex origem, Dominio.Entidades.Flex.LancamentoItem.LancamentoItem lancamentoItem, int codigoFilialLogada, int codigoUsuarioLogado)
        {
            return ValorVenda.Criar(origem, lancamentoItem.CodigoLancamento, codigoFilialLogada, codigoUsuarioLogado).ObterValor(lancamentoItem.CodigoProduto);
        }

        /// <summary>
        /// Loads the stored row for one item within origin and period. Its id, creation date and
        /// earlier approval flags are reused when the balance is rebuilt.
        /// </summary>
        private Dominio.Entidades.Flex.SaldoFlex ObterSaldoFlex(OrigemSaldoFlex origem, Dominio.Entidades.Flex.PeriodoFlex periodo, int codigoIdentificacao)
        {
            var repositorio = new RepositorioBase();
            var query = new StringBuilder()
                .Append("SELECT * ")
                .Append("  FROM DBO.TBL_FLEX_SALDOS WITH (NOLOCK) ")
                .Append(string.Format("WHERE CD_ID_ITEM_ORIGEM = {0} ", codigoIdentificacao))
                .Append(string.Format("  AND CD_ORIGEM = {0} ", (int)origem))
                .Append(string.Format("  AND CD_PERIODO = {0}", periodo.CdPeriodo));
            try
            {
                return repositorio.BuscarPorQuery<Dominio.Entidades.Flex.SaldoFlex>(query.ToString());
            }
            catch { throw; }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Returns the row to save for one item, or null when the item should have no balance,
        /// which AdicionarOuAtualizarSaldos turns into a delete. Limit breaches throw FlexException
        /// unless the callback approves them.
        /// </summary>
        private Dominio.Entidades.Flex.SaldoFlex ObterSaldoFlexAdicionarOuAtualizar(OrigemSaldoFlex origem, Dominio.Entidades.Flex.PeriodoFlex periodo, Dominio.Entidades.Flex.LancamentoItem.LancamentoItem lancamentoItem, int codigoFilialLogada, int codigoUsuarioLogado, Predicate<SaldoFlexValidar> IsLiberarSaldoFlex)
        {
            if (!IsValidarFlex(lancamentoItem.CodigoProduto))
            {
                return null;
            }

            if (!IsAdicionarSaldoFlex(lancamentoItem))
            {
                return null;
            }

            var valorUnitarioBase = ObterValorVenda(origem, lancamentoItem, codigoFilialLogada, codigoUsuarioLogado);
            // The balance is the item total minus base value times quantity, rounded to 2 places;
            // for example total 105.00, base 10.00 and quantity 10 give 5.00, and selling below
            // base gives a negative amount.
            var valorSaldoFlex = decimal.Round(lancamentoItem.ValorTotal - (valorUnitarioBase * lancamentoItem.Quantidade), 2);

            if (!IsGerarSaldoFlex(valorSaldoFlex))
            {
                return null;
            }

            // Items without an identification are handled as new and have no stored row to compare
            // against.
            var saldoFlex = lancamentoItem.CodigoIdentificacao.HasValue
                ? ObterSaldoFlex(origem, periodo, lancamentoItem.CodigoIdentificacao.Value)
                : null;
            // The item's already stored amount, which must be taken out of the seller's total so
            // that saving the same item again does not count it twice.
            var valorSaldoAtual = saldoFlex?.vlSaldo ?? decimal.Zero;
            // CodigoVendedor has a value here because IsAdicionarSaldoFlex returned false when it
            // was missing. ObterSaldo returns null when the seller is blocked or there is no open
            // period, which counts as zero.
            // During a batch save, changes from earlier items of the same posting are included.
            var valorSaldoPendente = decimal.Zero;
            // Outside a batch the dictionary is null and the call is skipped, leaving the pending
            // amount at zero; when the seller has no entry, TryGetValue also sets zero.
            _saldosPendentesVendedor?.TryGetValue(lancamentoItem.CodigoVendedor.Value, out valorSaldoPendente);
            var valorSaldoVendedor = (ObterSaldo(lancamentoItem.CodigoVendedor.Value) ?? decimal.Zero) + valorSaldoPendente;
            // For example a seller total of 50.00, a stored item amount of 5.00 and a new amount
            // of 8.00 give 50 + 8 - 5 = 53.00.
            var valorSaldoNovo = valorSaldoVendedor + valorSaldoFlex - valorSaldoAtual;
            // Starts from the stored approval, which is kept as is when the check below is
            // skipped.
            var xValorInferiorMinimoLiberado = saldoFlex?.xValorInferiorMinimoLiberado ?? false;

            if (IsValidarValorInferiorMinimo(saldoFlex, valorSaldoFlex))
            {
                // The limit is compared as its negation, so with ValorMaximoNegativo 100 a new
                // balance of -120 fails and -100 passes.
                if (valorSaldoNovo < _filialFlex.ValorMaximoNegativo * -1)
                {
                    // With no callback, as on the batch path, a breach throws at once; with one,
                    // the caller's answer becomes the stored approval flag.
                    if (IsLiberarSaldoFlex is null)
                    {
                        throw new FlexException(new StringBuilder()
                            .Append(string.Format("Valor de saldo inferior ao valor máximo negativo definido para a filial.{0}{1}", Environment.NewLine, Environment.NewLine))
                            .Append(string.Format("Código Item: {0}{1}", lancamentoItem.CodigoItem, Environment.NewLine))
                            .Append(string.Format("Código Produto: {0}", lancamentoItem.CodigoProduto))
                            .ToString());
                    }

                    xValorInferiorMinimoLiberado = IsLiberarSaldoFlex(new SaldoFlexValidar()
                    {
                        ValorMaximoNegativo = _filialFlex.ValorMaximoNegativo,
                        ValorSaldoAtual = valorSaldoVendedor,
                        ValorSaldoNovo = valorSaldoNovo,
                        ValorUnitarioBase = valorUnitarioBase
                    });

                    if (!xValorInferiorMinimoLiberado)
                    {
                        throw new FlexException("O valor de saldo inferior ao valor máximo negativo definido para a filial não foi liberado.");
                    }
                }
                else
                {
                    // Within the limit the flag is cleared, so an approval is not stored for a
                    // balance that no longer needs it.
                    xValorInferiorMinimoLiberado = false;
                }
            }

            var xPercentualVariacaoLiberadoGerente = saldoFlex?.xPercentualVariacaoLiberadoGerente ?? false;

            if (IsValidarPercentualVariacao(saldoFlex, valorSaldoFlex))
            {
                // The variation is the absolute balance as a percentage of the item total; for
                // example 5.00 on 105.00 gives about 4.76.
                var percentualVariacao = (Math.Abs(valorSaldoFlex) * 100) / lancamentoItem.ValorTotal;

                // Three bands: up to the seller's percentage passes; above that but within seller
                // plus manager needs approval; above the sum is always rejected. With seller 5 and
                // manager 3, 4.76 passes, 7 needs approval and 9 throws.
                if (percentualVariacao > _filialFlex.PercentualVariacaoVendedor)
                {
                    if (percentualVariacao > _filialFlex.PercentualVariacaoVendedor + _filialFlex.PercentualVariacaoGerente)
                    {
                        if (IsLiberarSaldoFlex is null)
                        {
                            throw new FlexException(new StringBuilder()
                                .Append(string.Format("Valor de flex ultrapassa os percentuais de variação definidos para o vendedor e o gerente.{0}{1}", Environment.NewLine, Environment.NewLine))
                                .Append(string.Format("Código Item: {0}{1}", lancamentoItem.CodigoItem, Environment.NewLine))
                                .Append(string.Format("Código Produto: {0}", lancamentoItem.CodigoProduto))
                                .ToString());
                        }

                        // When a callback exists, the rejection message carries the base unit
                        // value formatted to the branch's decimal places and the percentages in
                        // play.
                        var casasDecimaisValorUnitario = ObterNumeroCasasDecimaisValorUnitario(codigoFilialLogada);
                        throw new FlexException(new StringBuilder()
                            .Append(string.Format("Valor de flex ultrapassa os percentuais de variação definidos para o vendedor e o gerente.{0}{1}", Environment.NewLine, Environment.NewLine))
                            .Append(string.Format("Valor unitário base: R$ {0}{1}", valorUnitarioBase.ToString(string.Format("N{0}", casasDecimaisValorUnitario)), Environment.NewLine))
                            .Append(string.Format("Percentual variação vendedor: {0}%{1}", _filialFlex.PercentualVariacaoVendedor.ToString("N2"), Environment.NewLine))
                            .Append(string.Format("Percentual variação gerente: {0}%{1}", _filialFlex.PercentualVariacaoGerente.ToString("N2"), Environment.NewLine))
                            .Append(string.Format("Percentual variação saldo: {0}%", percentualVariacao.ToString("N2")))
                            .ToString());
                    }

                    if (IsLiberarSaldoFlex is null)
                    {
                        throw new FlexException(new StringBuilder()
                            .Append(string.Format("Percentual de variação maior que o permitido para o vendedor.{0}{1}", Environment.NewLine, Environment.NewLine))
                            .Append(string.Format("Código Item: {0}{1}", lancamentoItem.CodigoItem, Environment.NewLine))
                            .Append(string.Format("Código Produto: {0}", lancamentoItem.CodigoProduto))
                            .ToString());
                    }

                    // The callback receives the seller and the percentages; its answer is stored
                    // as the manager approval flag.
                    xPercentualVariacaoLiberadoGerente = IsLiberarSaldoFlex(new SaldoFlexValidar() 
                    { 
                        CodigoVendedorFlex = lancamentoItem.CodigoVendedor.Value,
                        PercentualVariacao = percentualVariacao,
                        PercentualVariacaoGerente = _filialFlex.PercentualVariacaoGerente,
                        PercentualVariacaoVendedor = _filialFlex.PercentualVariacaoVendedor,
                        ValorUnitarioBase = valorUnitarioBase 
                    });

                    if (!xPercentualVariacaoLiberadoGerente)
                    {
                        throw new FlexException("O percentual de variação maior que o permitido para o vendedor não foi liberado.");
                    }
                }
                else
                {
                    xPercentualVariacaoLiberadoGerente = false;
                }
            }

            // Only in a batch: the seller's pending amount grows by this item's change, new minus
            // stored, so the next item of the same seller is checked against it. It is updated
            // after all checks so that a rejected item adds nothing.
            if (_saldosPendentesVendedor is not null)
            {
                _saldosPendentesVendedor[lancamentoItem.CodigoVendedor.Value] = valorSaldoPendente + valorSaldoFlex - valorSaldoAtual;
            }

            // cdSaldo 0 marks a new row to insert; an existing row keeps its id and creation date,
            // while status, user, value and flags are set again.
            return new() 
            {
                cdSaldo = saldoFlex?.cdSaldo ?? 0,
                cdFilial = _filialFlex.CodigoFilial,
                cdIdItemOrigem = lancamentoItem.CodigoIdentificacao,
                cdOrigem = (int)origem,
                cdPeriodo = periodo.CdPeriodo,
                cdStatus = (int)ObterStatusSaldoFlex(origem, lancamentoItem.CodigoLancamento),
                cdUsuario = codigoUsuarioLogado,
                cdVendedor = lancamentoItem.CodigoVendedor.Value,
                dtCadastro = saldoFlex?.dtCadastro ?? Data.ObterDataHoraServidor(),
                vlSaldo = valorSaldoFlex,
                vlUnitarioBase = valorUnitarioBase,
                xPercentualVariacaoLiberadoGerente = xPercentualVariacaoLiberadoGerente,
                xValorInferiorMinimoLiberado = xValorInferiorMinimoLiberado
            };
        }

        /// <summary>
        /// Writes one item's result without a transaction: null deletes the item's row in the open
        /// period, doing nothing when no period is open, cdSaldo above zero updates and anything
        /// else inserts.
        /// </summary>
        public void AdicionarOuAtualizarSaldo(OrigemSaldoFlex origem, Dominio.Entidades.Flex.SaldoFlex saldoFlex, int codigoIdentificacao)
        {
            var repositorio = new RepositorioBase();
            try
            {
                if (saldoFlex is null)
                {
                    var periodo = ObterPeriodoAberto();
                    if (periodo is not null)
                    {
                        var query = new StringBuilder()
                            .Append("DELETE FROM DBO.TBL_FLEX_SALDOS ")
                            .Append(string.Format("WHERE CD_ID_ITEM_ORIGEM = {0} ", codigoIdentificacao))
                            .Append(string.Format("  AND CD_ORIGEM = {0} ", (int)origem))
                            .Append(string.Format("  AND CD_PERIODO = {0}", periodo.CdPeriodo));

                        repositorio.Query(query.ToString());
                    }
                }
                else
                {
                    if (saldoFlex.cdSaldo > 0)
                    {
                        repositorio.Atualizar(saldoFlex);
                    }
                    else
                    {
                        repositorio.Inserir(saldoFlex);
                    }
                }
            }
            catch { throw; }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Works in two phases: every item is computed first with no callback, so any limit breach
        /// throws before anything is written; then all deletes, updates and inserts run in one
        /// transaction.
        /// </summary>
        public void AdicionarOuAtualizarSaldos(OrigemSaldoFlex origem, int codigoLancamento, int codigoFilialLogada, int codigoUsuarioLogado)
        {
            var periodo = ObterPeriodoAberto();
            if (periodo is not null)
            {
                var origensSaldosFlex = LancamentoItem.Criar(origem).ObterLancamentos(codigoLancamento);
                if (origensSaldosFlex.Count() > 0)
                {
                    var saldosFlexAdicionarOuAtualizar = new Dictionary<int, Dominio.Entidades.Flex.SaldoFlex>();

                    // Created for this batch and reset to null in the finally even when an item
                    // throws, so later single-item calls see no leftover pending amounts.
                    _saldosPendentesVendedor = new Dictionary<int, decimal>();
                    try
                    {
                        foreach (var lancamentoItem in origensSaldosFlex)
                        {
                            // Keyed by the item's identification; two items with the same
                            // identification make Add throw.
                            saldosFlexAdicionarOuAtualizar
                                .Add(lancamentoItem.CodigoIdentificacao.Value, 
                                     ObterSaldoFlexAdicionarOuAtualizar(origem, lancamentoItem, codigoFilialLogada, codigoUsuarioLogado, null));
                        }
                    }
                    finally
                    {
                        _saldosPendentesVendedor = null;
                    }

                    var repositorio = new RepositorioBase();

                    try
                    {
                        // Commit runs only after every item is written; any failure rolls the
                        // whole batch back and rethrows.
                        repositorio.AbrirTransacao();

                        foreach (var item in saldosFlexAdicionarOuAtualizar)
                        {
                            if (item.Value is null)
                            {
                                var query = new StringBuilder()
                                    .Append("DELETE FROM DBO.TBL_FLEX_SALDOS ")
                                    .Append(string.Format("WHERE CD_ID_ITEM_ORIGEM = {0} ", item.Key))
                                    .Append(string.Format("  AND CD_ORIGEM = {0} ", (int)origem))
                                    .Append(string.Format("  AND CD_PERIODO = {0}", periodo.CdPeriodo));

                                repositorio.Query(query.ToString());
                            }
                            else
                            {
                                if (item.Value.cdSaldo > 0)
                                {
                                    repositorio.Atualizar(item.Value);
                                }
                                else
                                {
                                    repositorio.Inserir(item.Value);
                                }
                            }
                        }

                        repositorio.Commit();
                    }
                    catch
                    {
                        repositorio.RollBack();
                        throw;
                    }
                    finally
                    {
                        repositorio.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Marks every Reservado balance of a period as Anulado and appends a note to DS_OBS, for
        /// example null becomes the note alone and an existing text gets " | " and the note. This
        /// runs whether or not the branch uses flex.
        /// </summary>
        public void AnularSaldosReservados(int codigoPeriodo)
        {
            var repositorio = new RepositorioBase();
            var query = new StringBuilder()
                .Append("UPDATE TBL_FLEX_SALDOS ")
                .Append(string.Format("  SET CD_STATUS = {0}, ", (int)StatusSaldoFlex.Anulado))
                .Append("       DS_OBS = (CASE WHEN DS_OBS IS NULL THEN '' ELSE DS_OBS + ' | ' END) + 'Saldo anulado automaticamente' ")
                .Append(string.Format("WHERE CD_PERIODO = {0} ", codigoPeriodo))
                .Append(string.Format("  AND CD_STATUS = {0}", (int)StatusSaldoFlex.Reservado));

            try
            {
                repositorio.Query(query.ToString());
            }
            catch { throw; }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Deletes the item's rows for the origin in every period, unlike
        /// AdicionarOuAtualizarSaldo, which deletes only in the open period.
        /// </summary>
        public void ExcluirSaldoFlex(OrigemSaldoFlex origem, int codigoIdentificacao)
        {
            if (IsFilialUtilizaFlex())
            {
                var repositorio = new RepositorioBase();
                var query = new StringBuilder()
                    .Append(string.Format("DELETE FROM DBO.TBL_FLEX_SALDOS WHERE CD_ID_ITEM_ORIGEM = {0}", codigoIdentificacao))
                    .Append(string.Format("  AND CD_ORIGEM = {0}", (int)origem));

                try
                {
                    repositorio.Query(query.ToString());
                }
                catch { throw; }
                finally
                {
                    repositorio.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes the rows of all items of a posting for the origin across every period, and only
        /// when the branch uses flex.
        /// </summary>
        public void ExcluirSaldosFlex(OrigemSaldoFlex origem, int codigoLancamento)
        {
            if (IsFilialUtilizaFlex())
            {
                var origensSaldosFlex = LancamentoItem.Criar(origem).ObterLancamentos(codigoLancamento);
                if (origensSaldosFlex.Count() > 0)
                {
                    var codigosIdentificacoes = string.Join(",", origensSaldosFlex.Select(item => item.CodigoIdentificacao));

                    var repositorio = new RepositorioBase();
                    var query = new StringBuilder()
                        .Append(string.Format("DELETE FROM DBO.TBL_FLEX_SALDOS WHERE CD_ID_ITEM_ORIGEM IN ({0})", codigosIdentificacoes))
                        .Append(string.Format("  AND CD_ORIGEM = {0}", (int)origem));

                    try
                    {
                        repositorio.Query(query.ToString());
                    }
                    catch { throw; }
                    finally
                    {
                        repositorio.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// The order matters: the origin's balances are rebuilt, then marked Transferido, and only
        /// then are the destination's balances computed. Once marked Transferido, those rows fall
        /// outside the status filter in ObterSaldo, so they stop counting toward the seller's total
        /// during the destination checks. Each step commits on its own.
        /// </summary>
        public void GerarTransferenciaSaldos(OrigemSaldoFlex origemSaldoLancamentoOrigem, int codigoLancamentoOrigem, OrigemSaldoFlex origemSaldoLancamentoDestino, int codigoLancamentoDestino, int codigoFilialLogada, int codigoUsuarioLogado)
        {
            AdicionarOuAtualizarSaldos(origemSaldoLancamentoOrigem, codigoLancamentoOrigem, codigoFilialLogada, codigoUsuarioLogado);
            AtualizarStatusSaldosParaTransferidos(origemSaldoLancamentoOrigem, codigoLancamentoOrigem);
            AdicionarOuAtualizarSaldos(origemSaldoLancamentoDestino, codigoLancamentoDestino, codigoFilialLogada, codigoUsuarioLogado);
        }

        /// <summary>
        /// Sums the seller's balances in the open period. It returns null when the branch has no
        /// flex, the seller is blocked or no period is open; ConsiderarSaldoReservado decides
        /// whether Reservado rows count beside Homologado ones.
        /// </summary>
        public decimal? ObterSaldo(int codigoVendedor)
        {
            if (IsFilialUtilizaFlex() && IsVendedorFlexDesbloqueado(codigoVendedor))
            {
                var periodo = ObterPeriodoAberto();
                if (periodo is not null)
                {
                    var repositorio = new RepositorioBase();
                    var query = new StringBuilder()
                        .Append("SELECT SUM(VL_SALDO) ")
                        .Append("  FROM DBO.TBL_FLEX_SALDOS ")
                        .Append(string.Format("WHERE CD_VENDEDOR = {0} ", codigoVendedor))
                        .Append(string.Format("  AND CD_PERIODO = {0} ", periodo.CdPeriodo));
                    if (_filialFlex.ConsiderarSaldoReservado)
                    {
                        query.Append(string.Format("  AND CD_STATUS IN ({0}, {1}) ", (int)StatusSaldoFlex.Reservado, (int)StatusSaldoFlex.Homologado));
                    }
                    else
                    {
                        query.Append(string.Format("  AND CD_STATUS = {0} ", (int)StatusSaldoFlex.Homologado));
                    }

                    try
                    {
                        var retorno = repositorio.BuscarPorQuery<decimal?>(query.ToString());
                        // SQL SUM over no rows yields NULL, which is returned here as zero, so
                        // zero means no counted balances while null means the checks above failed.
                        return retorno.HasValue ? retorno.Value : decimal.Zero;
                    }
                    catch { throw; }
                    finally
                    {
                        repositorio.Dispose();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Public single-item entry point: returns null when no period is open. Passing a callback
        /// lets the caller approve limit breaches; without one they throw, and outside a batch no
        /// pending amounts are added.
        /// </summary>
        public Dominio.Entidades.Flex.SaldoFlex ObterSaldoFlexAdicionarOuAtualizar(OrigemSaldoFlex origem, Dominio.Entidades.Flex.LancamentoItem.LancamentoItem lancamentoItem, int codigoFilialLogada, int codigoUsuarioLogado, Predicate<SaldoFlexValidar> IsLiberarSaldoFlex)
        {
            var periodo = ObterPeriodoAberto();
            if (periodo is null)
            {
                return null;
            }

            return ObterSaldoFlexAdicionarOuAtualizar(origem, periodo, lancamentoItem, codigoFilialLogada, codigoUsuarioLogado, IsLiberarSaldoFlex);
        }
    }
}
