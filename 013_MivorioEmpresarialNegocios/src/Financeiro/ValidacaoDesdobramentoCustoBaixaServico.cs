/*
 * Copies cost-centre splits (CustosDesdobrados rows) from a source model onto a receivable or
 * payable title being settled, writing them under the origin given to the constructor. The first
 * public entry picks the receivable or payable path. Each path loads the title, the invoice code
 * it points at, the model origin and the settlement row, then writes new rows through
 * GerarDesdobramentoCusto. That method scales each model percentage by the payment value and
 * checks the running total before inserting. The subgroup entry instead takes groups from
 * DesdobramentoDeCustosPorSubgrupoServico and prorates each one by its sale value. The loaders
 * pass results to each other through instance fields, so their call order matters and an instance
 * carries state between calls.
 */
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Finaceiro;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Negocios.Financeiro.DesdobramentoDeCustos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using System;
using System.Collections.Generic;
using System.Linq;
using TituloPagar = Mivorio.Empresarial.BD.Tabelas.Finaceiro.TituloPagar;
using TituloPagarBaixa = Mivorio.Empresarial.BD.Tabelas.Finaceiro.TituloPagarBaixa;
using TituloReceber = Mivorio.Empresarial.BD.Tabelas.TituloReceber;
using TituloReceberBaixa = Mivorio.Empresarial.BD.Tabelas.TituloReceberBaixa;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class ValidacaoDesdobramentoCustoBaixaServico
    {
        #region Declarações

        protected BD.BancoContextoBase _bancoContexto;

        private TituloReceber _tituloReceber;
        /// <summary>
        /// Settlement row for the parcel; when set, its company, parcel, date and payment value
        /// take precedence over the model row's values in GerarDesdobramentoCusto.
        /// </summary>
        private TituloReceberBaixa _dadosTituloReceberBaixa;

        private TituloPagar _tituloPagar;
        /// <summary>
        /// Payable settlement row, consulted after the receivable one in each fallback chain.
        /// </summary>
        private TituloPagarBaixa _dadosTituloPagarBaixa;

        /// <summary>
        /// Working list that the generation and fallback steps reassign; it holds the model rows
        /// currently being copied.
        /// </summary>
        private List<CustosDesdobrados> _custosDesdobrados;

        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        /// <summary>
        /// Origin stamped on every written row; when it equals the model origin, the validation
        /// paths write nothing.
        /// </summary>
        private readonly int _origemDesdobramentoGravar;
        private readonly int _codigoUsuario;
        /// <summary>
        /// Payment value used by GerarDesdobramentoCusto when no settlement row is loaded and this
        /// value is positive.
        /// </summary>
        private decimal _valorTotal;
        /// <summary>
        /// Result of the most recent GerarDesdobramentoCusto call; it is only ever assigned, never
        /// reset, so it keeps its value across calls on the same instance.
        /// </summary>
        private bool _statusOperacao;
        /// <summary>
        /// When positive, replaces the parcel number of the rows written.
        /// </summary>
        private int _numeroParcelaEmOperacao;

        /// <summary>
        /// Invoice lancamento the title came from (billing invoice, other invoice or purchase
        /// entry); when null, queries use the title's own code.
        /// </summary>
        int? _codigoLancamentoNota;
        /// <summary>
        /// Origin the model rows are stored under, derived from the invoice kind;
        /// VerificarExistenciaModeloDesdobramento may switch it to the title fallback.
        /// </summary>
        OrigemDesdobramento? _origemDesdobramentoModelo;

        private BuscaFinanceiroServico _servicoConfiguracoesFinanceiro = null;

        #endregion

        #region Construtor

        /// <summary>
        /// Zero total and zero parcel make GerarDesdobramentoCusto fall back to the model row's own
        /// value and parcel.
        /// </summary>
        public ValidacaoDesdobramentoCustoBaixaServico(BD.BancoContextoBase bancoContexto, int codigoEmpresa, int codigoFilial, int codigoUsuario, int origemDesdobramento = 0, decimal valorTotal = 0, int numeroParcelaEmOperacao = 0)
        {
            _bancoContexto = bancoContexto;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoUsuario = codigoUsuario;
            _origemDesdobramentoGravar = origemDesdobramento;
            _valorTotal = valorTotal;
            _numeroParcelaEmOperacao = numeroParcelaEmOperacao;
            _servicoConfiguracoesFinanceiro = new BuscaFinanceiroServico(bancoContexto);

        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Loads the title and its model origin, then generates rows from the matching model. If
        /// that writes nothing and an invoice is linked, it falls back to the invoice's item
        /// splits.
        /// </summary>
        private bool ValidarLancamentosContaAReceber(int codigoLancamento, int numeroParcela, int? codigoItemParcela)
        {
            CarregarTituloReceber(codigoLancamento);
            CarregarCodigoLancamentoNotaTituloReceber();
            CarregarOrigemLancamentoNotaSaida();

            // The cast relies on CarregarOrigemLancamentoNotaSaida having set the model origin,
            // which it does on every branch. Equal origins would copy rows onto their own origin,
            // so the status is returned without writing.
            if (_origemDesdobramentoGravar != (int)_origemDesdobramentoModelo)
            {
                CarregarTituloReceberBaixa(codigoLancamento, numeroParcela);
                // If the invoice has no model rows, this drops the invoice code and falls back to
                // the title's own splits under the TituloAReceber origin.
                VerificarExistenciaModeloDesdobramento(OrigemDesdobramento.TituloAReceber);
                GerarDesdobramentoConformeLancamentoFinanceiro(codigoLancamento, numeroParcela, codigoItemParcela);

                // This fallback does not filter by parcel, company or branch; it reads every split
                // of the invoice under the model origin.
                if (!_statusOperacao && _codigoLancamentoNota != null)
                {
                    _custosDesdobrados = _bancoContexto.BuscarTodosRegistros<CustosDesdobrados>(x => x.CodigoLancamento == _codigoLancamentoNota).ToList();

                    if (_origemDesdobramentoModelo != null)
                        _custosDesdobrados = _custosDesdobrados.Where(x => x.CodigoOrigem == (int)_origemDesdobramentoModelo).ToList();

                    var notas = _bancoContexto.BuscarTodosRegistros<NotaFiscalItens>(x => x.CodigoLancamento == _codigoLancamentoNota).ToList();

                    // Items are scanned in order, and the first item that has splits writes them
                    // and ends the loop, so later items' splits are not copied. Example: with
                    // items 1, 2 and 3 and splits only on 2 and 3, only item 2's rows are written.
                    foreach (var item in notas)
                    {
                        var desdobramentoItem = _custosDesdobrados
                            .Where(x => x.CodigoLancamento == item.CodigoLancamento && x.CodigoItemNotaFiscal == item.CodigoItem).ToList();

                        if (desdobramentoItem.Count > 0)
                        {
                            desdobramentoItem.ForEach(x =>
                            {
                                _statusOperacao = GerarDesdobramentoCusto(x, _codigoLancamentoNota.Value, codigoItemParcela);
                            });

                            break;
                        }

                        // Reached only on the last item when no item had splits; the invoice rows
                        // without an item parcel are then copied. With no invoice items, nothing
                        // is written.
                        if (item == notas.Last())
                        {
                            _custosDesdobrados.Where(x => x.CodigoLancamento == _codigoLancamentoNota && x.CodigoItemParcela == null)
                               .ToList()
                               .ForEach(entrada =>
                               {
                                   // The invoice code is non-null here, so the left operand of ??
                                   // is always the one used.
                                   _statusOperacao = GerarDesdobramentoCusto(entrada, _codigoLancamentoNota ?? codigoLancamento, codigoItemParcela);
                               });
                        }
                    }
                }
            }

            return _statusOperacao;
        }

        private void CarregarTituloReceber(int codigoLancamento)
        {
            // SingleOrDefault leaves the field null when no title matches and throws when more
            // than one does.
            _tituloReceber = _bancoContexto.BuscarTodosRegistros<TituloReceber>(x => x.Codigo == codigoLancamento).SingleOrDefault();
        }

        private void CarregarCodigoLancamentoNotaTituloReceber()
        {
            // The billing invoice code wins over the other-invoice code; when both are null, the
            // invoice code stays null.
            _codigoLancamentoNota = _tituloReceber?.CodigoNotaFaturamento != null ? _tituloReceber?.CodigoNotaFaturamento : _tituloReceber?.CodigoOutrasNotas;
        }

        private void CarregarOrigemLancamentoNotaSaida()
        {
            if (_tituloReceber?.CodigoNotaFaturamento != null)
            {
                // A billing invoice with an NFS-e number above zero is treated as a service sale,
                // and any other billing invoice as a product sale.
                _origemDesdobramentoModelo = _tituloReceber?.NumeroNFSe > 0 ? OrigemDesdobramento.NotasDeVendaServico : OrigemDesdobramento.NotaVenda;
            }
            else
                _origemDesdobramentoModelo = _tituloReceber?.CodigoOutrasNotas != null ? OrigemDesdobramento.OutraNota : OrigemDesdobramento.TituloAReceber;
        }

        private void CarregarTituloReceberBaixa(int codigoLancamento, int numeroParcela)
        {
            // When neither the invoice code nor the title is present, the settlement field keeps
            // whatever value it already had.
            if (_codigoLancamentoNota != null || _tituloReceber != null)
            {
                _dadosTituloReceberBaixa = _bancoContexto
                       .BuscarTodosRegistros<TituloReceberBaixa>(x =>
                           x.CodigoLancamento == codigoLancamento &&
                           x.NumeroParcela == numeroParcela)
                       .FirstOrDefault();
            }
        }

        /// <summary>
        /// Mirrors the receivable flow, using purchase invoices and the TituloAPagar fallback origin.
        /// </summary>
        private bool ValidarLancamentosContaAPagar(int codigoLancamento, int numeroParcela, int? codigoItemParcela)
        {
            CarregarTituloPagar(codigoLancamento);
            CarregarCodigoLancamentoNotaTituloPagar();
            CarregarOrigemLancamentoNotaEntrada();

            if (_origemDesdobramentoGravar != (int)_origemDesdobramentoModelo)
            {
                CarregarTituloPagarBaixa(codigoLancamento, numeroParcela);
                VerificarExistenciaModeloDesdobramento(OrigemDesdobramento.TituloAPagar);
                GerarDesdobramentoConformeLancamentoFinanceiro(codigoLancamento, numeroParcela, codigoItemParcela);

                if (!_statusOperacao && _codigoLancamentoNota != null)
                {
                    _custosDesdobrados = _bancoContexto.BuscarTodosRegistros<CustosDesdobrados>(x => x.CodigoLancamento == _codigoLancamentoNota).ToList();

                    // As on the receivable side, the invoice rows are narrowed to the model's
                    // origin before items are matched.
                    if (_origemDesdobramentoModelo != null)
                        _custosDesdobrados = _custosDesdobrados.Where(x => x.CodigoOrigem == (int)_origemDesdobramentoModelo).ToList();

                    // Purchase items are keyed by CodigoEntrada, and each split's item code is
                    // matched against the item's Codigo.
                    var entradasItens = _bancoContexto.BuscarTodosRegistros<NotaCompraItens>(x => x.CodigoEntrada == _codigoLancamentoNota).ToList();

                    foreach (var item in entradasItens)
                    {
                        var desdobramentoItem = _custosDesdobrados
                            .Where(x => x.CodigoLancamento == item.CodigoEntrada && x.CodigoItemNotaFiscal == item.Codigo).ToList();

                        if (desdobramentoItem.Count > 0)
                        {
                            desdobramentoItem.ForEach(x =>
                            {
                                // Zero makes GerarDesdobramentoCusto take the lancamento code from
                                // the model row itself, which the filter above makes equal to the
                                // entry code.
                                _statusOperacao = GerarDesdobramentoCusto(x, 0, codigoItemParcela);
                            });

                            break;
                        }

                        if (item == entradasItens.Last())
                        {
                            _custosDesdobrados
                                .Where(x => x.CodigoLancamento == _codigoLancamentoNota && x.CodigoItemParcela == null)
                                .ToList()
                                .ForEach(entrada =>
                                {
                                    _statusOperacao = GerarDesdobramentoCusto(entrada, _codigoLancamentoNota ?? codigoLancamento, codigoItemParcela);
                                });
                        }
                    }
                }


            }

            return _statusOperacao;
        }

        private void CarregarTituloPagar(int codigoLancamento)
        {
            _tituloPagar = _bancoContexto.BuscarTodosRegistros<TituloPagar>(x => x.Codigo == codigoLancamento).SingleOrDefault();
        }

        private void CarregarCodigoLancamentoNotaTituloPagar()
        {
            // The purchase entry code wins over the other-invoice code; when both are null, the
            // invoice code stays null.
            _codigoLancamentoNota = _tituloPagar?.CodigoEntrada != null ? _tituloPagar?.CodigoEntrada : _tituloPagar?.CodigoOutrasNotas;
        }

        private void CarregarOrigemLancamentoNotaEntrada()
        {
            // A purchase entry gives NotaEntrada, else an other invoice gives OutraNota; with
            // neither, the title's own payable origin is used.
            _origemDesdobramentoModelo = _tituloPagar?.CodigoEntrada != null ? OrigemDesdobramento.NotaEntrada :
                _tituloPagar?.CodigoOutrasNotas != null ? OrigemDesdobramento.OutraNota : OrigemDesdobramento.TituloAPagar;
        }

        private void CarregarTituloPagarBaixa(int codigoLancamento, int numeroParcela)
        {
            if (_codigoLancamentoNota != null || _tituloPagar != null)
            {
                _dadosTituloPagarBaixa = _bancoContexto
                    .BuscarTodosRegistros<TituloPagarBaixa>(x =>
                        x.CodigoLancamento == codigoLancamento &&
                        x.NumeroParcela == numeroParcela)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Reads the model rows for the invoice, or for the title when there is none, under the
        /// parcel-adjusted model origin; a parcel of zero or less matches rows of every parcel.
        /// Rows tied to an item parcel are copied first, and header rows are copied only if the
        /// status is still false afterwards.
        /// </summary>
        private void GerarDesdobramentoConformeLancamentoFinanceiro(int codigoLancamento, int numeroParcela, int? codigoItemParcela)
        {
            _custosDesdobrados = _bancoContexto.BuscarTodosRegistros<CustosDesdobrados>(x => x.CodigoLancamento == (_codigoLancamentoNota ?? codigoLancamento)
            && x.CodigoOrigem == (int)ObterOrigemAjustada(_origemDesdobramentoModelo.Value, numeroParcela) && (numeroParcela <= 0 || x.NumeroParcela == numeroParcela)
            && x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).ToList();

            if (_custosDesdobrados.FirstOrDefault(x => x.CodigoItemParcela != null) != null)
            {
                _custosDesdobrados.Where(x => x.CodigoItemParcela != null).ToList()
                    .ForEach(desdobramento =>
                    {
                        _statusOperacao = GerarDesdobramentoCusto(desdobramento, _codigoLancamentoNota ?? codigoLancamento, codigoItemParcela);
                    });
            }

            // GerarDesdobramentoCusto returns true for any row it receives, so header rows are
            // copied only when no item-parcel rows existed and no earlier call on this instance
            // set the status.
            if (!_statusOperacao)
            {
                _custosDesdobrados.Where(x => x.CodigoItemParcela == null).ToList()
                    .ForEach(cabecalho =>
                    {
                        _statusOperacao = GerarDesdobramentoCusto(cabecalho, _codigoLancamentoNota ?? codigoLancamento, codigoItemParcela);
                    });
            }
        }

        /// <summary>
        /// Maps purchase and sale origins to their subgroup variant when a parcel is given. For
        /// example, TituloAPagar with parcel 2 becomes TituloAPagarParcela, and with parcel 0 it stays
        /// TituloAPagar. Other origins pass through unchanged.
        /// </summary>
        private OrigemDesdobramento ObterOrigemAjustada(OrigemDesdobramento origemDesdobramento, int numeroParcela)
        {
            switch (origemDesdobramento)
            {
                case OrigemDesdobramento.TituloAPagar:
                case OrigemDesdobramento.TituloAPagarParcela:


                    return numeroParcela > 0 ? OrigemDesdobramento.TituloAPagarParcela : OrigemDesdobramento.TituloAPagar;

                case OrigemDesdobramento.TituloAReceber:
                case OrigemDesdobramento.TituloAReceberParcela:

                    return numeroParcela > 0 ? OrigemDesdobramento.TituloAReceberParcela : OrigemDesdobramento.TituloAReceber;

                default:

                    return origemDesdobramento;
            }
        }

        /// <summary>
        /// Builds and inserts one row from a model row and returns false only for a null model.
        /// Each value comes from the receivable settlement first, then the payable settlement, then
        /// a fallback.
        /// </summary>
        private bool GerarDesdobramentoCusto(CustosDesdobrados dadosDesdobramentoBase, int codigoLancamento = 0, int? codigoItemParcela = null)
        {
            if (dadosDesdobramentoBase == null)
            {
                return false;
            }

            // A non-positive code falls back to the model row's own lancamento.
            codigoLancamento = (codigoLancamento > 0 ? codigoLancamento : dadosDesdobramentoBase.CodigoLancamento);
            var codigoEmpresa = _dadosTituloReceberBaixa?.CodigoEmpresa ?? _dadosTituloPagarBaixa?.CodigoEmpresa ?? dadosDesdobramentoBase.CodigoEmpresa;
            var numeroParcela = _dadosTituloReceberBaixa?.NumeroParcela ?? _dadosTituloPagarBaixa?.NumeroParcela ?? (_numeroParcelaEmOperacao > 0 ? _numeroParcelaEmOperacao : dadosDesdobramentoBase.NumeroParcela);
            // DateTime.MinValue marks an unset model date, which is replaced by the current time.
            var dataPagamento = _dadosTituloReceberBaixa?.DataPagamento ?? _dadosTituloPagarBaixa?.DataPagamento ?? (dadosDesdobramentoBase.DataPagamento != DateTime.MinValue ? dadosDesdobramentoBase.DataPagamento : DateTime.Now);
            var valorPagamento = _dadosTituloReceberBaixa?.ValorPagamento ?? _dadosTituloPagarBaixa?.ValorPagamento ?? (_valorTotal > 0 ? _valorTotal : dadosDesdobramentoBase.ValorCusto);
            // Example: a payment of 1000 and a model percentage of 25 give a cost of 250.
            var valorCusto = valorPagamento * dadosDesdobramentoBase.NumeroPercentual / 100;

            // The destination rows are summed by ValidarValorDesdobramento; a null parcel becomes
            // 0 in this lookup.
            var listaCustosDesdobradosDestino = ObterCustosDesdobradosDestino(codigoLancamento, numeroParcela.GetValueOrDefault(), codigoItemParcela, _origemDesdobramentoGravar);
            ValidarValorDesdobramento(valorPagamento, valorCusto, listaCustosDesdobradosDestino);
            // Item codes continue from the highest existing code for this lancamento under the
            // written origin.
            int codigoItem = ObterProximoCodigoItemDesdobramento(codigoLancamento, _origemDesdobramentoGravar);

            var custosDesdobrados = new CustosDesdobrados()
            {
                CodigoLancamento = codigoLancamento,
                NumeroParcela = numeroParcela,
                CodigoOrigem = _origemDesdobramentoGravar,
                CodigoItem = codigoItem,
                NomeFormulario = "frm_Financeiro_Baixa_Titulos_Baixa",
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAtualizou = _codigoUsuario,
                CodigoEmpresa = codigoEmpresa,
                CodigoCentroCusto = dadosDesdobramentoBase.CodigoCentroCusto,
                DataLancamento = DateTime.Now.Date,
                DataCompetencia = dadosDesdobramentoBase.DataCompetencia,
                NumeroPercentual = dadosDesdobramentoBase.NumeroPercentual,
                ValorCusto = valorCusto,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                DataPagamento = dataPagamento,
                CodigoFilial = _codigoFilial,
                CodigoItemParcela = codigoItemParcela,
                CodigoContaGerencial = dadosDesdobramentoBase.CodigoContaGerencial
            };

            _bancoContexto.Inserir(custosDesdobrados);

            return true;
        }

        private static void ValidarValorDesdobramento(decimal valorBaseCusto, decimal valorCusto, List<CustosDesdobrados> listaCustosDesdobradosDestino)
        {
            // Example: 800 already split on the destination plus a new 250 exceeds a 1000 base, so
            // the exception cancels the import; a sum of exactly 1000 passes.
            if (listaCustosDesdobradosDestino.Sum(x => x.ValorCusto) + valorCusto > valorBaseCusto)
            {
                throw new OperationCanceledException("Não foi possível importar os desdobramentos da Origem, pois o valor final ultrapassaria o Valor Total do Desdobramento");
            }
        }

        private List<CustosDesdobrados> ObterCustosDesdobradosDestino(int codigoLancamento, int numeroParcela, int? codigoItemParcela, int origem)
        {
            // A null or non-positive item parcel applies no filter, so rows of every item parcel
            // on that lancamento and parcel are counted.
            return _bancoContexto.BuscarTodosRegistros<CustosDesdobrados>(x => x.CodigoLancamento == codigoLancamento &&
                                                                          x.CodigoOrigem == origem &&
                                                                          x.NumeroParcela == numeroParcela &&
                                                                          ((codigoItemParcela ?? 0) <= 0 || x.CodigoItemParcela == codigoItemParcela)).ToList();
        }

        private int ObterProximoCodigoItemDesdobramento(int codigoLancamento, int origem)
        {
            // Example: existing items 1, 2 and 5 give 6; with no rows the result is 1.
            return (_bancoContexto.BuscarTodosRegistros<CustosDesdobrados>(x => x.CodigoLancamento == codigoLancamento &&
                                                                             x.CodigoOrigem == origem)
                                                                 .OrderByDescending(x => x.CodigoItem)
                                                                  .FirstOrDefault()?.CodigoItem ?? 0) + 1;

        }

        /// <summary>
        /// When a linked invoice has no model rows for the current origin, company and branch,
        /// later queries switch to the title's own code and the given fallback origin.
        /// </summary>
        private void VerificarExistenciaModeloDesdobramento(OrigemDesdobramento? origemLancamento)
        {
            if (_codigoLancamentoNota != null && !ExisteModeloDesdobramento())
            {
                _codigoLancamentoNota = null;
                _origemDesdobramentoModelo = origemLancamento;
            }
        }

        private bool ExisteModeloDesdobramento()
        {
            return _bancoContexto.BuscarTodosRegistros<CustosDesdobrados>(x => x.CodigoLancamento == _codigoLancamentoNota
            && x.CodigoOrigem == (int)_origemDesdobramentoModelo
            && x.CodigoEmpresa == _codigoEmpresa
            && x.CodigoFilial == _codigoFilial).Any();
        }

        private decimal CalculaPercentual(decimal valorParcela, decimal valorProdutoVenda, decimal valorTotalVenda)
        {
            // The parcel value cancels out, so the result equals 100 times the product value over
            // the total value. Example: parcel 500, product 300 and total 1000 give relacao 2,
            // then 15000, then 30 percent.
            var relacao = valorTotalVenda / valorParcela;
            var resultado = (valorProdutoVenda / relacao) * 100;

            return resultado / valorParcela;
        }

        private decimal RatearDiferencaParaProdutos(decimal valorTitulo, decimal valorTotalProdutos, decimal valorProduto, int quantidadeItens)
        {
            // Spreads the gap between the title value and the products' sum evenly over the items.
            // Example: title 1000, products totalling 900, an item of 300 and three items give 300
            // + 33.33.
            decimal valorRateado = (valorTitulo - valorTotalProdutos) / quantidadeItens;
            return valorProduto + valorRateado;
        }

        private decimal SelecionarValoresTitulosReceberOuPagar(bool dadosDaBaixa = false)
        {
            // True returns the settlement payment value and false the title's face value; the
            // receivable side is chosen when its settlement row is loaded.
            if (dadosDaBaixa)
            {
                return _dadosTituloReceberBaixa?.ValorPagamento ?? _dadosTituloPagarBaixa.ValorPagamento;
            }

            return _dadosTituloReceberBaixa is null ? _tituloPagar.Valor : _tituloReceber.Valor;

        }

        private decimal CalculaValorCusto(decimal somaDoValorDosProdutos, decimal valorDoProduto, int quantidadeItens, List<CustosDesdobrados> listaCustosDesdobradosDestino)
        {
            var valorCusto = 0M;
            var valorTituloPagar = 0M;
            // A branch without financial configuration is treated as not deducting the discount.
            var deduzirDescontoCustoContaPagar = _servicoConfiguracoesFinanceiro.BuscarConfiguracaoFinanceiro(_codigoFilial)?.DeduzirDescontoCustoContasPagar ?? false;

            if (_dadosTituloReceberBaixa != null)
            {
                valorCusto = _dadosTituloReceberBaixa.ValorPagamento *
                CalculaPercentual(_dadosTituloReceberBaixa.ValorPagamento,
                RatearDiferencaParaProdutos(_tituloReceber.Valor, somaDoValorDosProdutos, valorDoProduto, quantidadeItens), _tituloReceber.Valor) / 100;
            }
            else
            {
                // The payable base is the payment plus interest plus fine, less the discount when
                // configured. Example: 1000 + 20 + 10 = 1030, which becomes 1000 with a 30
                // discount.
                valorTituloPagar = _dadosTituloPagarBaixa.ValorPagamento + (_dadosTituloPagarBaixa?.ValorJuros ?? 0M)
                                        + (_dadosTituloPagarBaixa?.ValorMulta ?? 0M);

                valorTituloPagar = deduzirDescontoCustoContaPagar ? valorTituloPagar - (_dadosTituloPagarBaixa?.ValorDesconto ?? 0M) : valorTituloPagar;
                // The item's share is its prorated value over the title value, applied to the
                // base. Example: a base of 1000 with a 30 percent share gives 300.
                valorCusto = valorTituloPagar *
                CalculaPercentual(valorTituloPagar,
                RatearDiferencaParaProdutos(_tituloPagar.Valor, somaDoValorDosProdutos, valorDoProduto, quantidadeItens), _tituloPagar.Valor) / 100;
            }

            // The base checked against the existing splits is the receivable payment or the
            // adjusted payable value.
            var valorTotalPagarOuReceber = _dadosTituloReceberBaixa?.ValorPagamento ?? valorTituloPagar;

            ValidarValorDesdobramento(valorTotalPagarOuReceber, valorCusto, listaCustosDesdobradosDestino);

            return valorCusto;
        }
        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Dispatches to the receivable or payable path and returns its final generation status.
        /// </summary>
        public bool ValidarLancamentosDeAcordoOrigem(int codigoLancamento, int numeroParcela, bool operacaoAReceber, int? codigoItemParcela = null)
        {
            if (operacaoAReceber)
                return ValidarLancamentosContaAReceber(codigoLancamento, numeroParcela, codigoItemParcela);

            return ValidarLancamentosContaAPagar(codigoLancamento, numeroParcela, codigoItemParcela);
        }

        /// <summary>
        /// Writes one row per subgroup from DesdobramentoDeCustosPorSubgrupoServico, prorating each
        /// by its sale value against the title instead of copying model percentages.
        /// </summary>
        public bool ValidarLancamentosDeAcordoOrigemSubgrupo<T>(int codigoLancamento, int numeroParcela, bool operacaoAReceber, int? codigoItemParcela = null)
        {
            var itensNota = new List<T>();

            if (operacaoAReceber)
            {
                CarregarTituloReceber(codigoLancamento);
                CarregarCodigoLancamentoNotaTituloReceber();
                CarregarOrigemLancamentoNotaSaida();
                CarregarTituloReceberBaixa(codigoLancamento, numeroParcela);

                // The list type's full name embeds T, so this branch runs when T is
                // NotaFiscalServico, and other receivable types load product invoice items. The
                // casts require T to match the loaded row type.
                if (itensNota.GetType().FullName.Contains(typeof(NotaFiscalServico).FullName))
                {
                    itensNota.AddRange((IEnumerable<T>)_bancoContexto.BuscarTodosRegistros<NotaFiscalServico>(x => x.CodigoLancamento == _codigoLancamentoNota));
                }
                else
                {
                    itensNota.AddRange((IEnumerable<T>)_bancoContexto.BuscarTodosRegistros<NotaFiscalItens>(x => x.CodigoLancamento == _codigoLancamentoNota));

                }
            }
            else
            {
                CarregarTituloPagar(codigoLancamento);
                CarregarCodigoLancamentoNotaTituloPagar();
                CarregarTituloPagarBaixa(codigoLancamento, numeroParcela);

                itensNota.AddRange((IEnumerable<T>)_bancoContexto.BuscarTodosRegistros<NotaCompraItens>(x => x.CodigoEntrada == _codigoLancamentoNota));
            }

            var desdobranamentoNaoGravado = DesdobramentoDeCustosPorSubgrupoServico.Criar(codigoLancamento, numeroParcela, _origemDesdobramentoGravar)
                                           .GeraDadosDesdobradosSubgrupo(operacaoAReceber);

            // The item code is read once and then incremented locally for each group written.
            var proximoCodigoItem = ObterProximoCodigoItemDesdobramento(codigoLancamento, _origemDesdobramentoGravar);

            foreach (var grupo in desdobranamentoNaoGravado)
            {
                // A positive parcel in operation replaces the caller's parcel for every group.
                numeroParcela = _numeroParcelaEmOperacao > 0 ? _numeroParcelaEmOperacao : numeroParcela;
                var listaCustosDesdobradosDestino = ObterCustosDesdobradosDestino(codigoLancamento, numeroParcela, codigoItemParcela, _origemDesdobramentoGravar);
                // Each group's value is prorated over the sum and count of all groups, and the
                // total check uses the destination rows reread for each group.
                var valorCusto = CalculaValorCusto(desdobranamentoNaoGravado.Sum(x => x.ValorVenda), grupo.ValorVenda, desdobranamentoNaoGravado.Count(), listaCustosDesdobradosDestino);
                
                var custosDesdobrados = new CustosDesdobrados()
                {
                    CodigoLancamento = codigoLancamento,
                    CodigoItem = proximoCodigoItem,
                    NumeroParcela = numeroParcela,
                    CodigoOrigem = _origemDesdobramentoGravar,
                    NomeFormulario = "frm_Financeiro_Baixa_Titulos_Baixa",
                    CodigoUsuario = _codigoUsuario,
                    CodigoUsuarioAtualizou = _codigoUsuario,
                    CodigoEmpresa = _dadosTituloReceberBaixa?.CodigoEmpresa ?? _dadosTituloPagarBaixa.CodigoEmpresa,
                    CodigoCentroCusto = grupo.CodigoCentroCusto,
                    DataLancamento = DateTime.Now.Date,
                    DataCompetencia = (_dadosTituloReceberBaixa?.DataCadastro ?? _dadosTituloPagarBaixa.DataCadastro).ToString(),
                    NumeroPercentual = CalculaPercentual(SelecionarValoresTitulosReceberOuPagar(true),
                        RatearDiferencaParaProdutos(_dadosTituloReceberBaixa != null ? _tituloReceber.Valor : _tituloPagar.Valor, desdobranamentoNaoGravado.Sum(x => x.ValorVenda), grupo.ValorVenda, desdobranamentoNaoGravado.Count()), SelecionarValoresTitulosReceberOuPagar(false)),
                    ValorCusto = valorCusto,
                    DataAtualizacao = DateTime.Now,
                    DataCadastro = DateTime.Now,
                    DataPagamento = _dadosTituloReceberBaixa?.DataCadastro ?? _dadosTituloPagarBaixa.DataCadastro,
                    CodigoFilial = _codigoFilial,
                    CodigoItemParcela = codigoItemParcela,
                    CodigoContaGerencial = grupo.CodigoContaGerencial == 0 ? null : grupo.CodigoContaGerencial
                };

                _bancoContexto.Inserir(custosDesdobrados);

                proximoCodigoItem++;
            }

            return true;
        }
        #endregion
    }
}
