/*
 * Splits a payment tied to a point-of-sale receipt into cost rows, one per cost-center and
 * management-account pair, stored in TBL_CUSTOS_DESDOBRADOS. The constructor reads the receipt
 * total and several branch settings once and keeps them in readonly fields. Every Gerar overload
 * passes through to the eight-argument version. That version checks whether the origin qualifies,
 * loads the receipt's non-cancelled items, spreads the receipt-level surcharge and discount over
 * them, groups them, and inserts each group's share of the payment inside one transaction. It may
 * then correct rounding residue before committing; an error during this work rolls the transaction
 * back and the method returns normally.
 */
using System;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Dominio.Entidades.DesdobramentoCustoAutomatico;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System.Collections.ObjectModel;

namespace Mivorio.Empresarial.Servico
{
    /// <summary>
    /// Each instance is bound to one company, branch, user and receipt. The totals and settings it
    /// reads are fixed at construction, so a changed setting needs a new instance.
    /// </summary>
    public class DesdobramentoCustoAutomatico
    {
        private readonly long _codigoCupom;
        private readonly long _codigoEmpresa;
        private readonly long _codigoFilial;
        private readonly long _codigoUsuario;
        private readonly bool _desdobrarCustoAutomaticamenteLancamentoDiario;
        /// <summary>
        /// Decimal places used when rounding cost percentages; falls back to 2 when the setting
        /// cannot be read.
        /// </summary>
        private readonly int _numeroCasasDecimaisPercentualCusto;
        private readonly bool _ratearDescontoItemPromocao;
        private readonly RegimeApuracaoCusto _regimeApuracaoCusto;
        /// <summary>
        /// Receipt-level surcharge and discount, both spread proportionally over the items in
        /// AdicionarAcrescimoDescontoRateadoValorItens.
        /// </summary>
        private readonly double _valorAcrescimoCupom;
        private readonly double _valorDescontoCupom;
        /// <summary>
        /// Receipt total including item and receipt adjustments; the divisor for the share of the
        /// receipt a payment covers.
        /// </summary>
        private readonly double _valorTotalCupom;

        /// <summary>
        /// Assignment order matters: the surcharge and discount must be set before
        /// ObterValorTotalCupom runs, because it adds them to the queried total. The branch code
        /// must be set before the settings queries, which filter by it. A failure reading the total
        /// propagates out of the constructor, while failures reading settings fall back to
        /// defaults.
        /// </summary>
        public DesdobramentoCustoAutomatico(long codigoEmpresa, long codigoFilial, long codigoUsuario, long codigoCupom, double valorAcrescimoCupom, double valorDescontoCupom)
        {
            _codigoCupom = codigoCupom;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoUsuario = codigoUsuario;
            _valorAcrescimoCupom = valorAcrescimoCupom;
            _valorDescontoCupom = valorDescontoCupom;
            _valorTotalCupom = ObterValorTotalCupom();
            _desdobrarCustoAutomaticamenteLancamentoDiario = IsDesdobrarCustoAutomaticamenteLancamentoDiario();
            _numeroCasasDecimaisPercentualCusto = ObterNumeroCasasDecimaisPercentualCusto();
            _ratearDescontoItemPromocao = IsRatearDescontoItemPromocao();
            _regimeApuracaoCusto = ObterRegimeApuracaoCusto();
        }

        /// <summary>
        /// Spreads the receipt surcharge and discount over the items by each item's share of the
        /// item total. For example, items 60 and 40 with surcharge 10 and discount 5 get 60+6-3=63
        /// and 40+4-2=42, which sum to 105. Promotional items skip the discount unless the branch
        /// setting allows it, and the discount they skip ends up in the final correction.
        /// </summary>
        private void AdicionarAcrescimoDescontoRateadoValorItens(ObservableCollection<ItemCupom> itensCupom)
        {
            // Nothing changes when neither value is positive.
            if (_valorAcrescimoCupom > 0 || _valorDescontoCupom > 0)
            {
                double _totalItens = itensCupom.Sum(item => item.vlTotalItem);
                double _totalItensComAcrescimo = _totalItens + _valorAcrescimoCupom;
                double _totalCupom = _totalItensComAcrescimo - _valorDescontoCupom;
                
                foreach (ItemCupom item in itensCupom)
                {
                    // Shares are computed against the original total, before any item is changed
                    // in the loop.
                    double _percentualValorTotalItem = item.vlTotalItem / _totalItens;
                    item.vlTotalItem = item.vlTotalItem + Math.Round(_percentualValorTotalItem * _valorAcrescimoCupom, 2);

                    if (!item.xPromocao || _ratearDescontoItemPromocao)
                        item.vlTotalItem = item.vlTotalItem - Math.Round(_percentualValorTotalItem * _valorDescontoCupom, 2);                        
                }

                double _valorTotalItensAposRateio = itensCupom.Sum(item => item.vlTotalItem);
                
                // Each share is rounded to two decimals, so items 10, 10 and 10 with surcharge 1
                // get 0.33 each and sum to 30.99 against a target of 31. The 0.01 residue,
                // together with any discount skipped for promotional items, is added to the item
                // with the largest value. Among equal values this is the first such item in the
                // collection.
                if (_valorTotalItensAposRateio != _totalCupom)
                {
                    double _valorDiferenca = _totalCupom - _valorTotalItensAposRateio;
                    itensCupom.OrderByDescending(item => item.vlTotalItem).First().vlTotalItem += _valorDiferenca;
                }
            }
        }

        /// <summary>
        /// Makes the stored rows for this entry and origin sum exactly to the payment and to 100
        /// percent. It uses the caller's repository, so the update runs inside the open
        /// transaction. For example, three rows of 33.33 each for a payment of 100 leave 0.01 of
        /// value and 0.01 of percentage, and both are added to the largest row.
        /// </summary>
        private void AjustarDiferencaValoresDesdobramentoCustoAutomatico(RepositorioBase repositorio, long codigoLancamento, int codigoOrigem, long numeroParcela, double valorPagamento)
        {
            StringBuilder _query = new StringBuilder();
            _query.Append("SELECT SUM(VL_CUSTO) AS VL_TOTAL_CUSTO, SUM(NR_PERCENTUAL) AS NR_TOTAL_PERCENTUAL ");
            _query.Append("  FROM TBL_CUSTOS_DESDOBRADOS ");
            _query.Append(String.Format("WHERE CD_EMPRESA = {0} ", _codigoEmpresa));
            _query.Append(String.Format("  AND CD_LANCAMENTO = {0} ", codigoLancamento));
            _query.Append(String.Format("  AND CD_ORIGEM = {0} ", codigoOrigem));

            // The installment filter applies only when a positive installment number is given;
            // otherwise all installments of the entry are summed.
            if (numeroParcela > 0)
                _query.Append(String.Format("  AND NR_PARCELA = {0} ", numeroParcela));
                        
            // When the costs sum to zero or less, the query yields no row and the adjustment is
            // skipped.
            _query.Append("HAVING SUM(VL_CUSTO) > 0 ");

            try
            {
                dynamic _totais = repositorio.BuscarPorQuery(_query.ToString());

                if (_totais != null)
                {
                    double _diferencaValor = 0;
                    double _diferencaPercentual = 0;

                    double _valorTotal = Convert.ToDouble(_totais.VL_TOTAL_CUSTO);
                    double _percentualTotal = Convert.ToDouble(_totais.NR_TOTAL_PERCENTUAL);

                    if (_valorTotal != valorPagamento)
                        _diferencaValor = valorPagamento - _valorTotal;

                    // The percentage difference is rounded to the configured decimal places. The
                    // value difference is used unrounded.
                    if (_percentualTotal != 100)
                        _diferencaPercentual = Math.Round(100 - _percentualTotal, _numeroCasasDecimaisPercentualCusto);

                    if (_diferencaValor != 0 || _diferencaPercentual != 0)
                    {
                        StringBuilder _queryUpdate = new StringBuilder();
                        _queryUpdate.Append("UPDATE TBL_CUSTOS_DESDOBRADOS ");
                        // Text such as -0,01 from a comma-decimal culture becomes -0.01 for SQL.
                        // Any dot is removed first so that a group separator is not read as a
                        // decimal point. The parentheses keep a negative difference valid after
                        // the plus sign.
                        _queryUpdate.Append(String.Format("  SET VL_CUSTO = VL_CUSTO + ({0}), ", _diferencaValor.ToString().Replace(".", "").Replace(",", ".")));
                        _queryUpdate.Append(String.Format("      NR_PERCENTUAL = NR_PERCENTUAL + ({0}) ", _diferencaPercentual.ToString().Replace(".", "").Replace(",", ".")));
                        // TOP (1) with ORDER BY VL_CUSTO DESC picks the single largest row, so the
                        // whole residue lands on one row.
                        _queryUpdate.Append(" WHERE CD_ID = (");
                        _queryUpdate.Append("           SELECT TOP (1) CD_ID ");
                        _queryUpdate.Append("             FROM TBL_CUSTOS_DESDOBRADOS ");
                        _queryUpdate.Append(String.Format("           WHERE CD_EMPRESA = {0} ", _codigoEmpresa));
                        _queryUpdate.Append(String.Format("             AND CD_LANCAMENTO = {0} ", codigoLancamento));
                        _queryUpdate.Append(String.Format("             AND CD_ORIGEM = {0} ", codigoOrigem));
                        _queryUpdate.Append("            ORDER BY VL_CUSTO DESC ");
                        _queryUpdate.Append("       ) ");

                        repositorio.Query(_queryUpdate.ToString());
                    }
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true only for a positive receipt code whose origin passes its own gate. Daily
        /// entries need the branch flag enabled. Receivables need a regime other than the default
        /// value or Caixa. Receivable installments need CompetenciaCaixa.
        /// </summary>
        private bool IsDesdobrarCustoAutomaticamente(OrigemDesdobramentoCustoAutomatico origem)
        {
            if (origem == OrigemDesdobramentoCustoAutomatico.LancamentoDiario && !_desdobrarCustoAutomaticamenteLancamentoDiario)
                return false;
            
            if (origem == OrigemDesdobramentoCustoAutomatico.ContasReceber && 
                (
                    _regimeApuracaoCusto == default(RegimeApuracaoCusto) || 
                    _regimeApuracaoCusto == RegimeApuracaoCusto.Caixa
                ))
            {
                return false;
            }
            
            if (origem == OrigemDesdobramentoCustoAutomatico.ContasReceberParcelas && 
                _regimeApuracaoCusto != RegimeApuracaoCusto.CompetenciaCaixa)
            {
                return false;
            }

            if (_codigoCupom <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Reads the branch flag that enables daily-entry origins. Any error yields false, and the
        /// repository is disposed in every case.
        /// </summary>
        private bool IsDesdobrarCustoAutomaticamenteLancamentoDiario()
        {
            RepositorioBase _repositorio = new RepositorioBase();

            StringBuilder _query = new StringBuilder();
            _query.Append("SELECT X_DESDOBRAR_CUSTO_AUTOMATICAMENTE_ORIGEM_LANCAMENTO_DIARIO ");
            _query.Append("FROM DBO.TBL_FINANCEIRO_CONFIGURACOES ");
            _query.Append(String.Format("WHERE CD_FILIAL = {0}", _codigoFilial));

            try
            {
                return _repositorio.BuscarPorQuery<bool>(_query.ToString());
            }
            catch(Exception)
            {
                return false;
            }
            finally
            {
                _repositorio.Dispose();
            }
        }

        /// <summary>
        /// Reads the branch flag that lets the receipt discount also reduce promotional items; any
        /// error yields false.
        /// </summary>
        private bool IsRatearDescontoItemPromocao()
        {
            RepositorioBase _repositorio = new RepositorioBase();

            StringBuilder _query = new StringBuilder();
            _query.Append("SELECT X_RATEAR_DESCONTO_PRODUTO_PROMOCAO ");
            _query.Append("FROM DBO.TBL_PDV_CONFIGURACOES ");
            _query.Append(String.Format("WHERE CD_FILIAL = {0}", _codigoFilial));

            try
            {
                return _repositorio.BuscarPorQuery<bool>(_query.ToString());
            }
            catch
            {
                return false;
            }
            finally
            {
                _repositorio.Dispose();
            }
        }

        /// <summary>
        /// Loads the receipt's non-cancelled items, each valued at its total plus item surcharge
        /// minus item discount. Errors are rethrown.
        /// </summary>
        private ObservableCollection<ItemCupom> ObterItensCupom(long codigoCentroCusto)
        {
            RepositorioBase _repositorio = new RepositorioBase();

            StringBuilder _query = new StringBuilder();

            // A given cost center overrides the catalog: every item gets that center and a null
            // account. Otherwise center and account come from the material's subgroup.
            if (codigoCentroCusto > 0)
            {
                _query.Append("SELECT NULL AS CD_CONTA_GERENCIAL, ");
                _query.Append(String.Format("       {0} AS CD_CENTRO_CUSTO, ", codigoCentroCusto));
                _query.Append("        (PDV_ITENS.VL_TOTAL + PDV_ITENS.VL_ACRESCIMO_ITEM - PDV_ITENS.VL_DESCONTO_ITEM) AS VL_TOTAL_ITEM, ");
                _query.Append("        PDV_ITENS.X_PROMOCAO ");
                _query.Append("   FROM dbo.TBL_PDV_ITENS PDV_ITENS ");
                _query.Append(String.Format(" WHERE PDV_ITENS.CD_PDV = {0} ", _codigoCupom));
                _query.Append("    AND PDV_ITENS.X_CANCELADO = 0 ");
            }
            else
            {
                _query.Append("SELECT MATERIAIS_SUBGRUPO.CD_CONTA_GERENCIAL_SAIDA AS CD_CONTA_GERENCIAL, ");
                _query.Append("       MATERIAIS_SUBGRUPO.CD_CENTRO_CUSTO_VENDA AS CD_CENTRO_CUSTO, ");
                _query.Append("        (PDV_ITENS.VL_TOTAL + PDV_ITENS.VL_ACRESCIMO_ITEM - PDV_ITENS.VL_DESCONTO_ITEM) AS VL_TOTAL_ITEM, ");
                _query.Append("        PDV_ITENS.X_PROMOCAO ");
                _query.Append("   FROM dbo.TBL_PDV_ITENS PDV_ITENS ");
                _query.Append("   JOIN dbo.TBL_MATERIAIS MATERIAIS ");
                _query.Append("     ON PDV_ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL ");
                _query.Append("   JOIN dbo.TBL_MATERIAIS_SUBGRUPO MATERIAIS_SUBGRUPO ");
                _query.Append("     ON MATERIAIS.CD_SUBGRUPO = MATERIAIS_SUBGRUPO.CD_SUBGRUPO ");
                _query.Append(String.Format(" WHERE PDV_ITENS.CD_PDV = {0} ", _codigoCupom));
                _query.Append("    AND PDV_ITENS.X_CANCELADO = 0 ");
            }

            try
            {
                return new ObservableCollection<ItemCupom>(_repositorio.BuscarTodosPorQuery<ItemCupom>(_query.ToString()));
            }
            catch(Exception)
            {
                throw;
            }
            finally
            {
                _repositorio.Dispose();
            }
        }

        /// <summary>
        /// Uses the database server's clock so dates match the server; if the query fails it falls
        /// back to the local clock.
        /// </summary>
        private DateTime ObterDataAtualServidor()
        {
            RepositorioBase _repositorio = new RepositorioBase();

            String _query = "SELECT GETDATE()";

            try
            {
                return _repositorio.BuscarPorQuery<DateTime>(_query);
            }
            catch(Exception)
            {
                return DateTime.Now;                
            }
            finally
            {
                _repositorio.Dispose();
            }
        }

        /// <summary>
        /// A read failure falls back to two decimal places.
        /// </summary>
        private int ObterNumeroCasasDecimaisPercentualCusto()
        {
            RepositorioBase _repositorio = new RepositorioBase();

            String _query = "SELECT NR_CASAS_DECIMAIS_PERCENTUAL_CUSTO FROM TBL_FINANCEIRO_CONFIGURACOES WHERE CD_FILIAL = " + _codigoFilial;

            try
            {
                return _repositorio.BuscarPorQuery<int>(_query);
            }
            catch(Exception)
            {
                return 2;
            }
            finally
            {
                _repositorio.Dispose();
            }
        }

        /// <summary>
        /// The stored integer is cast straight to the enum; a read failure yields Nenhum.
        /// </summary>
        private RegimeApuracaoCusto ObterRegimeApuracaoCusto()
        {
            RepositorioBase _repositorio = new RepositorioBase();

            String _query = String.Format("SELECT NR_REGIME_APURACAO_CUSTOS FROM DBO.TBL_EMPRESAS_FILIAIS WHERE CD_FILIAL = {0}", _codigoFilial);

            try
            {
                return (RegimeApuracaoCusto)_repositorio.BuscarPorQuery<int>(_query);                
            }
            catch(Exception)
            {
                return RegimeApuracaoCusto.Nenhum;
            }
            finally
            {
                _repositorio.Dispose();
            }
        }

        /// <summary>
        /// Adds the sums of item surcharges and discounts over non-cancelled items to the stored
        /// receipt total, then applies the receipt-level adjustments. For example, stored 100 with
        /// item surcharges 2 and discounts 5, plus receipt surcharge 10 and discount 3, gives
        /// 97+10-3=104.
        /// </summary>
        private double ObterValorTotalCupom()
        {
            RepositorioBase _repositorio = new RepositorioBase();

            StringBuilder _query = new StringBuilder();
            _query.Append("SELECT ( ");
            _query.Append("           PDV.VL_TOTAL_CUPOM + ");
            _query.Append("           SUM(PDV_ITENS.VL_ACRESCIMO_ITEM) - ");
            _query.Append("           SUM(PDV_ITENS.VL_DESCONTO_ITEM) ");
            _query.Append("       ) As VL_TOTAL_CUPOM ");
            _query.Append("  FROM dbo.TBL_PDV PDV ");
            _query.Append("  JOIN dbo.TBL_PDV_ITENS PDV_ITENS ");
            _query.Append("    ON PDV.CD_PDV = PDV_ITENS.CD_PDV ");
            _query.Append("   AND PDV_ITENS.X_CANCELADO = 0 ");
            _query.Append(String.Format("WHERE PDV.CD_PDV = {0} ", _codigoCupom));
            _query.Append(" GROUP BY PDV.VL_TOTAL_CUPOM ");

            try
            {
                return _repositorio.BuscarPorQuery<double>(_query.ToString()) + _valorAcrescimoCupom - _valorDescontoCupom;
            }
            catch(Exception)
            {
                throw;
            }
            finally
            {
                _repositorio.Dispose();
            }
        }
                
        /// <summary>
        /// The shorter overloads pass zero and new DateTime() to mean "not given" for the fields
        /// they omit.
        /// </summary>
        public void Gerar(OrigemDesdobramentoCustoAutomatico origem, long codigoLancamento, double valorPagamento)
        {
            Gerar(origem, codigoLancamento, valorPagamento, 0, 0, 0, new DateTime(), 0);
        }

        public void Gerar(OrigemDesdobramentoCustoAutomatico origem, long codigoLancamento, double valorPagamento, long codigoContaCorrente)
        {
            Gerar(origem, codigoLancamento, valorPagamento, codigoContaCorrente, 0, 0, new DateTime(), 0);
        }

        public void Gerar(OrigemDesdobramentoCustoAutomatico origem, long codigoLancamento, double valorPagamento, long codigoContaCorrente, long codigoCentroCusto, int contaGerencial)
        {
            // A negative management account is turned into 0, which leaves each group's own
            // account in place.
            Gerar(origem, codigoLancamento, valorPagamento, codigoContaCorrente, codigoCentroCusto, 0, new DateTime(), (contaGerencial > 0 ? contaGerencial : 0));
        }

        public void Gerar(OrigemDesdobramentoCustoAutomatico origem, long codigoLancamento, double valorPagamento, int numeroParcela, DateTime dataVencimento)
        {
            Gerar(origem, codigoLancamento, valorPagamento, 0, 0, numeroParcela, dataVencimento, 0);
        }

        /// <summary>
        /// Date, items and totals are read through separate repositories before the transaction
        /// opens, so only the inserts and the adjustment are transactional.
        /// </summary>
        public void Gerar(OrigemDesdobramentoCustoAutomatico origem, long codigoLancamento, double valorPagamento, 
                          long codigoContaCorrente, long codigoCentroCusto, int numeroParcela, DateTime dataVencimento, int contaGerencial)
        {
            if (IsDesdobrarCustoAutomaticamente(origem))
            {
                int _numeroItem = 0;
                DateTime _dataAtual = ObterDataAtualServidor();
                DateTime _dataLancamento = _dataAtual.Date;
                ObservableCollection<ItemCupom> _itensCupom = ObterItensCupom(codigoCentroCusto);
                // The fraction of the receipt this payment covers; for example, a payment of 50 on
                // a receipt of 200 gives 0.25.
                double _percentualPagamento = valorPagamento / _valorTotalCupom;

                AdicionarAcrescimoDescontoRateadoValorItens(_itensCupom);

                RepositorioBase _repositorio = new RepositorioBase();

                try
                {
                    // Items without a positive cost center are dropped. The rest are summed per
                    // center and account pair. The query is deferred and is evaluated again by
                    // Count() below, which gives the same result over the in-memory list.
                    var _listaCentroCustoConta = _itensCupom.Where(item => item.cdCentroCusto > 0)
                                                            .GroupBy(item => new { item.cdCentroCusto, item.cdContaGerencial })
                                                            .Select(grupo => new { CentroCusto = grupo.Key.cdCentroCusto, 
                                                                                   ContaGerencial = grupo.Key.cdContaGerencial,
                                                                                   TotalItem = grupo.Sum(itemGrupo => itemGrupo.vlTotalItem) });

                    _repositorio.AbrirTransacao();

                    foreach (var itemListaCentroCustoConta in _listaCentroCustoConta)
                    {
                        DesdobramentoCusto _itemDesdobramento = new DesdobramentoCusto();

                        // For example, a group totaling 120 at a fraction of 0.25 gets 30; with a
                        // payment of 50 its percentage is 30*100/50=60. The value stays unrounded
                        // and the percentage is rounded.
                        double _valorRateadoPagamento = itemListaCentroCustoConta.TotalItem * _percentualPagamento;
                        double _percentualRateadoPagamento = Math.Round((_valorRateadoPagamento * 100) / valorPagamento, _numeroCasasDecimaisPercentualCusto);

                        _itemDesdobramento.cdCentroCusto = itemListaCentroCustoConta.CentroCusto;
                        _itemDesdobramento.cdContaGerencial = itemListaCentroCustoConta.ContaGerencial;
                        _itemDesdobramento.cdEmpresa = _codigoEmpresa;
                        // Item numbers restart at 1 on each call.
                        _itemDesdobramento.cdItem = ++_numeroItem;
                        _itemDesdobramento.cdLancamento = codigoLancamento;
                        _itemDesdobramento.cdOrigem = (int)origem;
                        _itemDesdobramento.cdUsuario = _codigoUsuario;
                        _itemDesdobramento.cdUsuarioat = _codigoUsuario;
                        _itemDesdobramento.dsNomeFormulario = "frm_Principal";
                        _itemDesdobramento.dtAtualizacao = _dataAtual;
                        _itemDesdobramento.dtCompetencia = _dataLancamento.ToString("MM/yyyy");
                        _itemDesdobramento.dtLancamento = _dataLancamento;
                        _itemDesdobramento.nrPercentual = _percentualRateadoPagamento;
                        _itemDesdobramento.vlCusto = _valorRateadoPagamento;

                        // A nonzero account argument replaces the grouped account on every row.
                        if (contaGerencial != 0)
                            _itemDesdobramento.cdContaGerencial = contaGerencial;

                        // Under the Caixa regime, each row is a single installment issued and due
                        // on the server date. The current account is set only when a positive one
                        // is given.
                        if (_regimeApuracaoCusto == RegimeApuracaoCusto.Caixa)
                        {
                            _itemDesdobramento.cdItemParcela = 1;
                            _itemDesdobramento.dtEmissao = _dataLancamento;
                            _itemDesdobramento.dtVencimento = _dataLancamento;
                            _itemDesdobramento.nrParcela = 1;
                            _itemDesdobramento.nrParcelas = 1;

                            if (codigoContaCorrente > 0)
                                _itemDesdobramento.cdContaCorrente = codigoContaCorrente;
                        }
                        else if (origem == OrigemDesdobramentoCustoAutomatico.ContasReceberParcelas)
                        {
                            _itemDesdobramento.dtEmissao = _dataLancamento;

                            if (dataVencimento != new DateTime())
                                _itemDesdobramento.dtVencimento = dataVencimento.Date;

                            if (numeroParcela > 0)
                                _itemDesdobramento.nrParcela = numeroParcela;
                        }

                        _repositorio.Inserir<DesdobramentoCusto>(_itemDesdobramento);
                    }

                    // The residue adjustment runs only when each item formed its own group,
                    // meaning no item was dropped for lacking a center and no two items shared a
                    // pair.
                    if (_itensCupom.Count == _listaCentroCustoConta.Count())
                        AjustarDiferencaValoresDesdobramentoCustoAutomatico(_repositorio, codigoLancamento, (int)origem, numeroParcela, valorPagamento);

                    _repositorio.Commit();
                }
                catch(Exception)
                {
                    // The transaction is rolled back and the exception is not rethrown, so the
                    // caller sees no error and no rows are kept.
                    _repositorio.RollBack();
                }
                finally
                {
                    _repositorio.Dispose();
                }
            }
        }
    }
}
