/*
 * Computes sale markups for purchase-note items and keeps purchase orders and purchase notes in
 * step. When a note imports orders, order-item balances are consumed; when the note is unlinked,
 * they are given back; and each order's status is recomputed from the remaining balances. It also
 * builds the withheld-tax rows of a purchase entry with their bases, rates, amounts and due dates.
 * All reads and writes go through the shared BancoContextoBase, whose fetched entities are changed
 * in memory and passed to Atualizar, Inserir or Deletar. Which constructor builds the instance
 * decides which settings are loaded, so the markup methods and the order-consumption methods each
 * need their matching constructor.
 */
using nMivorio.Utils;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade.Complementares;
using Mivorio.Empresarial.Entities.Empresa;
using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Empresa.Enumeradores;
using Mivorio.Empresarial.Entities.Estoque;
using Mivorio.Empresarial.Entities.Faturamento.NotaCompra;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Negocios.Contabilidade;
using Mivorio.Empresarial.Negocios.Empresas;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos.NotaCompra;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NotaCompra = Mivorio.Empresarial.BD.Tabelas.NotaCompra;
using MaterialRepositorio = Mivorio.Empresarial.Repositorio.Materiais.MaterialRepositorio;
using Material = Mivorio.Empresarial.BD.Tabelas.Material;
using MaterialUnidade = Mivorio.Empresarial.BD.Tabelas.MaterialUnidade;

namespace Mivorio.Empresarial.Negocios.Compras
{
    /// <summary>
    /// Works for one company and branch, fixed at construction; those codes filter the
    /// configuration lookups and the due-date settings for withheld taxes.
    /// </summary>
    public class CompraServico
    {
        /// <summary>
        /// Context used for every query, insert, update and delete; entities read through it are
        /// modified in place and then saved back.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// Reusable sale-price calculator; CalcularSemRegraMarkup overwrites every input it sets
        /// before each computation, so those inputs never carry over from an earlier call. Only the
        /// constructor taking a repository creates it.
        /// </summary>
        private CalculoValorVendaServico _dadosCalculoValorVenda;
        private readonly MaterialRepositorio _materialRepositorio;
        private readonly NotaCompraRepositorio _notaCompraRepositorio;
        private readonly BuscaMaterialServico _buscaMaterialServico;
        /// <summary>
        /// Markup settings read once for the company and branch; CalcularMarkup,
        /// CalcularMarkupMinimo and CalcularSemRegraMarkup read them, and only the constructor
        /// taking a repository assigns them.
        /// </summary>
        private readonly ConfiguracoesMarkup _configuracoesMarkup;
        /// <summary>
        /// Purchase settings of the company and branch, or null when none is stored; only the
        /// context-only constructor assigns them, and ConsumirOrdensCompraEmNotasCompra reads them
        /// when the note is AutorizadoNaoGerouMovimentacao.
        /// </summary>
        private readonly ConfiguracaoCompra _configuracoesCompra;
        private readonly int _codigoEmpresa, _codigoFilial;
        /// <summary>
        /// Manual partial-import selections shared across the consumption steps.
        /// AjustarConsumoItensOrdemCompra adds one entry per chosen order item. ObterSaldoItemOrdem
        /// and ConsumirItensOrdemCompra read the entries, and ConsumirItensOrdemCompra removes an
        /// entry once its item is exhausted. An empty list means no manual selection is active,
        /// which switches the consumption rules. Only the context-only constructor creates it, and
        /// nothing here clears it between calls.
        /// </summary>
        private readonly List<DadosImportacaoManualParcial> _dadosImportacaoManualParcial;

        /// <summary>
        /// Builds the markup-oriented instance: repositories, material lookup and calculator are
        /// created and the markup configuration is loaded; the purchase configuration and the
        /// manual-import list stay unset.
        /// </summary>
        public CompraServico(IRepositorioBase repositorioBase, BancoContextoBase contexto, int codigoEmpresa, int codigoFilial)
        {
            _contexto = contexto;
            _materialRepositorio = new MaterialRepositorio(repositorioBase);
            _notaCompraRepositorio = new NotaCompraRepositorio(repositorioBase);
            _buscaMaterialServico = new BuscaMaterialServico(contexto);
            _dadosCalculoValorVenda = new CalculoValorVendaServico();
            // Repository used here only to load the markup configuration for the company and
            // branch.
            EmpresaRepositorio empresaRepositorio = new EmpresaRepositorio(repositorioBase);
            _configuracoesMarkup = empresaRepositorio.ObterConfiguracoesMarkup(codigoEmpresa, codigoFilial);
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
        }

        /// <summary>
        /// Builds the order-consumption instance: only the context, the codes, the purchase
        /// configuration and an empty manual-import list are set, so the markup methods need the
        /// other constructor.
        /// </summary>
        public CompraServico(BancoContextoBase contexto, int codigoEmpresa, int codigoFilial)
        {
            _contexto = contexto;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            // Takes the first stored configuration for this company and branch; FirstOrDefault
            // leaves the field null when none exists.
            _configuracoesCompra = _contexto.BuscarTodosRegistros<ConfiguracaoCompra>(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault();
            _dadosImportacaoManualParcial = new List<DadosImportacaoManualParcial>();
        }

        /// <summary>
        /// Returns the suggested sale value for one item of a purchase entry. The cost base is
        /// chosen by the configured calculation form. Then either the configured text rule is
        /// evaluated by the note repository or, with no rule, the price is computed from estimated
        /// profit percentages.
        /// </summary>
        public decimal CalcularMarkup(int codigoMaterial, int codigoEntrada, int codigoItem, string origem)
        {
            // The Kardex cost record may be null; the null-conditional reads below turn a missing
            // record into zero cost.
            MaterialKardexCusto buscarMaterial = _buscaMaterialServico.BuscarMaterialKardexCusto(codigoEntrada, codigoMaterial);
            NotaCompraItem buscarItemNotaCompra = _notaCompraRepositorio.ObterNotaFiscalEntradaItem(codigoEntrada, codigoMaterial, codigoItem);

            decimal valorCusto;
            // Cost base: operation cost of the note item, Kardex average cost, or the item's unit
            // price; any other form falls back to the operation cost.
            switch (_configuracoesMarkup.FormaCalculo)
            {
                case FormaCalculoMarkup.CustoOperacao:
                    valorCusto = buscarItemNotaCompra.ValorCustoOperacao;
                    break;

                case FormaCalculoMarkup.CustoMedio:
                    valorCusto = buscarMaterial?.ValorCustoMedio ?? 0.0M;
                    break;

                case FormaCalculoMarkup.ValorUnitaio:
                    valorCusto = buscarItemNotaCompra.ValorUnitario;
                    break;

                default:
                    valorCusto = buscarItemNotaCompra.ValorCustoOperacao;
                    break;
            }

            decimal valorMarkUp;
            // A non-empty RegraMarkup switches to rule mode, where the configured expression is
            // filled with costs and evaluated for the entry item.
            if (!String.IsNullOrEmpty(_configuracoesMarkup.RegraMarkup))
            {
                string regraMarkup = _configuracoesMarkup.RegraMarkup;
                string regraMarkupMinimo = _configuracoesMarkup.RegraMarkupMinimo;
                // The Kardex average cost is always offered to the rule as its own token, even
                // when the cost form picked a different base for @VL_CUSTO_MEDIO.
                decimal custoMedioKardex = buscarMaterial?.ValorCustoMedio ?? 0.0M;
                // The longer token @VL_CUSTO_MEDIO_KARDEX is replaced first because
                // @VL_CUSTO_MEDIO is its prefix; in the other order the shorter replacement would
                // eat the start of the longer token. Commas from culture-formatted decimals become
                // dots, so a cost of 12,5 is inserted as 12.5.
                regraMarkup = regraMarkup.Replace("@VL_CUSTO_MEDIO_KARDEX", custoMedioKardex.ToString().Replace(",", "."));
                regraMarkup = regraMarkup.Replace("@VL_CUSTO_MEDIO", valorCusto.ToString().Replace(",", "."));

                if (!String.IsNullOrEmpty(regraMarkupMinimo))
                {
                    regraMarkupMinimo = regraMarkupMinimo.Replace("@VL_CUSTO_MEDIO_KARDEX", custoMedioKardex.ToString().Replace(",", "."));
                    regraMarkupMinimo = regraMarkupMinimo.Replace("@VL_CUSTO_MEDIO", valorCusto.ToString().Replace(",", "."));
                }
                else
                {
                    // With no minimum rule a literal 0 is sent, so the evaluation always receives
                    // two expressions.
                    regraMarkupMinimo = "0";
                }

                // The note repository evaluates both expressions for this entry and item; a null
                // result leaves the markup at zero.
                DadosRegraMarkup dadosRegraMarkup = _notaCompraRepositorio.ObterCalculoRegraMarkup(regraMarkup, regraMarkupMinimo, codigoEntrada, codigoItem);
                if (dadosRegraMarkup != null)
                {
                    // Rounded with the configured mode through ArredondaValorMarkup.
                    valorMarkUp = ArredondaValorMarkup(dadosRegraMarkup.ValorRegra, _configuracoesMarkup.ArredondamentoMarkup);
                }
                else
                {
                    valorMarkUp = 0;
                }
            }
            else
            {
                // No rule is configured, so the price comes from estimated profit. The minimum
                // computed alongside is discarded here and used only by CalcularMarkupMinimo.
                CalcularSemRegraMarkup(codigoMaterial, buscarItemNotaCompra, valorCusto, out decimal valorCalculado, out decimal valorMinimoCalculado);
                valorMarkUp = valorCalculado;
            }

            return valorMarkUp;
        }

        /// <summary>
        /// Same cost selection and rule filling as CalcularMarkup, but returns the minimum sale
        /// value; the two methods must be kept in step when the rule tokens or cost forms change.
        /// </summary>
        public decimal CalcularMarkupMinimo(int codigoMaterial, int codigoEntrada, int codigoItem, string origem)
        {
            MaterialKardexCusto buscarMaterial = _buscaMaterialServico.BuscarMaterialKardexCusto(codigoEntrada, codigoMaterial);
            NotaCompraItem buscarItemNotaCompra = _notaCompraRepositorio.ObterNotaFiscalEntradaItem(codigoEntrada, codigoMaterial, codigoItem);

            decimal valorCusto;
            switch (_configuracoesMarkup.FormaCalculo)
            {
                case FormaCalculoMarkup.CustoOperacao:
                    valorCusto = buscarItemNotaCompra.ValorCustoOperacao;
                    break;

                case FormaCalculoMarkup.CustoMedio:
                    valorCusto = buscarMaterial?.ValorCustoMedio ?? 0.0M;
                    break;

                case FormaCalculoMarkup.ValorUnitaio:
                    valorCusto = buscarItemNotaCompra.ValorUnitario;
                    break;

                default:
                    valorCusto = buscarItemNotaCompra.ValorCustoOperacao;
                    break;
            }

            decimal valorMarkUpMinimo;
            if (!String.IsNullOrEmpty(_configuracoesMarkup.RegraMarkup))
            {
                string regraMarkup = _configuracoesMarkup.RegraMarkup;
                string regraMarkupMinimo = _configuracoesMarkup.RegraMarkupMinimo;
                decimal custoMedioKardex = buscarMaterial?.ValorCustoMedio ?? 0.0M;
                // Token order matters here too: the KARDEX token must be replaced before its
                // prefix @VL_CUSTO_MEDIO.
                regraMarkup = regraMarkup.Replace("@VL_CUSTO_MEDIO_KARDEX", custoMedioKardex.ToString().Replace(",", "."));
                regraMarkup = regraMarkup.Replace("@VL_CUSTO_MEDIO", valorCusto.ToString().Replace(",", "."));

                if (!String.IsNullOrEmpty(regraMarkupMinimo))
                {
                    regraMarkupMinimo = regraMarkupMinimo.Replace("@VL_CUSTO_MEDIO_KARDEX", custoMedioKardex.ToString().Replace(",", "."));
                    regraMarkupMinimo = regraMarkupMinimo.Replace("@VL_CUSTO_MEDIO", valorCusto.ToString().Replace(",", "."));
                }
                else
                {
                    regraMarkupMinimo = "0";
                }

                DadosRegraMarkup dadosRegraMarkup = _notaCompraRepositorio.ObterCalculoRegraMarkup(regraMarkup, regraMarkupMinimo, codigoEntrada, codigoItem);

                // A null evaluation result counts as zero for both the rule value and the minimum,
                // which then leads to the percentage fallback below.
                decimal valorRegraMarkup = ArredondaValorMarkup(dadosRegraMarkup?.ValorRegra ?? 0, _configuracoesMarkup.ArredondamentoMarkup);
                valorMarkUpMinimo = ArredondaValorMarkup(dadosRegraMarkup?.ValorRegraMinimo ?? 0, _configuracoesMarkup.ArredondamentoMarkup);
                // When the minimum rounds to zero, it is derived from the rule value and
                // LucroMinimoEstimado as a percentage: a rule value of 150 with 20 gives 150 *
                // 0.20 = 30. This fallback value is not rounded again.
                if (valorMarkUpMinimo == 0)
                {
                    valorMarkUpMinimo = valorRegraMarkup * (_configuracoesMarkup.LucroMinimoEstimado / 100);
                }
            }
            else
            {
                // Without a rule, the second output of CalcularSemRegraMarkup, priced with the
                // minimum profit, is returned.
                CalcularSemRegraMarkup(codigoMaterial, buscarItemNotaCompra, valorCusto, out decimal valorCalculado, out decimal valorMinimoCalculado);
                valorMarkUpMinimo = valorMinimoCalculado;
            }

            return valorMarkUpMinimo;
        }

        /// <summary>
        /// Consumes the balances of the chosen purchase orders into the items of one purchase note
        /// and records a link per consumed order item. The steps run in this order: optional manual
        /// filter, unit-conversion fill-in, unlinking of earlier consumption when the note is
        /// already authorized without movement, then consumption.
        /// </summary>
        public void ConsumirOrdensCompraEmNotasCompra(int codigoNotaCompra, List<int> listaCodigosOrdensCompra, bool importacaoParcialForcada = false, List<dynamic> dadosImportacaoManualParcial = null)
        {
            // The note may be missing; then the unlink step is skipped and consumption still runs
            // on the loaded items.
            NotaCompra notaCompra = _contexto.BuscarTodosRegistros<NotaCompra>(x => x.Codigo == codigoNotaCompra).FirstOrDefault();
            List<NotaCompraItens> listaNotaCompraItens = _contexto.BuscarTodosRegistros<NotaCompraItens>(x => x.CodigoEntrada == codigoNotaCompra).ToList();
            // Order items of all chosen orders, across every material; consumption later matches
            // them to note items by material code.
            List<OrdemCompraItem> listaOrdensCompraItens = _contexto.BuscarTodosRegistros<OrdemCompraItem>(x => listaCodigosOrdensCompra.Contains(x.CodigoOrdemCompra)).ToList();

            // A non-null manual list limits consumption to the listed order items and fills the
            // shared manual-import list with their quantities.
            if (dadosImportacaoManualParcial != null)
            {
                listaOrdensCompraItens = AjustarConsumoItensOrdemCompra(listaOrdensCompraItens, dadosImportacaoManualParcial);
            }
            // Unit codes and converted quantities are stored for the note items and the order
            // items before consumption compares them.
            DefinirDadosConversaoUnidade(codigoNotaCompra, listaCodigosOrdensCompra);

            // For a note already authorized without movement, the balances this note consumed
            // earlier are given back and its links deleted before consuming again.
            if (notaCompra != null && notaCompra.Status == EStatusLancamento.AutorizadoNaoGerouMovimentacao)
            {
                // The configuration's flag overrides whatever the caller passed, so the purchase
                // configuration must be loaded on this instance.
                importacaoParcialForcada = _configuracoesCompra.ValidarQuantidadeImportarXmlOrdemCompra;
                DesvincularOrdensCompra(codigoNotaCompra);
            }

            ConsumirItensOrdemCompra(listaNotaCompraItens, listaOrdensCompraItens, importacaoParcialForcada);
        }

        /// <summary>
        /// Keeps only order items whose CodigoId appears as CD_ID_ORDEM in the dynamic rows, and
        /// records NR_QUANTIDADE for each kept item in the shared manual-import list. The dynamic
        /// members are bound at run time, so rows lacking them fail only when reached. With
        /// duplicate ids the first row's quantity wins. ToList runs the filter once, so the side
        /// effect happens once per kept item per call.
        /// </summary>
        private List<OrdemCompraItem> AjustarConsumoItensOrdemCompra(List<OrdemCompraItem> ordensCompraItens, List<dynamic> dadosImportacaoParcial)
        {
            return ordensCompraItens.Where(x =>
            {
                if (dadosImportacaoParcial.Select(y => y.CD_ID_ORDEM).Contains(x.CodigoId))
                {
                    DadosImportacaoManualParcial dados = new DadosImportacaoManualParcial();

                    dados.QuantidadeParaConsumir = dadosImportacaoParcial.FirstOrDefault(z => z.CD_ID_ORDEM == x.CodigoId).NR_QUANTIDADE;
                    dados.CodigoId = x.CodigoId;

                    _dadosImportacaoManualParcial.Add(dados);
                    return true;
                }
                return false;
            }).ToList();
        }

        /// <summary>
        /// Gives back the balances a note consumed and recomputes the status of the linked orders,
        /// forcing AutorizadoNaoGerouMovimentacao on every order not left EmAndamento. The links
        /// themselves stay; RemoverVinculosNotaCompraComOrdemCompra deletes them. The note must
        /// exist, because its code is read inside the link query.
        /// </summary>
        public void CancelarOrdensCompraVinculada(int codigoNotaCompra)
        {
            NotaCompra notaCompra = _contexto.BuscarTodosRegistros<NotaCompra>(x => x.Codigo == codigoNotaCompra).FirstOrDefault();
            List<OrdemCompraItemNotaFiscalEntrada> vinculosOrdemCompraNotaEntrada =
                (from x in _contexto.BuscarTodosRegistros<OrdemCompraItemNotaFiscalEntrada>(x => x.CodigoLancamentoEntrada == notaCompra.Codigo)
                 select x).ToList();

            // A note with no links has nothing to give back, so no order is touched.
            if (vinculosOrdemCompraNotaEntrada.Count == 0)
            {
                return;
            }

            // Orders are read by distinct order code so their statuses can be recomputed after the
            // balances are restored.
            List<OrdemCompra> listaOrdensCompra = _contexto.BuscarTodosRegistros<OrdemCompra>(x =>
                vinculosOrdemCompraNotaEntrada.Select(y => y.CodigoOrdemCompra).Distinct().Contains(x.CodigoOrdemCompra)).ToList();

            List<OrdemCompraItem> listaOrdensCompraItens = _contexto.BuscarTodosRegistros<OrdemCompraItem>(x =>
                vinculosOrdemCompraNotaEntrada.Select(y => y.CodigoOrdemCompra).Contains(x.CodigoOrdemCompra)).ToList();

            // Balances are restored only while the note is authorized without movement; in any
            // other status only the statuses are recomputed.
            if (notaCompra.Status == EStatusLancamento.AutorizadoNaoGerouMovimentacao)
            {
                EstornarSaldosItensNotaCompra(notaCompra.Codigo, vinculosOrdemCompraNotaEntrada, listaOrdensCompraItens);
            }

            AtualizarStatusConformeSaldoOrdemCompra(listaOrdensCompra, EStatusLancamento.AutorizadoNaoGerouMovimentacao);
        }

        /// <summary>
        /// Restores balances first, while the links still hold the consumed quantities, and only
        /// then deletes the links; reversing the calls would delete the quantities before they
        /// could be given back.
        /// </summary>
        public void DesvincularOrdensCompra(int codigoNotaEntrada)
        {
            CancelarOrdensCompraVinculada(codigoNotaEntrada);
            RemoverVinculosNotaCompraComOrdemCompra(codigoNotaEntrada);
        }

        /// <summary>
        /// Returns every link of the given orders that are not EmAndamento; orders in progress are
        /// left out, and codes with no stored order produce nothing.
        /// </summary>
        public List<OrdemCompraItemNotaFiscalEntrada> ObterVinculadasOrdensCompraNotaCompra(List<int> listaOrdensCompra)
        {
            List<OrdemCompra> listaOrdensCompraCompara = _contexto.BuscarTodosRegistros<OrdemCompra>(x => listaOrdensCompra.Contains(x.CodigoOrdemCompra)).ToList();
            List<int> listaCodigoOrdensCompra = listaOrdensCompraCompara.Where(x => x.CodigoStatus != EStatusLancamento.EmAndamento).Select(y => y.CodigoOrdemCompra).ToList();

            return _contexto.BuscarTodosRegistros<OrdemCompraItemNotaFiscalEntrada>(x => listaCodigoOrdensCompra.Contains(x.CodigoOrdemCompra)).ToList();
        }

        /// <summary>
        /// Returns the orders referenced by any link of the given entry; an entry linked several
        /// times to one order still yields that order once, since the second query filters orders
        /// by code.
        /// </summary>
        public List<OrdemCompra> ObterOrdensCompraVinculadasImportacao(int codigoNotaEntrada)
        {
            List<int> codigosOrdensCompraVinculadas = _contexto.BuscarTodosRegistros<OrdemCompraItemNotaFiscalEntrada>(x => x.CodigoLancamentoEntrada == codigoNotaEntrada)
                                                               .Select(x => x.CodigoOrdemCompra)
                                                               .ToList();
            return _contexto.BuscarTodosRegistros<OrdemCompra>(x => codigosOrdensCompraVinculadas.Contains(x.CodigoOrdemCompra)).ToList();
        }

        /// <summary>
        /// Reads the order code stored directly on the note; the note must exist, since its
        /// property is read from the FirstOrDefault result.
        /// </summary>
        public int? ObterCodigoOrdemCompraVinculadoManualmente(int codigoNotaEntrada)
        {
            return _contexto.BuscarTodosRegistros<NotaCompra>(x => x.Codigo == codigoNotaEntrada).FirstOrDefault().CodigoOrdemCompra;
        }

        /// <summary>
        /// Sets each order's status by summing its items' remaining balances and comparing the sum
        /// with the ordered total. For example, items of 10 and 5 with balances 0 and null sum to 5
        /// against 15, giving EmAndamento; a sum of 0 gives AutorizadoGerouMovimentacao, and 15
        /// gives Aberto. A sum above the total matches no case and leaves the status unchanged. An
        /// order with no items sums to 0.
        /// </summary>
        public void AtualizarStatusConformeSaldoOrdemCompra(List<OrdemCompra> ordensCompra, EStatusLancamento statusForcado = 0)
        {
            List<int> codigoOrdensCompra = ordensCompra.Select(x => x.CodigoOrdemCompra).ToList();
            List<OrdemCompraItem> itensOrdensCompra = _contexto.BuscarTodosRegistros<OrdemCompraItem>(x =>
                codigoOrdensCompra.Contains(x.CodigoOrdemCompra)).ToList();

            foreach (OrdemCompra ordemCompra in ordensCompra)
            {
                // The balance falls back to the quantity only when it is null; a balance of 0
                // counts as fully consumed.
                decimal? somaSaldo = itensOrdensCompra.Where(x => x.CodigoOrdemCompra == ordemCompra.CodigoOrdemCompra).Sum(x => x.QuantidadeSaldo.HasValue ? x.QuantidadeSaldo : x.Quantidade);
                decimal? somaQuantidade = itensOrdensCompra.Where(x => x.CodigoOrdemCompra == ordemCompra.CodigoOrdemCompra).Sum(x => x.Quantidade);

                if (somaSaldo == 0)
                {
                    ordemCompra.CodigoStatus = EStatusLancamento.AutorizadoGerouMovimentacao;
                }

                else if (somaSaldo < somaQuantidade)
                {
                    ordemCompra.CodigoStatus = EStatusLancamento.EmAndamento;
                }

                else if (somaSaldo == somaQuantidade)
                {
                    ordemCompra.CodigoStatus = EStatusLancamento.Aberto;
                }
                
                // The default statusForcado of 0 forces nothing; a positive value replaces the
                // computed status unless the order is EmAndamento, which is kept.
                if (statusForcado > 0 && ordemCompra.CodigoStatus != EStatusLancamento.EmAndamento)
                {
                    ordemCompra.CodigoStatus = statusForcado;
                }
                
                // Saved even when no branch changed the status.
                _contexto.Atualizar(ordemCompra);
            }
        }

        /// <summary>
        /// Stamps the receipt date and the note document number on each linked order and saves it;
        /// RemoverInformacoesFaturamentoOrdensCompra clears the same two fields.
        /// </summary>
        public void RegistrarDadosFaturamento(List<OrdemCompra> ordensCompraVinculadas, DateTime dataRecebimento, int numeroDocumento)
        {
            ordensCompraVinculadas.ForEach(x =>
            {
                x.DataRecebimento = dataRecebimento;
                x.NumeroDocumentoNotaEntrada = numeroDocumento;

                _contexto.Atualizar(x);
            });
        }

        /// <summary>
        /// Returns the item from the entry with the highest code that contains the material and
        /// whose note is AutorizadoGerouMovimentacao; null when no such entry exists.
        /// </summary>
        public NotaCompraItens ObterUltimaCompraMaterial(int codigoMaterial)
        {
            return (from notas in _contexto.NotasCompras
                    from itens in _contexto.NotaCompraItens
                    where notas.Codigo == itens.CodigoEntrada
                    where
                        itens.CodigoMaterial == codigoMaterial &&
                        notas.Status == Utilitarios.Enums.Faturamento.EStatusLancamento.AutorizadoGerouMovimentacao
                    orderby itens.CodigoEntrada descending
                    select itens
                    ).FirstOrDefault();
        }

        /// <summary>
        /// Builds one withheld-tax row per source record of the entry, numbered in sequence. Each
        /// row gets base, rate, amount and due date for INSS, ISSQN, IRRF, PIS, COFINS and CSLL
        /// plus the variation codes. Then the totals procedure runs once for the entry. The method
        /// shows message boxes; the form's name only decides whether the empty case is announced.
        /// </summary>
        public void GerarImpostosRetidos(Form formulario, int codigoLancamentoEntrada, DateTime dataEntrada, decimal valorTotal, int codigoUsuario)
        {
            try
            {
                var impostosRetidos = _contexto.BuscarTodosRegistros<DadosNotafiscalEntradaGerarRetencaoImposto>(x => x.CodigoEntrada == codigoLancamentoEntrada).ToList();

                // Nothing to generate: the warning appears only when called from the withheld-tax
                // form itself; other callers return silently.
                if (!impostosRetidos.Any())
                {
                    if (formulario.Name == "frm_NotaFiscal_Entrada_Imposto_Retido")
                    {
                        MessageBox.Show("NENHUMA INFORMAÇÃO DE RETENÇÃO A GERAR!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    
                    return;
                }

                MessageBox.Show("ATENÇÃO... DADOS DE RETENÇÕES DE IMPOSTOS SERÃO GERADOS AUTOMATICAMENTE!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Sequence number of the row: it is passed to the SQL that fetches
                // base-calculation data, used as the row's Codigo, then incremented in the
                // initializer, so both uses get the same value for a given row.
                int contador = 1;
                foreach (var impostoRetido in impostosRetidos)
                {
                    // Existing withheld data is looked up by entry code only, so the same first
                    // record is found on every pass. Its presence decides between insert and
                    // update, and its positive rates and amounts take precedence over the
                    // source's.
                    var impostoRetidoDados = _contexto.BuscarTodosRegistros<NotaCompraItensRetido>(x => x.CodigoEntrada.Equals(impostoRetido.CodigoEntrada)).FirstOrDefault();
                    decimal valorBaseCalculoCsllRetido = 0; decimal valorBaseCalculoInssRetido = 0; decimal valorBaseCalculoIssfRetido = 0;
                    decimal valorBaseCalculoIrrfRetido = 0; decimal valorBaseCalculoPisRetido = 0; decimal valorBaseCalculoCofinsRetido = 0;

                    // Base-calculation data for this row's sequence number, handed to the text
                    // rules below; it is null when the query returns no row.
                    DadosRegraImpostoRetidoNotaEntradaDto dadosRegrasCalculoValorBaseImpostoRetidoEntrada =
                        _contexto.ExecutarComando<DadosRegraImpostoRetidoNotaEntradaDto>(_notaCompraRepositorio.RetornarSqlBuscarRegrasCalculoValorBaseImpsotoRetidoNotaEntrada(codigoLancamentoEntrada, contador))
                        .FirstOrDefault();

                    // Each tax base is either evaluated from the source's text rule against the
                    // data fetched above or, without a rule, taken as total minus header discount
                    // minus item discount; for example, 1000 - 50 - 10 = 940.
                    if (!string.IsNullOrWhiteSpace(impostoRetido.DescricaoRegraBaseCalculoCsllRetido))
                    {
                        valorBaseCalculoCsllRetido = UtilitarioTexto.CalcularPorRegra(dadosRegrasCalculoValorBaseImpostoRetidoEntrada, impostoRetido.DescricaoRegraBaseCalculoCsllRetido);
                    }
                    else
                    {
                        valorBaseCalculoCsllRetido = impostoRetido.ValorTotal - impostoRetido.ValorDesconto - impostoRetido.ValorDescontoItem;
                    }

                    if (!string.IsNullOrWhiteSpace(impostoRetido.DescricaoRegraBaseCalculoInssRetido))
                    {
                        valorBaseCalculoInssRetido = UtilitarioTexto.CalcularPorRegra(dadosRegrasCalculoValorBaseImpostoRetidoEntrada, impostoRetido.DescricaoRegraBaseCalculoInssRetido);
                    }
                    else
                    {
                        valorBaseCalculoInssRetido = impostoRetido.ValorTotal - impostoRetido.ValorDesconto - impostoRetido.ValorDescontoItem;
                    }

                    if (!string.IsNullOrWhiteSpace(impostoRetido.DescricaoRegraBaseCalculoIssfRetido))
                    {
                        valorBaseCalculoIssfRetido = UtilitarioTexto.CalcularPorRegra(dadosRegrasCalculoValorBaseImpostoRetidoEntrada, impostoRetido.DescricaoRegraBaseCalculoIssfRetido);
                    }
                    else
                    {
                        valorBaseCalculoIssfRetido = impostoRetido.ValorTotal - impostoRetido.ValorDesconto - impostoRetido.ValorDescontoItem;
                    }

                    if (!string.IsNullOrWhiteSpace(impostoRetido.DescricaoRegraBaseCalculoIrrfRetido))
                    {
                        valorBaseCalculoIrrfRetido = UtilitarioTexto.CalcularPorRegra(dadosRegrasCalculoValorBaseImpostoRetidoEntrada, impostoRetido.DescricaoRegraBaseCalculoIrrfRetido);
                    }
                    else
                    {
                        valorBaseCalculoIrrfRetido = impostoRetido.ValorTotal - impostoRetido.ValorDesconto - impostoRetido.ValorDescontoItem;
                    }

                    if (!string.IsNullOrWhiteSpace(impostoRetido.DescricaoRegraBaseCalculoPisRetido))
                    {
                        valorBaseCalculoPisRetido = UtilitarioTexto.CalcularPorRegra(dadosRegrasCalculoValorBaseImpostoRetidoEntrada, impostoRetido.DescricaoRegraBaseCalculoPisRetido);
                    }
                    else
                    {
                        valorBaseCalculoPisRetido = impostoRetido.ValorTotal - impostoRetido.ValorDesconto - impostoRetido.ValorDescontoItem;
                    }

                    if (!string.IsNullOrWhiteSpace(impostoRetido.DescricaoRegraBaseCalculoCofinsRetido))
                    {
                        valorBaseCalculoCofinsRetido = UtilitarioTexto.CalcularPorRegra(dadosRegrasCalculoValorBaseImpostoRetidoEntrada, impostoRetido.DescricaoRegraBaseCalculoCofinsRetido);
                    }
                    else
                    {
                        valorBaseCalculoCofinsRetido = impostoRetido.ValorTotal - impostoRetido.ValorDesconto - impostoRetido.ValorDescontoItem;
                    }

                    // Cria a entidade com dados comuns
                    var entidade = new NotaCompraItensRetido
                    {
                        CodigoEntrada = codigoLancamentoEntrada,
                        Codigo = contador++,
                        CodigoNatureza = impostoRetido.CodigoCme,
                        CodigoUsuario = codigoUsuario,
                        CodigoUsuarioAtualizou = codigoUsuario,
                        DataAtualizacao = DateTime.Now,
                        DataCadastro = DateTime.Now,
                        ValorContabil = valorTotal,
                        NumeroFinalidadeRetencao = impostoRetido.NumeroFinalidadeRetencao,
                    };

                    entidade.ValorBaseCalculoInss = valorBaseCalculoInssRetido;
                    // Rate and amount per tax: a stored positive rate wins over the source rate,
                    // and ObterValorOuCalcular prefers a stored positive amount over base times
                    // rate.
                    entidade.AliquotaInss = impostoRetidoDados?.AliquotaInss > 0 ? impostoRetidoDados.AliquotaInss : impostoRetido.AliquotaInssRetido;
                    entidade.ValorInss = ObterValorOuCalcular(impostoRetidoDados?.ValorInss, valorBaseCalculoInssRetido, entidade.AliquotaInss);
                    // Each due date is worked out separately per tax type, since the due-date
                    // settings are keyed by tax name.
                    entidade.DataPagamentoInss = GerarNovoVencimento(codigoLancamentoEntrada, dataEntrada, ETipoImposto.INSS);
                    entidade.ValorBaseCalculoIssQn = valorBaseCalculoIssfRetido;
                    entidade.AliquotaIssQn = impostoRetidoDados?.AliquotaIssQn > 0 ? impostoRetidoDados.AliquotaIssQn : impostoRetido.AliquotaIssRetido;
                    entidade.ValorIssQn = ObterValorOuCalcular(impostoRetidoDados?.ValorIssQn, valorBaseCalculoIssfRetido, entidade.AliquotaIssQn);
                    entidade.DataPagamentoIssqn = GerarNovoVencimento(codigoLancamentoEntrada, dataEntrada, ETipoImposto.ISSQN);
                    entidade.ValorBaseCalculoIrrf = valorBaseCalculoIrrfRetido;
                    entidade.AliquotaIrrf = impostoRetidoDados?.AliquotaIrrf > 0 ? impostoRetidoDados.AliquotaIrrf : impostoRetido.AliquotaIrrfRetido;
                    entidade.ValorIrrf = ObterValorOuCalcular(impostoRetidoDados?.ValorIrrf, valorBaseCalculoIrrfRetido, entidade.AliquotaIrrf);
                    entidade.DataPagamentoIrrf = GerarNovoVencimento(codigoLancamentoEntrada, dataEntrada, ETipoImposto.IRRF);
                    entidade.ValorBaseCalculoPis = valorBaseCalculoPisRetido;
                    entidade.AliquotaPis = impostoRetidoDados?.AliquotaPis > 0 ? impostoRetidoDados.AliquotaPis : impostoRetido.AliquotaPisRetido;
                    entidade.ValorPis = ObterValorOuCalcular(impostoRetidoDados?.ValorPis, valorBaseCalculoPisRetido, entidade.AliquotaPis);
                    entidade.DataPagamentoPis = GerarNovoVencimento(codigoLancamentoEntrada, dataEntrada, ETipoImposto.PIS);
                    entidade.ValorBaseCalculoCofins = valorBaseCalculoCofinsRetido;
                    entidade.AliquotaCofins = impostoRetidoDados?.AliquotaCofins > 0 ? impostoRetidoDados.AliquotaCofins : impostoRetido.AliquotaCofinsRetido;
                    entidade.ValorCofins = ObterValorOuCalcular(impostoRetidoDados?.ValorCofins, valorBaseCalculoCofinsRetido, entidade.AliquotaCofins);
                    entidade.DataPagamentoCofins = GerarNovoVencimento(codigoLancamentoEntrada, dataEntrada, ETipoImposto.COFINS);
                    entidade.ValorBaseCalculoCsll = valorBaseCalculoCsllRetido;
                    entidade.AliquotaCsll = impostoRetidoDados?.AliquotaCsll > 0 ? impostoRetidoDados.AliquotaCsll : impostoRetido.AliquotaCsllRetido;
                    entidade.ValorCsll = ObterValorOuCalcular(impostoRetidoDados?.ValorCsll, valorBaseCalculoCsllRetido, entidade.AliquotaCsll);
                    entidade.DataPagamentoCsll = GerarNovoVencimento(codigoLancamentoEntrada, dataEntrada, ETipoImposto.CSLL);
                    // Sum of the PIS, COFINS and CSLL amounts only.
                    entidade.ValorTotalPisCofinsCssl = entidade.ValorPis + entidade.ValorCofins + entidade.ValorCsll;

                    // Variation looked up by the source's CodigoFornecedor, CodigoCarteira and
                    // CodigoFormaPagamento; it may be null.
                    ImpostoVariacao impostoVariacao = new ImpostoVariacaoServico(RepositorioBaseEmpresarial.ObterInstancia)
                                                        .ObterImpostoVariacao(
                                                            impostoRetido.CodigoFornecedor,
                                                            impostoRetido.CodigoCarteira,
                                                            impostoRetido.CodigoFormaPagamento
                                                        );

                    // Per tax, the source's own variation code and value are used only when both
                    // are non-zero. Otherwise the looked-up variation supplies code and value, and
                    // with neither the fields keep their defaults. The same looked-up variation
                    // fills all four taxes.
                    if (impostoRetido.CodigoImpostoRetidoIRRF != 0 && impostoRetido.ValorVariacaoIRRF != 0)
                    {
                        entidade.CodigoImpostoRetidoIRRF = impostoRetido.CodigoImpostoRetidoIRRF;
                        entidade.ValorVariacaoIRRF = impostoRetido.ValorVariacaoIRRF;
                    }
                    else if (impostoVariacao != null)
                    {
                        entidade.CodigoImpostoRetidoIRRF = impostoVariacao.Codigo;
                        entidade.ValorVariacaoIRRF = impostoVariacao.ValorVariacaoImposto;
                    }

                    if (impostoRetido.CodigoImpostoRetidoPIS != 0 && impostoRetido.ValorVariacaoPIS != 0)
                    {
                        entidade.CodigoImpostoRetidoPIS = impostoRetido.CodigoImpostoRetidoPIS;
                        entidade.ValorVariacaoPIS = impostoRetido.ValorVariacaoPIS;
                    }
                    else if (impostoVariacao != null)
                    {
                        entidade.CodigoImpostoRetidoPIS = impostoVariacao.Codigo;
                        entidade.ValorVariacaoPIS = impostoVariacao.ValorVariacaoImposto;
                    }

                    if (impostoRetido.CodigoImpostoRetidoCofins != 0 && impostoRetido.ValorVariacaoCofins != 0)
                    {
                        entidade.CodigoImpostoRetidoCofins = impostoRetido.CodigoImpostoRetidoCofins;
                        entidade.ValorVariacaoCofins = impostoRetido.ValorVariacaoCofins;
                    }
                    else if (impostoVariacao != null)
                    {
                        entidade.CodigoImpostoRetidoCofins = impostoVariacao.Codigo;
                        entidade.ValorVariacaoCofins = impostoVariacao.ValorVariacaoImposto;
                    }

                    if (impostoRetido.CodigoImpostoRetidoCSLL != 0 && impostoRetido.ValorVariacaoCSLL != 0)
                    {
                        entidade.CodigoImpostoRetidoCSLL = impostoRetido.CodigoImpostoRetidoCSLL;
                        entidade.ValorVariacaoCSLL = impostoRetido.ValorVariacaoCSLL;
                    }
                    else if (impostoVariacao != null)
                    {
                        entidade.CodigoImpostoRetidoCSLL = impostoVariacao.Codigo;
                        entidade.ValorVariacaoCSLL = impostoVariacao.ValorVariacaoImposto;
                    }

                    // No stored withheld data for the entry means the row is new.
                    if (impostoRetidoDados == null)
                    {
                        _contexto.Inserir(entidade);
                    }
                    else
                    {
                        _contexto.Atualizar(entidade);
                    }
                }

                // The totals procedure runs once, after all rows are written, with the entry code
                // interpolated into the command text.
                _contexto.ExecutarComando($"EXEC SP_TOTAL_COMPRAS_NOTAFISCAL_ENTRADA {codigoLancamentoEntrada}");
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message is prefixed with the
                // operation name.
                throw new Exception("Erro ao gerar Impostos Retidos: " + ex.Message, ex.InnerException);
            }            
        }

        /// <summary>
        /// Due date for one withheld tax. It starts from the entry date and may move to the note's
        /// emission date plus the payment form's interval days. If a due day is configured, it then
        /// moves to that day via GerarDataVencimentoImpostoRetido. Throws InvalidOperationException
        /// when the note is missing.
        /// </summary>
        private DateTime GerarNovoVencimento(int codigoLancamentoEntrada, DateTime dataEntrada, ETipoImposto tipoImposto)
        {
            var notaCompra = _notaCompraRepositorio.ObterNotaFiscalEntrada(codigoLancamentoEntrada) ?? throw new InvalidOperationException("Nota de compra não encontrada.");

            // Settings must match the note's supplier, CodigoCarteira and payment form, the tax
            // name produced by the enum's ToString, and this instance's company. Missing settings
            // leave both numbers at 0, so the entry date is returned unchanged.
            var dadosNotaCompraGerarCp = _contexto.BuscarTodosRegistros<DadosConfiguracaoImpostoRetidoGerarCp>(x => x.CodigoEntidade == notaCompra.CodigoFornecedor && x.CodigoCarteira == notaCompra.CodigoCarteira && x.CodigoFormaPagamento == notaCompra.CodigoFormaPagamento && x.DescricaoTipoImpostoRetido == tipoImposto.ToString() && x.CodigoEmpresa == _codigoEmpresa).FirstOrDefault();

            var numeroDiaVencimento = dadosNotaCompraGerarCp?.NumeroDiaVencimento ?? 0;
            var numeroCalculoVencimento = dadosNotaCompraGerarCp?.NumeroCalculoVencimento ?? 0;
            var dataVencimentoImposto = dataEntrada;

            // Calculation mode 1 uses the first interval of the payment form; without an emission
            // date or an interval the entry date stays.
            if (numeroCalculoVencimento == 1)
            {
                var entidadeIntevaloFormaPagamento = _contexto.BuscarTodosRegistros<IntervaloFormaPagamento>(x => x.CodigoFormaPagamento == notaCompra.CodigoFormaPagamento).FirstOrDefault();
                if (notaCompra.DataEmissao != null && entidadeIntevaloFormaPagamento != null)
                {
                    // Example: an interval of 30 days gives a base date 30 days after emission.
                    dataVencimentoImposto = notaCompra.DataEmissao.Value.AddDays(entidadeIntevaloFormaPagamento.Dias);
                }
            }

            // A due day of zero or less means no fixed day, so the base date is returned as is.
            if (numeroDiaVencimento <= 0)
            {
                return dataVencimentoImposto;
            }

            return GerarDataVencimentoImpostoRetido(numeroDiaVencimento, dataVencimentoImposto);
        }

        /// <summary>
        /// Computes the sale value and the minimum sale value without a rule by running the shared
        /// calculator twice with identical inputs except the profit percentage. Profit percentages
        /// come from the material's subgroup when positive, otherwise from the material when
        /// positive, otherwise from the markup configuration. In that last case the minimum takes
        /// the same LucroEstimado as the regular value.
        /// </summary>
        private void CalcularSemRegraMarkup(int codigoMaterial, NotaCompraItem notaCompraItem, decimal valorCusto, out decimal valorCalculado, out decimal valorMinimoCalculado)
        {
            decimal estimativaLucro;
            decimal estimativaLucroMinimo = 0;

            Material buscarMaterial = _buscaMaterialServico.BuscarMaterial(codigoMaterial);
            DadosMaterialLucroEstimado dadosMaterialLucroEstimado =
                _materialRepositorio.ObterDadosMaterialLucroEstimado(codigoMaterial);

            if (dadosMaterialLucroEstimado != null && dadosMaterialLucroEstimado.LucroEstimadoSubGrupo > 0)
            {
                estimativaLucro = dadosMaterialLucroEstimado.LucroEstimadoSubGrupo;
                estimativaLucroMinimo = dadosMaterialLucroEstimado.LucroMinimoEstimadoSubGrupo;
            }
            else if (dadosMaterialLucroEstimado != null && dadosMaterialLucroEstimado.LucroEstimado > 0)
            {
                estimativaLucro = dadosMaterialLucroEstimado.LucroEstimado;
                estimativaLucroMinimo = dadosMaterialLucroEstimado.LucroMinimoEstimado;
            }
            else
            {
                estimativaLucro = _configuracoesMarkup.LucroEstimado;
                estimativaLucroMinimo = _configuracoesMarkup.LucroEstimado;
            }

            // ICMS inputs come from the material, and PIS/COFINS rates from the note item, only
            // when the configuration enables them; otherwise they are zero. A null note item gives
            // zero PIS and COFINS.
            _dadosCalculoValorVenda.PercentualIcmsVenda =
                _configuracoesMarkup.UtilizaIcms ? buscarMaterial.AliquotaIcmsDentroUf : 0;

            _dadosCalculoValorVenda.PercentualReducaoIcms =
                _configuracoesMarkup.UtilizaIcms ? buscarMaterial.PercentualReducaoIcms : 0;

            _dadosCalculoValorVenda.PercentualPisVenda =
                _configuracoesMarkup.UtilizaPisCofins ? notaCompraItem?.AliquotaPis ?? 0 : 0;

            _dadosCalculoValorVenda.PercentualCofinsVenda =
                _configuracoesMarkup.UtilizaPisCofins ? notaCompraItem?.AliquotaCofins ?? 0 : 0;

            _dadosCalculoValorVenda.PercentualDespesasFixas = _configuracoesMarkup.PercentualDespesasFixas;
            _dadosCalculoValorVenda.ValorCusto = valorCusto;
            _dadosCalculoValorVenda.PercentualLucroEstimado = estimativaLucro;

            // The second run changes only the profit percentage, so the two results differ only by
            // the profit used.
            decimal calculoEstimativaLucro = _dadosCalculoValorVenda.CalcularValorVenda();

            _dadosCalculoValorVenda.PercentualLucroEstimado = estimativaLucroMinimo;
            decimal calculoEstimativaLucroMinimo = _dadosCalculoValorVenda.CalcularValorVenda();

            // Both results are rounded with the configured mode.
            valorCalculado = ArredondaValorMarkup(calculoEstimativaLucro, _configuracoesMarkup.ArredondamentoMarkup);
            valorMinimoCalculado = ArredondaValorMarkup(calculoEstimativaLucroMinimo, _configuracoesMarkup.ArredondamentoMarkup);
        }

        /// <summary>
        /// Rounds to 3, 2, 1 or 0 decimal places according to the command; any other command
        /// returns the value unchanged. Math.Round on decimals uses banker's rounding by default,
        /// so 2.345 at two places gives 2.34 and 2.355 gives 2.36.
        /// </summary>
        private decimal ArredondaValorMarkup(decimal valor, ComandoArredondamentoValor comando)
        {
            switch (comando)
            {
                case ComandoArredondamentoValor.ValorTerceiraCasaDecimal:
                    valor = Math.Round(valor, 3);
                    break;

                case ComandoArredondamentoValor.ValorSegundaCasaDecimal:
                    valor = Math.Round(valor, 2);
                    break;

                case ComandoArredondamentoValor.ValorPrimeiraCasaDecimal:
                    valor = Math.Round(valor, 1);
                    break;

                case ComandoArredondamentoValor.ValorReal:
                    valor = Math.Round(valor, 0);
                    break;
            }

            return valor;
        }

        /// <summary>
        /// Distributes each note item's quantity across the order items of the same material and
        /// records a link per consumption. Order items are sorted by material and then by current
        /// balance, falling back to quantity, so smaller balances are consumed first. Example: a
        /// note quantity of 12 against balances 5 and 10 consumes 5 (balance 0, 7 left), then 7
        /// (balance 3, nothing left).
        /// </summary>
        private void ConsumirItensOrdemCompra(List<NotaCompraItens> notaCompraItens, List<OrdemCompraItem> ordensCompraItens, bool importacaoParcialForcada)
        {
            notaCompraItens = notaCompraItens
                .OrderBy(x => x.CodigoMaterial)
                .ToList();

            ordensCompraItens = ordensCompraItens
               .OrderBy(x => x.CodigoMaterial)
               .ThenBy(x => x.QuantidadeSaldo.HasValue ? x.QuantidadeSaldo : x.Quantidade)
               .ToList();

            foreach (NotaCompraItens itemNota in notaCompraItens)
            {
                // Remaining quantities of this note item; each consumption lowers these locals,
                // while the note item keeps its own quantities.
                decimal? quantidade = itemNota.Quantidade;
                decimal? quantidadeConvertida = itemNota.QuantidadeConvertida;

                foreach (OrdemCompraItem itemOrdem in ordensCompraItens)
                {
                    // Unless partial import is forced, an order not yet linked to any other entry
                    // is consumed in full for a matching material, without checking the note
                    // quantity, and the loop moves on. The remaining-quantity logic below applies
                    // only to forced imports or to orders already linked elsewhere.
                    if (!importacaoParcialForcada && !ExisteVinculoOutroLancamento(itemNota.CodigoEntrada, itemOrdem.CodigoOrdemCompra))
                    {
                        if (itemNota.CodigoMaterial == itemOrdem.CodigoMaterial)
                        {
                            VincularOrdemCompraSemValidarSaldo(itemOrdem, itemNota);
                        }
                        continue;
                    }

                    // Stops scanning further orders once this note item is fully distributed.
                    if (quantidade == 0)
                    {
                        break;
                    }

                    if (itemNota.CodigoMaterial == itemOrdem.CodigoMaterial)
                    {
                        // A null or zero balance is reloaded from ObterSaldoItemOrdem: normally
                        // the full quantity, otherwise the manual quantity, or 0 when the item is
                        // not in the manual list.
                        if (itemOrdem.QuantidadeSaldo == null || itemOrdem.QuantidadeSaldo == 0)
                        {
                            itemOrdem.QuantidadeSaldo = ObterSaldoItemOrdem(itemOrdem) ?? 0;
                        }

                        // Items still at zero after the reload are skipped with no link.
                        if (itemOrdem.QuantidadeSaldo != 0)
                        {
                            if (itemOrdem.QuantidadeSaldoConvertida == null)
                            {
                                itemOrdem.QuantidadeSaldoConvertida = itemOrdem.QuantidadeConvertida;
                            }

                            // With a manual selection active, only listed items are consumed; an
                            // empty list lets every matching item through.
                            if (_dadosImportacaoManualParcial.Count <= 0 || _dadosImportacaoManualParcial.Any(x => x.CodigoId == itemOrdem.CodigoId))
                            {
                                decimal? quantidadeSaldo = 0;

                                // A note item with no unit borrows the order item's unit and gets
                                // its converted quantity recomputed and saved; for example,
                                // quantity 3 with factor 12 gives 36.
                                if (itemNota.CodigoUnidadeConversao == null)
                                {
                                    if (itemOrdem.CodigoUnidadeConversao != null)
                                    {
                                        itemNota.CodigoUnidadeConversao = itemOrdem.CodigoUnidadeConversao;
                                        itemNota.QuantidadeConvertida = itemNota.Quantidade * BuscarFatorConversao(itemNota.CodigoUnidadeConversao);
                                        _contexto.Atualizar(itemNota);
                                    }
                                }

                                // When both items have a unit or neither has one, plain quantities
                                // are compared and the converted balances are adjusted alongside.
                                // When only one side has a unit, the note's converted quantity is
                                // compared against the order's plain balance.
                                if (itemNota.CodigoUnidadeConversao == null && itemOrdem.CodigoUnidadeConversao == null
                                    || itemNota.CodigoUnidadeConversao != null && itemOrdem.CodigoUnidadeConversao != null
                                    || itemNota.CodigoUnidadeConversao > 0 && itemOrdem.CodigoUnidadeConversao > 0)
                                {
                                    // The note needs more than this order holds: the whole balance
                                    // is consumed and the rest carries over to the next order
                                    // item.
                                    if (quantidade > itemOrdem.QuantidadeSaldo)
                                    {
                                        quantidade -= itemOrdem.QuantidadeSaldo;
                                        quantidadeSaldo = itemOrdem.QuantidadeSaldo;

                                        // Without a manual selection, the balance drops to zero.
                                        // With one, the balance becomes quantity minus what was
                                        // consumed here and the item's manual entry is removed,
                                        // which may empty the list and switch later items to the
                                        // non-manual rules.
                                        if (_dadosImportacaoManualParcial.Count == 0)
                                        {
                                            itemOrdem.QuantidadeSaldo = 0;
                                        }
                                        else
                                        {
                                            // Example: ordered 10, manual balance 4, note
                                            // remaining 6; 4 is consumed, 2 carries on, and the
                                            // balance becomes 10 - 4 = 6.
                                            itemOrdem.QuantidadeSaldo = itemOrdem.Quantidade - quantidadeSaldo;
                                            _dadosImportacaoManualParcial.RemoveAll(x => x.CodigoId == itemOrdem.CodigoId);
                                        }

                                        quantidadeConvertida -= itemOrdem.QuantidadeSaldoConvertida;
                                        itemOrdem.QuantidadeSaldoConvertida = 0;
                                    }
                                    else if (quantidade <= itemOrdem.QuantidadeSaldo)
                                    {
                                        // The order covers the rest: its balance drops by the
                                        // remaining quantity and the note item is finished.
                                        itemOrdem.QuantidadeSaldo -= quantidade;
                                        quantidadeSaldo = quantidade;
                                        quantidade = 0;
                                        // The converted balance drops by the converted note
                                        // quantity still remaining.
                                        itemOrdem.QuantidadeSaldoConvertida -= quantidadeConvertida;
                                        quantidadeConvertida = 0;
                                    }
                                }
                                else
                                {
                                    // Mixed units: the converted note quantity is drawn against
                                    // the order's balance, consuming either the whole balance or
                                    // the remaining converted quantity.
                                    if (quantidadeConvertida >= itemOrdem.QuantidadeSaldo)
                                    {
                                        quantidadeConvertida -= itemOrdem.QuantidadeSaldo;
                                        quantidadeSaldo = itemOrdem.QuantidadeSaldo;
                                        itemOrdem.QuantidadeSaldo = 0;
                                    }
                                    else if (quantidadeConvertida < itemOrdem.QuantidadeSaldo)
                                    {
                                        itemOrdem.QuantidadeSaldo -= quantidadeConvertida;
                                        quantidadeSaldo = quantidadeConvertida;
                                        quantidadeConvertida = 0;
                                    }
                                }

                                // The link stores the amount consumed here, and the order item
                                // with its new balances is saved.
                                CriarVinculoConsumoItemOrdemCompraEmNotaCompra(itemOrdem, itemNota, quantidadeSaldo);
                                _contexto.Atualizar(itemOrdem);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Starting balance for an order item: its full quantity when no manual selection exists,
        /// otherwise the manual quantity for its CodigoId, or null when it is not listed.
        /// </summary>
        private decimal? ObterSaldoItemOrdem(OrdemCompraItem itemOrdem)
        {
            if (_dadosImportacaoManualParcial.Count == 0)
            {
                return itemOrdem.Quantidade;
            }

            return _dadosImportacaoManualParcial.FirstOrDefault(x => x.CodigoId == itemOrdem.CodigoId)?.QuantidadeParaConsumir;
        }

        /// <summary>
        /// True when some link from a different entry already references the order; links from the
        /// current entry are ignored.
        /// </summary>
        private bool ExisteVinculoOutroLancamento(int codigoNotaEntrada, int codigoOrdemCompra)
        {
            return _contexto.BuscarTodosRegistros<OrdemCompraItemNotaFiscalEntrada>(x => x.CodigoLancamentoEntrada != codigoNotaEntrada).Where(x => x.CodigoOrdemCompra == codigoOrdemCompra).Any();
        }

        /// <summary>
        /// Persists unit codes and converted quantities for the note's items and the orders' items.
        /// A missing unit is taken from the material-supplier record, and a converted quantity not
        /// above zero becomes quantity times the unit's factor. Without a unit the factor is 0, so
        /// the converted quantity is 0.
        /// </summary>
        private void DefinirDadosConversaoUnidade(int codigoNotaCompra, List<int> listaOrdensCompra)
        {
            List<NotaCompraItens> itensNotaCompra = _contexto.BuscarTodosRegistros<NotaCompraItens>(x => x.CodigoEntrada == codigoNotaCompra).ToList();
            List<OrdemCompraItem> itensOrdemCompra = _contexto.BuscarTodosRegistros<OrdemCompraItem>(x => listaOrdensCompra.Contains(x.CodigoOrdemCompra)).ToList();

            // Units are filled before quantities, because the quantity step reads the unit code
            // just assigned.
            itensNotaCompra.ForEach(x => x.CodigoUnidadeConversao = x.CodigoUnidadeConversao ?? BuscarCodigoFatorConversaoNotaCompra(codigoNotaCompra, x));
            itensNotaCompra.ForEach(x => x.QuantidadeConvertida = x.QuantidadeConvertida > 0 ? x.QuantidadeConvertida : x.Quantidade * BuscarFatorConversao(x.CodigoUnidadeConversao));

            itensOrdemCompra.ForEach(x => x.CodigoUnidadeConversao = x.CodigoUnidadeConversao ?? BuscarCodigoFatorConversaoOrdemCompra(codigoNotaCompra, x));
            itensOrdemCompra.ForEach(x => x.QuantidadeConvertida = x.QuantidadeConvertida > 0 ? x.QuantidadeConvertida : x.Quantidade * BuscarFatorConversao(x.CodigoUnidadeConversao));

            itensNotaCompra.ForEach(x => _contexto.Atualizar(x));
            itensOrdemCompra.ForEach(x => _contexto.Atualizar(x));
        }

        /// <summary>
        /// Conversion factor of a unit code; null gives 0, and a code with no matching unit also
        /// yields 0 through FirstOrDefault.
        /// </summary>
        private decimal BuscarFatorConversao(int? codigoUnidadeConversao)
        {
            if (codigoUnidadeConversao == null)
            {
                return 0;
            }
            return _contexto.BuscarTodosRegistros<MaterialUnidade>(x => x.Codigo == codigoUnidadeConversao).Select(y => y.FatorConversao).FirstOrDefault();
        }

        /// <summary>
        /// Unit code for an order item: its own code when set, otherwise the unit registered for
        /// the material and the note's CodigoEntidade, or the default when no such record exists.
        /// The note is read again on every call and must exist.
        /// </summary>
        private int? BuscarCodigoFatorConversaoOrdemCompra(int codigoLancamentoNotaEntrada, OrdemCompraItem ordemCompraItem)
        {
            NotaCompra notaCompra = _contexto.BuscarTodosRegistros<NotaCompra>(x => x.Codigo == codigoLancamentoNotaEntrada).FirstOrDefault();

            return ordemCompraItem.CodigoUnidadeConversao ?? _contexto.BuscarTodosRegistros<MaterialFornecedor>(x =>
                       x.CodigoMaterial == ordemCompraItem.CodigoMaterial && x.CodigoFornecedor == notaCompra.CodigoEntidade
                   ).Select(y => y.CodigoUnidadeConversao).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup for a note item, matching the note's CodigoEntidade against the
        /// material-supplier records.
        /// </summary>
        private int? BuscarCodigoFatorConversaoNotaCompra(int codigoLancamentoNotaEntrada, NotaCompraItens ordemCompraItem)
        {
            NotaCompra notaCompra = _contexto.BuscarTodosRegistros<NotaCompra>(x => x.Codigo == codigoLancamentoNotaEntrada).FirstOrDefault();

            return ordemCompraItem.CodigoUnidadeConversao ?? _contexto.BuscarTodosRegistros<MaterialFornecedor>(x =>
                       x.CodigoMaterial == ordemCompraItem.CodigoMaterial && x.CodigoFornecedor == notaCompra.CodigoEntidade
                   ).Select(y => y.CodigoUnidadeConversao).FirstOrDefault();
        }

        /// <summary>
        /// Consumes the whole ordered quantity regardless of how much the note item holds: both
        /// balances go to zero, the item is saved, and a link with the full quantity is created.
        /// </summary>
        private void VincularOrdemCompraSemValidarSaldo(OrdemCompraItem itemOrdem, NotaCompraItens itemNota)
        {
            decimal? quantidadeConsumida = itemOrdem.Quantidade;

            itemOrdem.QuantidadeSaldo = 0;
            itemOrdem.QuantidadeSaldoConvertida = 0;

            _contexto.Atualizar(itemOrdem);
            CriarVinculoConsumoItemOrdemCompraEmNotaCompra(itemOrdem, itemNota, quantidadeConsumida);
        }

        /// <summary>
        /// Inserts a link with the consumed quantity, treating null as 0, and its converted value
        /// using the note item's unit factor; for example, 7 consumed at factor 12 records 84.
        /// CodigoItem is read again from the stored order item by CodigoId, so that item must exist
        /// in the store.
        /// </summary>
        private void CriarVinculoConsumoItemOrdemCompraEmNotaCompra(OrdemCompraItem itemOrdem, NotaCompraItens itemNota, decimal? saldoConsumido)
        {
            OrdemCompraItemNotaFiscalEntrada vinculo = new OrdemCompraItemNotaFiscalEntrada()
            {
                CodigoOrdemCompra = itemOrdem.CodigoOrdemCompra,
                CodigoLancamentoEntrada = itemNota.CodigoEntrada,
                CodigoMaterial = itemOrdem.CodigoMaterial,
                NumeroQuantidadeFaturada = saldoConsumido ?? 0,
                CodigoItem = _contexto.BuscarTodosRegistros<OrdemCompraItem>(x => x.CodigoId == itemOrdem.CodigoId).FirstOrDefault().CodigoItem,
                NumeroQuantidadeFaturadaConvertida = (saldoConsumido ?? 0) * BuscarFatorConversao(itemNota.CodigoUnidadeConversao)
            };

            _contexto.Inserir(vinculo);
        }

        /// <summary>
        /// Adds each of this note's linked invoiced quantities back to the matching order item, by
        /// order and item code, then zeroes the link. The links are kept and deleted later by
        /// RemoverVinculosNotaCompraComOrdemCompra, and both records are saved for each link.
        /// </summary>
        private void EstornarSaldosItensNotaCompra(int codigoNotaEntrada, List<OrdemCompraItemNotaFiscalEntrada> vinculosOrdemCompra, List<OrdemCompraItem> ordemCompraItens)
        {
            ordemCompraItens = ordemCompraItens
                .OrderBy(x => x.CodigoMaterial)
                .ThenBy(x => x.QuantidadeSaldo.HasValue ? x.QuantidadeSaldo : x.Quantidade)
                .ToList();

            foreach (OrdemCompraItem ordemItens in ordemCompraItens)
            {
                foreach (OrdemCompraItemNotaFiscalEntrada vinculoOrdemCompraEntrada in vinculosOrdemCompra.Where(x =>
                    x.CodigoOrdemCompra == ordemItens.CodigoOrdemCompra &&
                    x.CodigoItem == ordemItens.CodigoItem &&
                    x.CodigoLancamentoEntrada == codigoNotaEntrada
                    ).ToList())
                {
                    ordemItens.QuantidadeSaldo += vinculoOrdemCompraEntrada.NumeroQuantidadeFaturada;
                    ordemItens.QuantidadeSaldoConvertida += vinculoOrdemCompraEntrada.NumeroQuantidadeFaturadaConvertida;

                    vinculoOrdemCompraEntrada.NumeroQuantidadeFaturada = 0;
                    vinculoOrdemCompraEntrada.NumeroQuantidadeFaturadaConvertida = 0;

                    _contexto.Atualizar(ordemItens);
                    _contexto.Atualizar(vinculoOrdemCompraEntrada);
                }
            }
        }

        /// <summary>
        /// Recomputes the statuses of every order linked to the note without forcing, clears
        /// receipt data and balances of orders that end up Aberto, and finally deletes the links.
        /// Statuses are set before clearing because the clearing step selects orders by the Aberto
        /// status.
        /// </summary>
        private void RemoverVinculosNotaCompraComOrdemCompra(int codigoNotaEntrada)
        {
            List<OrdemCompraItemNotaFiscalEntrada> vinculosOrdemCompraNotaEntrada =
                (from x in _contexto.BuscarTodosRegistros<OrdemCompraItemNotaFiscalEntrada>(x => x.CodigoLancamentoEntrada == codigoNotaEntrada)
                 select x).ToList();

            List<int> listaCodigosOrdensCompra = vinculosOrdemCompraNotaEntrada.Select(x => x.CodigoOrdemCompra).Distinct().ToList();
            List<OrdemCompra> ordensCompra = _contexto.BuscarTodosRegistros<OrdemCompra>(x =>
                listaCodigosOrdensCompra.Contains(x.CodigoOrdemCompra)).ToList();

            AtualizarStatusConformeSaldoOrdemCompra(ordensCompra);
            RemoverInformacoesFaturamentoOrdensCompra(listaCodigosOrdensCompra);

            // Links are deleted last, once the order codes have been taken from them.
            vinculosOrdemCompraNotaEntrada.ForEach(x => _contexto.Deletar(x));
        }

        private void RemoverInformacoesFaturamentoOrdensCompra(List<int> listaCodigosOrdensCompra)
        {
            // Only orders whose status reads as Aberto are cleared; partly consumed or closed
            // orders keep their receipt date and document number.
            foreach (OrdemCompra ordemCompra in _contexto.BuscarTodosRegistros<OrdemCompra>(x => listaCodigosOrdensCompra.Contains(x.CodigoOrdemCompra)).Where(y => y.CodigoStatus == EStatusLancamento.Aberto).ToList())
            {
                ordemCompra.DataRecebimento = null;
                ordemCompra.NumeroDocumentoNotaEntrada = null;

                _contexto.Atualizar(ordemCompra);
                RedefinirSaldosItensOrdemCompra(ordemCompra.CodigoOrdemCompra);
            }
        }

        /// <summary>
        /// Resets balances to null rather than zero; a null balance counts as the full quantity in
        /// the status sums and makes consumption reload the balance from ObterSaldoItemOrdem.
        /// </summary>
        private void RedefinirSaldosItensOrdemCompra(int codigoOrdemCompra)
        {
            List<OrdemCompraItem> ordemCompraItens = _contexto.BuscarTodosRegistros<OrdemCompraItem>(x => x.CodigoOrdemCompra == codigoOrdemCompra).ToList();

            ordemCompraItens.ForEach(x =>
            {
                x.QuantidadeSaldo = x.QuantidadeSaldoConvertida = null;
            });

            ordemCompraItens.ForEach(x => _contexto.Atualizar(x));
        }

        /// <summary>
        /// Items of the given orders; an empty code list returns an empty list.
        /// </summary>
        public List<OrdemCompraItem> BuscarItensOrdensCompra(List<int> listaCodigosOrdensCompra)
        {
            return _contexto.BuscarTodosRegistros<OrdemCompraItem>(x => listaCodigosOrdensCompra.Contains(x.CodigoOrdemCompra)).ToList();
        }

        /// <summary>
        /// True when any serial number received in this entry appears on an item of an output note
        /// whose status is not LancadoSemMovimentoFisico.
        /// </summary>
        public bool BuscaRelacaoDeEntradaComVendaPorNumeroSerie(int codigoEntrada)
        {
            var notaFiscal = _contexto.NotasSaida;
            var notaFiscalItemNumeroSerie = _contexto.NotaFiscalItemNumerosSerie;

            // Joins output notes to their serial-number items and counts the rows whose serial
            // also appears among this entry's received serials.
            long totalVendaNumeroSerie = notaFiscal
                .Join(notaFiscalItemNumeroSerie,
                    nota => nota.Codigo,
                    itensNota => itensNota.CodigoLancamento,
                    (nota, itensNota) => new { nota, itensNota })
                .Where(x => x.nota.Status != EStatusLancamento.LancadoSemMovimentoFisico &&
                    _contexto.NotaFiscalEntradaItensNumeroSeries
                        .Where(y => y.CodigoEntrada == codigoEntrada)
                        .Any(a => a.DescricaoNumeroSerie == x.itensNota.DescricaoNumeroSerie)).Count();

            return totalVendaNumeroSerie > 0;
        }

        /// <summary>
        /// Null when no note has this code.
        /// </summary>
        public NotaCompra ObterNotaCompra(int codigoNotaCompra)
        {
            return _contexto.BuscarTodosRegistros<NotaCompra>(x => x.Codigo == codigoNotaCompra).FirstOrDefault();
        }

        /// <summary>
        /// Moves a due date to the given day. When the base date is at or before the database
        /// server's current time, time of day included, the day is placed in the next month;
        /// otherwise the same month is kept. Example: day 20 with a past base date in month 3 gives
        /// day 20 of month 4. A day that does not exist in the target month makes the DateTime
        /// constructor throw, and that error is rewrapped with a prefixed message.
        /// </summary>
        private DateTime GerarDataVencimentoImpostoRetido(int diaVencimento, DateTime dataVencimento)
        {
            try
            {
                // Current time comes from the database server, so the comparison follows the
                // server clock rather than the local one.
                var dataAtual = _contexto.ExecutarComando<DateTime>("SELECT GETDATE() AS t1").First();

                if (dataVencimento <= dataAtual)
                {
                    if (dataVencimento.Month < 12)
                    {
                        // December has no following month in the same year, so it rolls to month 1
                        // of the next year.
                        return new DateTime(dataVencimento.Year, dataVencimento.Month + 1, diaVencimento);
                    }
                    else
                    {
                        return new DateTime(dataVencimento.Year + 1, 1, diaVencimento);
                    }
                }

                return new DateTime(dataVencimento.Year, dataVencimento.Month, diaVencimento);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao gerar data de vencimento: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Uses the stored amount when it is above zero; a null or non-positive amount falls back
        /// to base * rate / 100, for example 500 * 5 / 100 = 25.
        /// </summary>
        private decimal ObterValorOuCalcular(decimal? valor, decimal baseCalculo, decimal aliquota)
        {
            return valor > 0 ? valor.Value : baseCalculo * aliquota / 100;
        }
    }
}
