/*
 * Generates transfer notes from a budget and keeps purchase orders in step with the entry notes
 * that consume them. Transfer generation loads one budget and splits its auto-transfer items into
 * one in-memory copy per origin branch. It resolves the transfer document type, the billing
 * configuration and the series once, then inserts a header and its items per copy in parallel,
 * with each database call locked on the shared context. On the purchase-order side,
 * ConsumirOrdensCompraEmNotas either consumes order balances greedily into link rows or, for a
 * cancelled note, restores balances, recalculates order statuses and deletes the links. Quantities
 * from a manual partial import are kept in an instance-level list that the consumption loop
 * drains. The remaining public methods recalculate FUST/FUNTTEL, apportion complementary costs,
 * adjust apportioned discounts and run hand-built SQL updates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LinqToDB;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade.Enumeradores;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Negocios.Contabilidade;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Estoque;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas.Enum;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.PDV;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Utilitarios.Extensions;
using Newtonsoft.Json;
using Tabelas = Mivorio.Empresarial.BD.Tabelas;
using MaterialRepositorio = Mivorio.Empresarial.Repositorio.Materiais.MaterialRepositorio;

namespace Mivorio.Empresarial.Negocios.Faturamento.Outras_Notas
{
    using Orcamento = Mivorio.Empresarial.BD.Tabelas.Orcamento;

    /// <summary>
    /// Every method works through the single database context held by the instance. All
    /// repositories are built over the same IRepositorioBase given to the constructor.
    /// </summary>
    public class OutrasNotasServico
    {
        /// <summary>
        /// Used for all direct queries, inserts and updates. During transfer generation it is also
        /// the lock object that serializes database access across parallel iterations.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        private readonly OutrasNotasRepositorio _outrasNotasRepositorio;
        private readonly PdvRepositorio _pdvRepositorio;
        private readonly MaterialRepositorio _materialRepositorio;
        private readonly FaturamentoRepositorio _faturamentoRepositorio;
        private readonly EstoqueRepositorio _estoqueRepositorio;
        private readonly EmpresaRepositorio _empresaRepositorio;
        private readonly ContabilidadeRepositorio _contabilidadeRepositorio;
        private readonly BuscarOutrasNotasServico _buscarOutrasNotasServico;
        private readonly BuscaMaterialServico _buscarMaterialServico;
        /// <summary>
        /// Filled by AjustarConsumoItensOrdemCompra and drained entry by entry in
        /// ConsumirItensOrdemCompra. It lives as long as the instance, so entries not consumed by
        /// one call are still present in the next call on the same instance.
        /// </summary>
        private readonly List<DadosImportacaoManualParcial> _dadosImportacaoManualParcial;
        /// <summary>
        /// Used only by CalcularFUSTeFunttel to compute the new rates, bases and values for an
        /// item.
        /// </summary>
        private readonly FustFunttelServico _fustFunttelServico;

        /// <summary>
        /// Returns the ids of the inserted headers, one per origin-branch group whose data passes
        /// validation. It returns an empty list when the budget is missing or has no auto-transfer
        /// items, or when no transfer document type, billing configuration or series is found. For
        /// example, auto-transfer items picked up at points whose origin branches are 3 and 5 give
        /// two notes.
        /// </summary>
        public List<long> GerarAutomaticamenteNotaTransferenciaPorOrcamento(int codigoOrcamento)
        {
            var codigosNotasTransferencias = new List<long>();
            // Each returned budget is an independent copy of the same budget, carrying only the
            // items of one origin branch.
            var orcamentos = ObterOrcamentosParaTransferencia(codigoOrcamento);

            if (!orcamentos.Any())
                return codigosNotasTransferencias;

            // All copies share the header of the original budget, so company and branch can be
            // read from the first one.
            var orcamentoBase = orcamentos.First();
            var codigoEmpresa = orcamentoBase.CodigoEmpresa;
            var codigoFilial = orcamentoBase.CodigoFilial;

            // Realiza todos os dados básicos necessários!
            var tipoDocumento = BuscarTipoDocumentoParaTransferencia().FirstOrDefault();
            // If several document types are flagged for transfer, whichever one the query returns
            // first is used for every note.
            if (tipoDocumento is null)
                return codigosNotasTransferencias;

            // The configuration is looked up by the budget's company and branch, not by the branch
            // the goods come from.
            var configuracaoFaturamento = BuscarConfiguracaoFaturamento(codigoEmpresa, codigoFilial).FirstOrDefault();
            if (configuracaoFaturamento is null)
                return codigosNotasTransferencias;

            // The series comes from the document type first, then from the configuration's default
            // series, and finally from any active series of the company and branch.
            var serie = ObterSerie(codigoEmpresa, codigoFilial, tipoDocumento.CodigoSeriaNota, configuracaoFaturamento.CodigoSeriePadraoNf);
            if (serie is null)
                return codigosNotasTransferencias;

            // Realiza o processamento em paralelo para criar as notas de transferência
            var notasTransferenciasCriadas = ProcessarNotasTransferenciaEmParalelo(orcamentos, tipoDocumento, configuracaoFaturamento, serie);
            // The ids are copied into a plain list so callers receive a List<long> regardless of
            // how the parallel step collected them.
            codigosNotasTransferencias.AddRange(notasTransferenciasCriadas);
            
            return codigosNotasTransferencias;
        }

        /// <summary>
        /// Each budget copy is handled in its own Parallel.ForEach iteration. Building the header
        /// and item objects happens outside any lock. Every database call is wrapped in
        /// lock(_contexto), so only one iteration uses the context at a time. Iterations that fail
        /// validation, have no branch, or get a negative id simply return and add nothing.
        /// </summary>
        private List<long> ProcessarNotasTransferenciaEmParalelo(
            List<Orcamento> orcamentos,
            TipoDocumento tipoDocumento,
            Tabelas.Faturamento.Configuracoes.ConfiguracaoFaturamento configuracaoFaturamento,
            SerieNota serie)
        {
            // A ConcurrentBag is used because Add is called from several iterations at once. Its
            // enumeration order is not tied to the order of the input budgets.
            var codigosNotasTransferencias = new ConcurrentBag<long>();

            Parallel.ForEach(orcamentos, orcamento =>
            {
                // Realiza as validações sobre os dados necessários antes de criar a nota!
                if (!ValidarDadosObrigatoriosParaNotaTransferencia(orcamento))
                    return;

                // Realiza a busca a filial transferência antes de criar o cabecalho da nota!
                var codigoFilialTransferencia = Convert.ToInt32(orcamento.OrcamentoItens.First().PontoRetirada.CodigoFilialOrigemTransferencia);
                // Every item in this copy shares the same origin branch, because the copies were
                // grouped by that value. Reading it from the first item is therefore enough.
                Filial? filialTransferencia;

                // The branch query runs under the lock because the context is shared by all
                // iterations.
                lock (_contexto)
                    filialTransferencia = BuscarFilialTransferencia(codigoFilialTransferencia).FirstOrDefault();

                // If no branch matches the code, this budget produces no note and no id.
                if (filialTransferencia is null)
                    return;

                // Cria o cabecalho da nota de transferência!
                var notaTransferencia = GerarCabecalhoNotaTransferencia(
                    orcamento,
                    tipoDocumento,
                    configuracaoFaturamento,
                    serie,
                    filialTransferencia);

                // The header insert returns the generated id.
                long codigoNotaGerada;

                // Insert and id check happen under one lock. A negative id is treated as a failed
                // insert: the return leaves the lock and skips the items for this budget.
                lock (_contexto)
                {
                    codigoNotaGerada = _contexto.InserirERetornarId(notaTransferencia);
                    if(codigoNotaGerada < 0)
                        return;
                }

                // The id is recorded as soon as the header exists, before its items are built and
                // inserted.
                codigosNotasTransferencias.Add(codigoNotaGerada);

                // Cria todos os itens da nota de transferência a ser criada 
                var itensNotaTransferencia = ObterItensNotaTransferencia(
                    codigoNotaGerada,
                    orcamento,
                    tipoDocumento.CodigoCme);

                // Insere todos os itens da nota de transferência criada
                lock (_contexto)
                {
                    // All items of one note are inserted inside a single lock. This keeps another
                    // iteration's database calls from interleaving with them.
                    itensNotaTransferencia.ForEach(item => _contexto.Inserir(item));
                }
            });

            // The resulting order is whatever the bag yields, not the budget order.
            return codigosNotasTransferencias.ToList();
        }

        /// <summary>
        /// Checks the fields the header and item builders rely on. For example,
        /// GerarItemNotaTransferencia reads CodigoVendedor.Value, so a missing vendor would fail
        /// there. The listed codes must be positive and the issue date must be set.
        /// </summary>
        private bool ValidarDadosObrigatoriosParaNotaTransferencia(Orcamento orcamento)
        {

            var validacoes = new List<Func<bool>>
            {
                () => orcamento.OrcamentoItens.Any(),
                () => orcamento.CodigoVendedor.HasValue,
                () => { var codigo = orcamento.CodigoEntidade; return true; },
                () => orcamento.CodigoFilial > 0,
                () => orcamento.CodigoEmpresa > 0,
                () => orcamento.CodigoCarteira > 0,
                () => orcamento.CodigoFormaPagamento > 0,
                () => orcamento.DataEmissao.HasValue,
                () => { var dataEmissao = orcamento.DataCadastro; return true; },
                () => orcamento.CodigoFrete > 0
            };

            // All evaluates the checks in list order and stops at the first one that returns
            // false.
            return validacoes.All(validacao => validacao());
        }

        /// <summary>
        /// Item codes are positional and 1-based: a budget copy with three items produces items
        /// numbered 1, 2 and 3, all pointing to the same note id.
        /// </summary>
        private List<OutrasNotasItens> ObterItensNotaTransferencia(long codigoNota, Orcamento orcamento, int? codigoNaturezaTipoDocumento)
        {
            var itensNotaTransferencia = new List<OutrasNotasItens>();

            var itensNota = orcamento.OrcamentoItens
                .Select((item, index) => GerarItemNotaTransferencia(codigoNota, orcamento, item, index + 1, codigoNaturezaTipoDocumento))
                .ToList();

            itensNotaTransferencia.AddRange(itensNota);

            return itensNotaTransferencia;
        }

        /// <summary>
        /// The entity and branch come from the transfer branch, while the company, carrier, freight
        /// and work come from the budget. The document type's wallet and payment method win over
        /// the budget's whenever they are not null. The status is Aberto.
        /// </summary>
        private OutrasNotasEmitidas GerarCabecalhoNotaTransferencia(Orcamento orcamento, TipoDocumento tipoDocumento, Tabelas.Faturamento.Configuracoes.ConfiguracaoFaturamento configuracaoFaturamento, SerieNota serie, Filial filialTransferencia)
        {
            // Issue, posting and exit dates are built from year, month and day, so they hold
            // midnight of the current day. HoraSaida keeps the full current time.
            var notaTransferencia = new OutrasNotasEmitidas
            {
                CodigoTipoDocumento = tipoDocumento.Codigo,

                // Dados frente loja
                CodigoEntidade = filialTransferencia.CodigoEntidade, // Muda para pegar de qual filial está selecionada na Origem Transferência

                CodigoFilial = filialTransferencia.Codigo, // Muda para pegar de qual filial está selecionada na Origem Transferência
                CodigoEmpresa = orcamento.CodigoEmpresa,
                Status = EStatusLancamento.Aberto,

                CodigoSerieNota = $"{serie.Codigo}",
                CodigoSintegra = serie.CodigoSintegra,

                NumeroFinalidadeNfe = EOutrasNotasFinalidadeNfe.Normal,
                NumeroTipoNfe = EOutrasNotasTipoNfe.Normal,
                CodigoCarteira = tipoDocumento.CodigoCarteira ?? orcamento.CodigoCarteira,
                CodigoFormaPagamento = tipoDocumento.CodigoFormaPagamento ?? orcamento.CodigoFormaPagamento,

                DataEmissao = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                DataLancamento = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                DataSaida = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),

                HoraSaida = DateTime.Now,
                NumeroIndicadorPresenca = EOutrasNotasIndicadorPresenca
                    .OperacaoPresencial,
                NumeroDestinoOperacao = EOutrasNotasDestinoOperacao.OperacaoInterna,
                NumeroFinalidadeConsumo = EOutrasNotasFinalidadeConsumo.Nenhum,
                Especie = configuracaoFaturamento.DescricaoEspecie,
                Marca = configuracaoFaturamento.DescricaoMarca,
                CodigoTransportador = orcamento.CodigoTransportador,
                CodigoFrete = orcamento.CodigoFrete,
                CodigoObra = orcamento.CodigoObra,
                Observacao = $"Transferência gerada a partir do orçamento: {orcamento.Codigo}",
                
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                CodigoUsuario = orcamento.CodigoUsuario,
                CodigoUsuarioAtualizou = orcamento.CodigoUsuarioAtualizou
            };

            // The header is only built here; it is inserted by the caller under the lock.
            return notaTransferencia;
        }

        /// <summary>
        /// CodigoNota is narrowed from long to int. The CME comes from the document type when it
        /// has one; otherwise the budget item's CodigoCme must have a value. The vendor is taken
        /// from the budget header for every item.
        /// </summary>
        private OutrasNotasItens GerarItemNotaTransferencia(long codigoNota, Orcamento orcamento, Tabelas.Faturamento.Orcamento.OrcamentoItem item, int index, int? codigoNaturezaTipoDocumento)
        {
            var notaTransferenciaItem = new OutrasNotasItens
            {
                CodigoNota = (int)codigoNota,
                CodigoItem = index,
                CodigoProduto = item.CodigoMaterial,
                DescricaoMaterial = item.DescricaoMaterial,
                CodigoCme = codigoNaturezaTipoDocumento ?? item.CodigoCme.Value,
                Unidade = item.DescricaoUnidade,
                DescricaoCme = item.DescricaoCme,
                
                CodigoVendedor = orcamento.CodigoVendedor.Value,
                Quantidade = item.Quantidade,
                ValorUnitario = item.ValorUnitario,
                ValorTotal = item.ValorTotal,
                ValorDescontoItem = item.ValorDesconto,
                PercentualDesconto = item.PercentualDesconto,
                CodigoLote = item.CodigoLote,
                CodigoObra = item.CodigoObra,
                
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                CodigoUsuario = item.CodigoUsuario,
                CodigoUsuarioAtualizou = item.CodigoUsuarioAtualizou
            };

            // Quantities, prices, discounts, lot and work are copied unchanged from the budget
            // item.
            return notaTransferenciaItem;
        }

        /// <summary>
        /// A series id is used only when it is non-null and greater than zero. The by-id lookup
        /// also requires Ativo, so if the document type names an inactive series the result is null
        /// and the configuration or company fallbacks are not tried.
        /// </summary>
        private SerieNota? ObterSerie(int codigoEmpresa, int codigoFilial, int? numeroSerieTipoDocumento, int? numeroSerieConfiguracao)
        {
            if (numeroSerieTipoDocumento != null && numeroSerieTipoDocumento > 0)
                return BuscarNumeroSerie(numeroSerieTipoDocumento.Value).FirstOrDefault();

            if (numeroSerieConfiguracao != null && numeroSerieConfiguracao > 0)
                return BuscarNumeroSerie(numeroSerieConfiguracao.Value).FirstOrDefault();

            // Fallback used only when neither the document type nor the configuration supplies a
            // positive series id.
            return BuscarNumeroSerie(codigoEmpresa, codigoFilial).FirstOrDefault();
        }

        #region Consultas e métodos auxiliares

        /// <summary>
        /// Keeps only items whose pickup point exists and is flagged Sim for automatic transfer,
        /// then groups them by the pickup point's origin branch. For example, 4 items with two at
        /// branch 3, one at branch 5 and one not flagged give two copies holding 2 and 1 items. The
        /// unflagged item is left out of every copy.
        /// </summary>
        private List<Orcamento> ObterOrcamentosParaTransferencia(int codigoOrcamento)
        {
            var orcamento = BuscarOrcamento(codigoOrcamento).FirstOrDefault();
            // A missing budget or one without items yields an empty list, which makes the caller
            // return no ids.
            if (orcamento is null || !orcamento.OrcamentoItens.Any())
                return new List<Orcamento>();

            var itensTransferencia = orcamento.OrcamentoItens
                .Where(item => item.PontoRetirada != null && item.PontoRetirada.BoolTransferenciaAutomatica == ENaoSim.Sim)
                .GroupBy(item => item.PontoRetirada.CodigoFilialOrigemTransferencia);

            // No flagged items means there is nothing to transfer.
            if (itensTransferencia.Any() is not true)
                return new List<Orcamento>();

            var orcamentosParaTransferencia = new List<Orcamento>();

            foreach (var transferenciasPorFilial in itensTransferencia)
            {
                // A JSON round trip makes a deep copy, so each group gets its own budget object
                // whose item list can be replaced without affecting the others.
                var cloneOrcamento = JsonConvert.DeserializeObject<Orcamento>(JsonConvert.SerializeObject(orcamento));
                // The copy's items are replaced by this group's items, which are the original item
                // objects rather than copies.
                cloneOrcamento.OrcamentoItens = transferenciasPorFilial.ToList();

                orcamentosParaTransferencia.Add(cloneOrcamento);
            }

            return orcamentosParaTransferencia;
        }

        #endregion

        //////////////////////////////////////// CONSULTAS BASE DE DADOS ////////////////////////////////////////

        #region Metodos auxiliares - Outras Notas

        private IQueryable<Orcamento> BuscarOrcamento(int codigoOrcamento)
        {
            // Items and their pickup points are loaded eagerly with LinqToDB LoadWith/ThenLoad.
            // The transfer code reads item.PontoRetirada without issuing another query, so both
            // levels must be present.
            return _contexto
                .BuscarTodosRegistros<Orcamento>(x => x.Codigo == codigoOrcamento)
                .LoadWith(x => x.OrcamentoItens) // Navigation tbl_orcamentos_itens 
                .ThenLoad(x => x.PontoRetirada); // Navigation tbl_pontos_retiradas
        }

        private IQueryable<Filial> BuscarFilialTransferencia(int codigoFilial)
        {
            // Lookup by primary code; the caller takes the first match.
            return _contexto
                .BuscarTodosRegistros<Filial>(x =>
                    x.Codigo == codigoFilial);
        }

        private IQueryable<TipoDocumento> BuscarTipoDocumentoParaTransferencia()
        {
            // Returns every document type flagged as a transfer, with no company or branch filter.
            return _contexto
                .BuscarTodosRegistros<TipoDocumento>(x => x.Transferencia);
        }

        private IQueryable<Tabelas.Faturamento.Configuracoes.ConfiguracaoFaturamento> BuscarConfiguracaoFaturamento(int codigoEmpresa, int codigoFilial)
        {
            // Filtered by both company and branch; the caller takes the first row.
            return _contexto.BuscarTodosRegistros<Tabelas.Faturamento.Configuracoes.ConfiguracaoFaturamento>(x => x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial);
        }


        private IQueryable<SerieNota> BuscarNumeroSerie(int codigoEmpresa, int codigoFilial)
        {
            // Only active series of the given company and branch are considered.
            return _contexto.BuscarTodosRegistros<SerieNota>(x => x.Ativo && x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial);
        }

        private IQueryable<SerieNota> BuscarNumeroSerie(int codigoSerie)
        {
            // Lookup by series code, still restricted to active series.
            return _contexto.BuscarTodosRegistros<SerieNota>(x => x.Ativo && x.Codigo == codigoSerie);
        }

        #endregion

        #region Métodos auxiliares

        /// <summary>
        /// The only constructor that does the work. BuscarOutrasNotasServico needs a BancoContexto,
        /// so the context is cast back. Both public constructors pass a BancoContexto, so the cast
        /// holds for them.
        /// </summary>
        private OutrasNotasServico(BancoContextoBase contexto, IRepositorioBase repositorioBase)
        {
            _contexto = contexto;
            // Each repository is created over the same IRepositorioBase passed in.
            _outrasNotasRepositorio = new OutrasNotasRepositorio(repositorioBase);
            _pdvRepositorio = new PdvRepositorio(repositorioBase);
            _materialRepositorio = new MaterialRepositorio(repositorioBase);
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorioBase);
            _estoqueRepositorio = new EstoqueRepositorio(repositorioBase);
            _empresaRepositorio = new EmpresaRepositorio(repositorioBase);
            _contabilidadeRepositorio = new ContabilidadeRepositorio(repositorioBase);
            _buscarMaterialServico = new BuscaMaterialServico(_contexto);
            _buscarOutrasNotasServico = new BuscarOutrasNotasServico((BancoContexto)contexto);
            _fustFunttelServico = new FustFunttelServico(repositorioBase);
            // A fresh list per instance, shared by every consumption call made on it.
            _dadosImportacaoManualParcial = new List<DadosImportacaoManualParcial>();
        }

        /// <summary>
        /// Inicia o serviço de Outras Notas.
        /// </summary>
        public OutrasNotasServico(IRepositorioBase repositorioBase) : this(IoC.Kernel.Get<BancoContexto>(),
            repositorioBase)
        {
            
        }
        /// <summary>
        /// Takes an explicit context instead of resolving one from the Ninject kernel, which the
        /// other public constructor does.
        /// </summary>
        public OutrasNotasServico(BancoContexto bancoContexto, IRepositorioBase repositorioBase) : this((BancoContextoBase)bancoContexto,
            repositorioBase)
        {

        }

        /// <summary>
        /// Filtra os itens das Ordens de Compra que tiveram importação manual parcial, registrando
        /// a quantidade a ser consumida de cada um deles.
        /// </summary>
        /// <param name="ordensCompraItens">Listagem dos itens das Ordens de Compra a ser consumidas na nota.</param>
        /// <param name="dadosImportacaoParcial">Dados da importação manual parcial.</param>
        private List<OrdemCompraItem> AjustarConsumoItensOrdemCompra(List<OrdemCompraItem> ordensCompraItens, List<ImportarLancamentoTemporario> dadosImportacaoParcial)
        {
            // Returns only the order items whose CodigoId appears in the import data. This list
            // replaces the full list in the caller, so only these items take part in consumption.
            var itensQueTiveramImportacaoManual = ordensCompraItens
                .Where(x => dadosImportacaoParcial.Select(y => y.CodigoIdOrdem).Contains(x.CodigoId)).ToList();

            // Records one entry per matching item in the instance list. When the import data has
            // several rows for one id, only the first row's quantity is used.
            itensQueTiveramImportacaoManual.ForEach(x =>
            {
                var item = new DadosImportacaoManualParcial();
                // A matching row always exists here, because the list was already filtered to ids
                // present in the import data.
                item.QuantidadeParaConsumir =
                    dadosImportacaoParcial.FirstOrDefault(z => z.CodigoIdOrdem == x.CodigoId).Quantidade;
                item.CodigoId = x.CodigoId;
                _dadosImportacaoManualParcial.Add(item);
            });

            return itensQueTiveramImportacaoManual;
        }

        /// <summary>
        /// Método que serve para consumir as ordens de compra vinculadas as notas de compra.
        /// Para este método é necessário passar a listagem dos itens disponíveis na Ordem de Compra, e a listagem dos
        /// itens que estão sendo lançados na nota de compra.
        /// O consumo é realizado realizando a quantização de quais itens foram consumidos na nota de entrada.
        /// </summary>
        /// <param name="outrasNotasItens">Listagem dos itens da Nota de Compra a ser consumida.</param>
        /// <param name="ordensCompraItens">Listagem dos itens das Ordens de Compra a ser consumidas na nota.</param>
        private void ConsumirItensOrdemCompra(List<OutrasNotasItens> outrasNotasItens, List<OrdemCompraItem> ordensCompraItens, bool importacaoParcialForcada)
        {
            // Greedy consumption. Each note item, in product order, walks the order items of the
            // same material from the smallest balance upward. Example: a note item of 10 against
            // balances 4 and 8 first takes 4, leaving 6 and setting that balance to 0. It then
            // takes 6 from the 8, leaving a balance of 2. That writes two link rows, for 4 and 6.
            outrasNotasItens = outrasNotasItens.OrderBy(x => x.CodigoProduto).ToList(); // Ordena os itens por código!
            // A null balance means the item has not been consumed yet, so its full quantity is
            // used for sorting.
            ordensCompraItens = ordensCompraItens
                .OrderBy(x => x.CodigoMaterial) // Ordena os itens pelo código do produto
                .ThenBy(x => x.QuantidadeSaldo ?? x.Quantidade).ToList(); // Ordena os itens pelo saldo a consumir

            foreach (var itemNota in outrasNotasItens)
            {
                // Both counters start at the note quantity. The first is matched against
                // QuantidadeSaldo and the second against QuantidadeSaldoConvertida.
                decimal? quantidadeLancadaNota = itemNota.Quantidade;
                decimal? quantidadeFaturarNota = itemNota.Quantidade;

                foreach (var itemOrdem in ordensCompraItens)
                {
                    // Balances are consumed when the import is forced, or when the order is
                    // already linked to a different note. Otherwise every order item with the same
                    // product is linked for its full quantity by
                    // VincularOrdemCompraSemValidarSaldo. That path does not look at the remaining
                    // note quantity.
                    if (importacaoParcialForcada || ExisteVinculoOutroLancamento(itemNota.CodigoNota, itemOrdem.CodigoOrdemCompra))
                    {
                        // Once the note item is fully covered, the remaining order items are not
                        // scanned for it.
                        if (quantidadeLancadaNota == 0) break;
                        // Other materials and exhausted items are skipped. A null balance is not
                        // 0, so items never consumed pass through.
                        if (itemNota.CodigoProduto != itemOrdem.CodigoMaterial ||
                            itemOrdem.QuantidadeSaldo == 0) continue;

                        // On first consumption the balances start from the full quantities.
                        if (itemOrdem.QuantidadeSaldo == null)
                            itemOrdem.QuantidadeSaldo = itemOrdem.Quantidade;

                        if (itemOrdem.QuantidadeSaldoConvertida == null)
                            itemOrdem.QuantidadeSaldoConvertida = itemOrdem.QuantidadeConvertida;

                        // With manual partial data present, only items that still have an entry
                        // are consumed. Entries are removed after use, so each item goes through
                        // the manual path once.
                        if (_dadosImportacaoManualParcial.Count > 0 && !_dadosImportacaoManualParcial.Any(x => x.CodigoId == itemOrdem.CodigoId))
                            continue;

                        decimal? quantidadeFaturada = 0;

                        // The note needs more than this item still holds, so the item is exhausted
                        // and the rest carries on to the next order item.
                        if (quantidadeLancadaNota > itemOrdem.QuantidadeSaldo)
                        {
                            quantidadeLancadaNota -= itemOrdem.QuantidadeSaldo;
                            quantidadeFaturada = itemOrdem.QuantidadeSaldo;

                            // Without manual data the item's whole balance is consumed.
                            if (_dadosImportacaoManualParcial.Count == 0)
                                itemOrdem.QuantidadeSaldo = 0m;
                            else
                            {
                                // The manual quantity replaces the whole balance. Example: 10
                                // remaining and a balance of 6 gives 4 remaining after the
                                // subtraction above. With a manual quantity of 4, the remainder
                                // becomes 4 + (6 − 4) = 6, the balance becomes 2 and 4 is billed.
                                // The net effect is that the note consumed only the manual
                                // quantity.
                                quantidadeFaturada = _dadosImportacaoManualParcial.First(x => x.CodigoId == itemOrdem.CodigoId).QuantidadeParaConsumir;
                                quantidadeLancadaNota += itemOrdem.QuantidadeSaldo - quantidadeFaturada;
                                itemOrdem.QuantidadeSaldo -= quantidadeFaturada;
                                _dadosImportacaoManualParcial.RemoveAll(x => x.CodigoId == itemOrdem.CodigoId);
                            }

                            // The converted balance is consumed in full on this branch, including
                            // the manual path.
                            quantidadeFaturarNota -= itemOrdem.QuantidadeSaldoConvertida;
                            itemOrdem.QuantidadeSaldoConvertida = 0;
                        }
                        else if (quantidadeLancadaNota <= itemOrdem.QuantidadeSaldo)
                        {
                            itemOrdem.QuantidadeSaldo -= quantidadeLancadaNota;
                            quantidadeFaturada = quantidadeLancadaNota;
                            quantidadeLancadaNota = 0;

                            itemOrdem.QuantidadeSaldoConvertida -= quantidadeFaturarNota;
                            quantidadeFaturarNota = 0;
                        }

                        // One link row per order item touched, followed by saving that item's new
                        // balances.
                        CriarVinculoConsumoItemOrdemCompraEmNotaCompra(itemOrdem, itemNota, quantidadeFaturada);

                        _contexto.Atualizar(itemOrdem);
                    }
                    else
                    {
                        if (itemNota.CodigoProduto == itemOrdem.CodigoMaterial)
                            VincularOrdemCompraSemValidarSaldo(itemOrdem, itemNota);
                    }
                }
            }
        }

        /// <summary>
        /// Links the item for its full ordered quantity and zeroes both balances, whatever the note
        /// item's quantity is.
        /// </summary>
        private void VincularOrdemCompraSemValidarSaldo(OrdemCompraItem itemOrdem, OutrasNotasItens itemNota)
        {
            var saldoZero = itemOrdem.Quantidade;

            itemOrdem.QuantidadeSaldo = 0;
            itemOrdem.QuantidadeSaldoConvertida = 0;
            _contexto.Atualizar(itemOrdem);

            CriarVinculoConsumoItemOrdemCompraEmNotaCompra(itemOrdem, itemNota, saldoZero);
        }

        /// <summary>
        /// Cria um vínculo entre os itens de uma Ordem de Compra com uma Nota de lançamento.
        /// </summary>
        /// <param name="itemOrdem">Item da ordem de compra a ser consumido na nota.</param>
        /// <param name="itemNota">Item da nota a ser relacionado com a ordem de compra.</param>
        /// <param name="saldoConsumido">Saldo consumido no item.</param>
        private void CriarVinculoConsumoItemOrdemCompraEmNotaCompra(OrdemCompraItem itemOrdem, OutrasNotasItens itemNota, decimal? saldoConsumido)
        {
            // One link row per consumption. The converted billed quantity is stored with the same
            // value as the billed quantity, and a null quantity is stored as 0.
            var novaOrdemCompraItemNotaEmitida = new OrdemCompraItemNotasEmitidas
            {
                CodigoOrdemCompra = itemOrdem.CodigoOrdemCompra,
                CodigoLancamento = itemNota.CodigoNota,
                CodigoMaterial = itemOrdem.CodigoMaterial,
                NumeroQuantidadeFaturada = saldoConsumido.GetValueOrDefault(),
                CodigoItem = _contexto.BuscarTodosRegistros<OrdemCompraItem>(x => x.CodigoId == itemOrdem.CodigoId).FirstOrDefault().CodigoItem,
                NumeroQuantidadeFaturadaConvertida = saldoConsumido.GetValueOrDefault()
            };

            _contexto.Inserir(novaOrdemCompraItemNotaEmitida);
        }

        /// <summary>
        /// Verifica se a Ordem de Compra possui vínculo com outro lançamento.
        /// </summary>
        /// <param name="codigoNotaEmitida">Código do lançamento a ser desconsiderado.</param>
        /// <param name="codigoOrdemCompra">Código da Ordem de Compra.</param>
        private bool ExisteVinculoOutroLancamento(int codigoNotaEmitida, int codigoOrdemCompra)
        {
            // True when any link row ties this purchase order to a note other than the given one.
            return _contexto
                .BuscarTodosRegistros<OrdemCompraItemNotasEmitidas>(x => x.CodigoLancamento != codigoNotaEmitida)
                .Where(x => x.CodigoOrdemCompra == codigoOrdemCompra)
                .Any();
        }

        /// <summary>
        /// Devolve aos itens da Ordem de Compra os saldos faturados na nota, zerando as quantidades dos vínculos.
        /// </summary>
        /// <param name="codigoNota">Código da nota emitida.</param>
        /// <param name="vinculosOrdemCompra">Vínculos entre a nota e as Ordens de Compra.</param>
        /// <param name="ordemCompraItens">Itens das Ordens de Compra vinculadas.</param>
        private void EstornarSaldosItensNotaEmitida(int codigoNota, List<OrdemCompraItemNotasEmitidas> vinculosOrdemCompra, List<OrdemCompraItem> ordemCompraItens)
        {
            // For each order item, every link of this note with the same order and item sequence
            // has its quantities added back to the balances. The link's quantities are then zeroed
            // and both records are saved.
            ordemCompraItens = ordemCompraItens
                .OrderBy(x => x.CodigoMaterial)
                .ThenBy(x => x.QuantidadeSaldo ?? x.Quantidade).ToList();

            foreach (var ordemItens in ordemCompraItens)
            {
                var vinculosItem = vinculosOrdemCompra
                    .Where(x => x.CodigoOrdemCompra == ordemItens.CodigoOrdemCompra &&
                                x.CodigoItem == ordemItens.CodigoItem &&
                                x.CodigoLancamento == codigoNota)
                    .ToList();

                foreach (var vinculo in vinculosItem)
                {
                    ordemItens.QuantidadeSaldo += vinculo.NumeroQuantidadeFaturada;
                    ordemItens.QuantidadeSaldoConvertida += vinculo.NumeroQuantidadeFaturadaConvertida;

                    vinculo.NumeroQuantidadeFaturada = 0;
                    vinculo.NumeroQuantidadeFaturadaConvertida = 0;

                    _contexto.Atualizar(ordemItens);
                    _contexto.Atualizar(vinculo);
                }
            }
        }

        /// <summary>
        /// Realiza a exclusão dos vínculos de faturamento realizados para uma nota de entrada.
        /// </summary>
        /// <param name="codigoNota">Código de identificação da Nota de Entrada.</param>
        private void RemoverVinculosNotaCompraComOrdemCompra(int codigoNota)
        {
            // Order matters here. Statuses are recalculated from the current balances first. Then
            // open orders lose their receipt data and have their balances reset. The links are
            // deleted last.
            var listaVinculosOrdemCompra =
                _contexto.BuscarTodosRegistros<OrdemCompraItemNotasEmitidas>(x => x.CodigoLancamento == codigoNota)
                    .ToList();

            var listaCodigosOrdensCompra = listaVinculosOrdemCompra.Select(x => x.CodigoOrdemCompra).Distinct().ToList();
            var ordensCompra = _contexto.BuscarTodosRegistros<OrdemCompra>(x => listaCodigosOrdensCompra.Contains(x.CodigoOrdemCompra)).ToList();

            // Aqui eu consigo definir que a listagem de lançamentos podem estar em aberto, já que
            // não foram lançadas definitadivamente!
            AtualizarStatusConformeSaldoOrdemCompra(ordensCompra);
            // The orders are queried again filtered by status Aberto, so this sees the statuses
            // written by the previous call.
            RemoverInformacoesFaturamentoOrdensCompra(listaCodigosOrdensCompra);

            // Each link row of this note is deleted individually.
            listaVinculosOrdemCompra.ForEach(x => _contexto.Deletar(x));
        }

        private void RemoverInformacoesFaturamentoOrdensCompra(List<int> listaCodigosOrdensCompra)
        {
            var ordensCompra = _contexto
                    .BuscarTodosRegistros<OrdemCompra>(x => listaCodigosOrdensCompra.Contains(x.CodigoOrdemCompra))
                    .Where(y => y.CodigoStatus == EStatusLancamento.Aberto).ToList();

            foreach (var ordemCompra in ordensCompra)
            {
                ordemCompra.DataRecebimento = null;
                ordemCompra.NumeroDocumentoNotaEntrada = null;
                _contexto.Atualizar(ordemCompra);
                RedefinirSaldosItensOrdemCompra(ordemCompra.CodigoOrdemCompra);
            }
        }

        /// <summary>
        /// Null balances mark items as untouched. Later consumption restarts from Quantidade, and
        /// status calculation treats them as fully open.
        /// </summary>
        private void RedefinirSaldosItensOrdemCompra(int codigoOrdemCompra)
        {
            //Redefinir saldos!
            var ordemCompraItens = _contexto
                .BuscarTodosRegistros<OrdemCompraItem>(x => x.CodigoOrdemCompra == codigoOrdemCompra).ToList();

            ordemCompraItens.ForEach(x =>
            {
                x.QuantidadeSaldoConvertida = null;
                x.QuantidadeSaldo = null;
            });

            ordemCompraItens.ForEach(x => _contexto.Atualizar(x));
        }

        /// <summary>
        /// Realiza o recalculo de FUST e FUNTTEL da nota e de todos os itens.
        /// </summary>
        /// <param name="outrasNotas">Dados da nota de outra notas.</param>
        private void CalcularFUSTeFunttel(OutrasNotasEmitidas outrasNotas, OutrasNotasItens item)
        {
            // Only notes whose CodigoSintegra is 62 keep FUST/FUNTTEL. For any other code the six
            // item fields are zeroed. Only the item object is changed here; it is persisted by
            // AtualizarImpostosFusteFunttelItemNota.
            if (outrasNotas.CodigoSintegra != 62)
            {
                item.AliquotaFust = 0;
                item.ValorBaseFust = 0;
                item.ValorFust = 0;

                item.AliquotaFunttel = 0;
                item.ValorBaseFunttel = 0;
                item.ValorFunttel = 0;
            }
            else
            {
                var dadosFustFunttel = new Entities.Contabilidade.DadosFustFunttel()
                {
                    ValorBaseFust = item.ValorBaseFust,
                    ValorFust = item.ValorFust,
                    ValorBaseFunttel = item.ValorBaseFunttel,
                    ValorFunttel = item.ValorFunttel
                };

                // The calculation receives the item's CME, its PIS/COFINS base and its current
                // FUST/FUNTTEL bases and values.
                var novoFustFunttel = _fustFunttelServico.Calcular(item.CodigoCme,
                    item.ValorBasePisCofins, dadosFustFunttel);

                item.AliquotaFust = novoFustFunttel.AliquotaFust;
                item.ValorBaseFust = novoFustFunttel.ValorBaseFust;
                item.ValorFust = novoFustFunttel.ValorFust;

                item.AliquotaFunttel = novoFustFunttel.AliquotaFunttel;
                item.ValorBaseFunttel = novoFustFunttel.ValorBaseFunttel;
                item.ValorFunttel = novoFustFunttel.ValorFunttel;
            }
        }

        /// <summary>
        /// Realiza o update de atualização da informação de FUST e FUNTTEL da nota.
        /// </summary>
        /// <param name="outrasNotas">Dados da nota de outra notas.</param>
        private void AtualizarImpostosFusteFunttelNota(OutrasNotasEmitidas outrasNotas)
        {
            // Writes the note totals into TBL_NOTAS_EMITIDAS. The values are formatted by
            // FormatarValorBanco and concatenated into the SQL text.
            var query = "UPDATE TBL_NOTAS_EMITIDAS " +
                        "  SET  VL_FUST = " + outrasNotas.ValorTotalFust.FormatarValorBanco() +
                        ", VL_FUNTTEL = " + outrasNotas.ValorTotalFunttel.FormatarValorBanco() + " " +
                        $"WHERE CD_NOTA = {outrasNotas.Codigo}";

            _contexto.ExecutarComando(query);
        }

        /// <summary>
        /// Realiza o update de atualização da informação de FUST e FUNTTEL do item da nota.
        /// </summary>
        /// <param name="item">Itens da nota de Outras Notas.</param>
        private void AtualizarImpostosFusteFunttelItemNota(OutrasNotasItens item)
        {
            // Updates a single item row, identified by note code plus item code, with the six
            // FUST/FUNTTEL fields.
            var query = "UPDATE TBL_NOTAS_EMITIDAS_ITENS " +
                        "  SET  AL_FUST = " + item.AliquotaFust.FormatarValorBanco() +
                        ", VL_BASE_FUST = " + item.ValorBaseFust.FormatarValorBanco() +
                        ", VL_FUST = " + item.ValorFust.FormatarValorBanco() + ", " +
                        "       AL_FUNTTEL = " + item.AliquotaFunttel.FormatarValorBanco() +
                        ", VL_BASE_FUNTTEL = " + item.ValorBaseFunttel.FormatarValorBanco() +
                        ", VL_FUNTTEL = " + item.ValorFunttel.FormatarValorBanco() + " " +
                        $"WHERE CD_NOTA = {item.CodigoNota} AND CD_ITEM = {item.CodigoItem}";

            _contexto.ExecutarComando(query);
        }

        /// <summary>
        /// Ajusta a diferença do desconto rateado entre os itens da nota e os itens do PDV.
        /// </summary>
        public void AjustarDescontoRateado(int codigoLancamento, int codigoPdv)
        {
            // Acts only when both records exist and the note total equals the PDV total minus its
            // discount. The difference between the summed apportioned discounts goes to one item.
            // Example: note 10.02 and PDV 10.00 give valorAjuste −0.02 with operator Subtracao.
            var outrasNotas = _outrasNotasRepositorio.ObterNotas(codigoLancamento);
            var pdv = _pdvRepositorio.ObterPdv(codigoPdv);

            if (outrasNotas != null && pdv != null && outrasNotas.Valor == pdv.Valor - pdv.ValorDesconto)
            {
                var totalDescontoRateadoNf = _outrasNotasRepositorio.ObterNotasItem(codigoLancamento).Sum(s => s.ValorDescontoRateado);
                var totalDescontoRateadoPdv = _pdvRepositorio.ObterPdvItens(codigoPdv).Sum(s => s.ValorDescontoRateado);

                if (totalDescontoRateadoNf != totalDescontoRateadoPdv)
                {
                    // The repository chooses which note item takes the whole difference.
                    var codigoItemAjustar = _outrasNotasRepositorio.ObterCodigoItemMaximoDescontoRateado(codigoLancamento);
                    var valorAjuste = (totalDescontoRateadoNf - totalDescontoRateadoPdv) * decimal.MinusOne;
                    var operador = (totalDescontoRateadoNf > totalDescontoRateadoPdv) ? OperadoresEnum.Subtracao : OperadoresEnum.Adicao;

                    _outrasNotasRepositorio.AtualizarValorDescontoRateado(codigoItemAjustar, valorAjuste, operador);
                }
            }
        }

        /// <summary>
        /// Verifica se o cliente está pendente no registro de armamento
        /// </summary>
        /// <returns>Retorna mensagem de a exibir caso o cliente esteja pendente</returns>
        public string RetornaMensagemRegistroPendente(int tipoDocumento, int codigoLancamento)
        {
            // Returns an empty string unless the document type has NumeroTipoEntregaFutura 1 and
            // some weapon-controlled item has a non-zero registration count. The message is the
            // same whether one item or several match.
            var mensagem = string.Empty;

            var tipoEntregaFutura = _outrasNotasRepositorio.BuscarTipoDocumento(tipoDocumento);

            if (tipoEntregaFutura.NumeroTipoEntregaFutura == 1)
            {
                // Filters the note items to materials whose ControleArmamento is Arma; each
                // material is looked up per item.
                var itensArmamento = _outrasNotasRepositorio.ObterNotasItem(codigoLancamento).Where(x => _materialRepositorio.BuscarMaterial(x.CodigoMaterial).ControleArmamento == TipoControleArmamento.Arma);
                foreach (var item in itensArmamento)
                {
                    var codigoCliente = _outrasNotasRepositorio.ObterNotas(item.CodigoLancamento).CodigoEntidade;
                    var series = _contexto.BuscarTodosRegistros<OutrasNotasItensNumeroSerie>()?.FirstOrDefault(x => x.CodigoNota == item.CodigoLancamento && x.CodigoItem == item.CodigoItem);
                    // The registration count is asked per client, material and the item's first
                    // serial number. A null serial is passed when the item has none.
                    var quantidadeArmamentoRegistro = _faturamentoRepositorio.ObterQuantidadeRegistroArmamento(codigoCliente, Convert.ToInt32(item.CodigoMaterial), series?.DescricaoNumeroSerie);

                    if (quantidadeArmamentoRegistro != 0)
                        mensagem = "Cliente com Registro Incompleto ou Vencido";
                }
            }
            return mensagem;
        }

        /// <summary>
        /// Atualiza o valor do custo operacional e complementar do lançamento, e executa a procedure
        /// de cálculo de estoque.
        /// </summary>
        /// <param name="codigoLancamento">Código do Lançamento de Outras Notas</param>
        /// <param name="valor">Valor do Custo a ser rateado</param>
        /// <param name="cancelamento">Flag que indica se é um cancelamento</param>
        public void AtualizarCustosNotaComplementar(int codigoLancamento, decimal valor, Entities.Estoque.DadosProcedureParametrosCalculaEstoque parametrosCalculaEstoque, bool cancelamento)
        {
            // The cost is apportioned by item value when FormaRateioFreteNfEntrada is 0, otherwise
            // by quantity. Example: 100 spread over item values 300 and 100 gives 75 and 25. If
            // the first item has quantity 3, its operational cost rises by 25 per unit.
            var itensFaturados = _outrasNotasRepositorio.ObterNotasItem(codigoLancamento).ToList();
            var tipoOperacao = _empresaRepositorio.ObterEmpresa(parametrosCalculaEstoque.CD_EMPRESA).FormaRateioFreteNfEntrada;
            var valorCalculado = tipoOperacao == 0 ? itensFaturados.Sum(x => x.ValorTotal) : itensFaturados.Sum(x => x.Quantidade);

            itensFaturados.ForEach(x =>
            {
                var valorCustoComplementar = ((tipoOperacao == 0 ? x.ValorTotal : x.Quantidade) / valorCalculado) *
                                             valor;
                // Cancellation subtracts the same per-unit share and stores a complementary cost
                // of 0.
                var valorCusto = cancelamento
                    ? x.ValorCustoOperacional - (valorCustoComplementar / x.Quantidade)
                    : x.ValorCustoOperacional + (valorCustoComplementar / x.Quantidade);

                _outrasNotasRepositorio.AtualizarCustoComplementar(x.CodigoLancamento,
                    cancelamento ? 0m : valorCustoComplementar, x.Codigo);

                _outrasNotasRepositorio.AtualizarCustoOperacao(x.CodigoLancamento, valorCusto, x.Codigo);

                // The same parameter object is reused for every item, so only the id and material
                // change between procedure calls.
                parametrosCalculaEstoque.CD_ID = x.Codigo;
                parametrosCalculaEstoque.CD_MATERIAL = Convert.ToInt32(x.CodigoMaterial);
                _estoqueRepositorio.ExecutarProcedureCalcularEstoque(parametrosCalculaEstoque);
            });
        }

        /// <summary>
        /// Buscar CFOP do item.
        /// </summary>
        /// <param name="codigoLancamento">Código da nota.</param>
        /// <param name="codigoItem">Código do item da nota.</param>
        /// <returns>CFOP do item.</returns>
        public string RetornaCfopDoItem(int codigoLancamento, int codigoItem)
        {
            // SingleOrDefault throws when more than one item has the given code.
            return _outrasNotasRepositorio.ObterNotasItem(codigoLancamento).Where(item => item.CodigoItem == codigoItem).SingleOrDefault().DescricaoCfop;
        }

        /// <summary>
        /// Recalcular Desonerado Ícms ST
        /// </summary>
        /// <param name="codigoLancamento">Código do Lançamento</param>
        /// <param name="codigoItem">Código do Item da Nota</param>
        public void RecalcularDesoneradoIcmsSt(string codigoLancamento, string codigoItem)
        {
            // Starts from the sum over all items. When the item's CME has a desoneration reason
            // other than Nenhum, that item's value is recomputed and the total adjusted by the
            // difference. Example: base 1000, rate 18 and ICMS 120 give 180 − 120 = 60. The item's
            // ICMS ST is zeroed.
            IEnumerable<OutrasNotasItens>? listaItensNotas = _buscarOutrasNotasServico.BuscarTodosItensOutrasNotas(Convert.ToInt64(codigoLancamento));

            decimal valorIcmsStDesonerado = listaItensNotas.Sum(x => x.ValorIcmsStDesonerado);

            OutrasNotasItens? itemNota = listaItensNotas.FirstOrDefault(x => x.CodigoItem == Convert.ToInt32(codigoItem));

            if (_contabilidadeRepositorio.ObterCme(Convert.ToInt32(itemNota.CodigoCme)).NumeroMotivoDesoneracaoIcmSt != EnumMotivoDesoneracaoIcmSt.Nenhum)
            {
                valorIcmsStDesonerado -= itemNota.ValorIcmsStDesonerado;
                itemNota.ValorIcmsStDesonerado = itemNota.ValorBaseIcmsSt * (itemNota.AliquotaIcmsSt / 100) - itemNota.ValorIcms;
                valorIcmsStDesonerado += itemNota.ValorIcmsStDesonerado;
                itemNota.ValorIcmsSt = 0.0M;

                _buscarOutrasNotasServico.AtualizarItemOutrasNotas(itemNota);
            }

            // The note header is always updated with the total, even when the item was not
            // recalculated.
            OutrasNotasEmitidas? getNota = _buscarOutrasNotasServico.BuscarOutrasNotas(Convert.ToInt32(codigoLancamento));

            getNota.ValorIcmsStDesonerado = valorIcmsStDesonerado;
            _buscarOutrasNotasServico.AtualizarOutrasNotas(getNota);
        }

        /// <summary>
        /// Executa SQL para Buscar e Gerar Armamentos
        /// </summary>
        /// <param name="filtro">Filtros para SQL</param>
        /// <param name="codigoAlmoxarifado">Código do Almoxarifado</param>
        /// <param name="codigoUsuario">Código do Usuário</param>
        /// <param name="codigoLancamento">Código do Lançamento</param>
        public void GerarBuscarArmamentoSeries(string filtro, int? codigoAlmoxarifado, int codigoUsuario, string codigoLancamento)
        {
            // Builds one INSERT…SELECT into TMP_MATERIAIS_ESTOQUE_NUMEROS_SERIE. A note imported
            // from billing takes its serials from that billing note. Otherwise the serials come
            // from the weapon kardex, keeping those whose balance is positive under the same
            // filter.
            OutrasNotasEmitidas nota = _contexto.BuscarTodosRegistros<OutrasNotasEmitidas>(x => x.Codigo == Convert.ToInt32(codigoLancamento)).First();
            int codigoOperacao = _contexto.BuscarTodosRegistros<TipoDocumento>(x => x.Codigo == nota.CodigoTipoDocumento).First().CodigoOperacao;

            StringBuilder query = new StringBuilder();

            // The filter arrives using DS_NR_SERIE, while the kardex table names the column
            // NR_SERIE.
            filtro = filtro.Replace("DS_NR_SERIE", "NR_SERIE");

            // The warehouse condition is appended only for a positive warehouse code.
            filtro += codigoAlmoxarifado != null && codigoAlmoxarifado > 0 ? $" AND CD_ALMOXARIFADO = {codigoAlmoxarifado}" : "";

            query.AppendLine("INSERT INTO TMP_MATERIAIS_ESTOQUE_NUMEROS_SERIE");
            query.AppendLine("\t    (CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, CD_USUARIO,     DS_ORIGEM, CD_MATERIAL, DS_NR_SERIE, DS_OBS)");

            if (nota.CodigoNotaFaturamentoImportada != null && nota.CodigoNotaFaturamentoImportada > 0)
            {
                // This path writes user 0 and a fixed origin code instead of the user and origin
                // columns.
                query.AppendLine("SELECT CABECALHO.CD_LANCAMENTO, CABECALHO.CD_EMPRESA, CABECALHO.CD_FILIAL, 0, 41, ITEM.CD_MATERIAL, SERIE.DS_NR_SERIE, SERIE.DS_OBS");
                query.AppendLine("FROM TBL_NOTAS_FATURAMENTO AS CABECALHO WITH (NOLOCK)");
                query.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_ITENS AS ITEM WITH (NOLOCK) ON CABECALHO.CD_LANCAMENTO = ITEM.CD_LANCAMENTO");
                query.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_ITENS_NUMEROS_SERIE AS SERIE WITH (NOLOCK) ON ITEM.CD_LANCAMENTO = SERIE.CD_LANCAMENTO AND ITEM.CD_MATERIAL = SERIE.CD_MATERIAL");
                // CD_MATERIAL is qualified with the ITEM alias because both ITEM and SERIE carry
                // that column.
                query.AppendLine($"WHERE {filtro.Replace("CD_MATERIAL", "ITEM.CD_MATERIAL")} AND CABECALHO.CD_LANCAMENTO = {nota.CodigoNotaFaturamentoImportada};");
            }
            else if (codigoOperacao == 1)
            {
                query.AppendLine($"SELECT CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, {codigoUsuario}, DS_ORIGEM, CD_MATERIAL, NR_SERIE,    DS_OBSERVACAO");
                query.AppendLine("FROM TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE");
                query.AppendLine("WHERE " + filtro);
                // The subquery keeps only serial numbers whose summed NR_ENTRADA − NR_SAIDA is
                // positive.
                query.AppendLine("AND NR_SERIE IN (SELECT NR_SERIE FROM TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE WHERE " + filtro + " GROUP BY NR_SERIE HAVING SUM(NR_ENTRADA - NR_SAIDA) > 0)");
            }
            else
            {
                query.AppendLine($"SELECT CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, {codigoUsuario}, DS_ORIGEM, CD_MATERIAL, NR_SERIE,    DS_OBSERVACAO");
                query.AppendLine("FROM TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE");
                query.AppendLine("WHERE " + filtro);
                query.AppendLine("AND NR_SERIE IN (SELECT NR_SERIE FROM TBL_MATERIAIS_KARDEX_ARMAMENTO_SERIE WHERE " + filtro + " GROUP BY NR_SERIE HAVING SUM(NR_ENTRADA - NR_SAIDA) > 0)");
            }

            _contexto.ExecutarComando(query.ToString());
        }
        #endregion

        #region Consulta/Update no Banco de Dados

        /// <summary>
        /// Returns the distinct orders linked to the note. Repeated order codes in the first list
        /// do not duplicate rows, because they are only used in Contains.
        /// </summary>
        public List<OrdemCompra> ObterOrdensCompraVinculadasImportacao(int codigo)
        {
            var codigosOrdensCompraVinculadas = _contexto
                .BuscarTodosRegistros<OrdemCompraItemNotasEmitidas>(x => x.CodigoLancamento == codigo)
                .Select(x => x.CodigoOrdemCompra).ToList();

            var ordensCompraVisualizacao = _contexto
                .BuscarTodosRegistros<OrdemCompra>(x => codigosOrdensCompraVinculadas.Contains(x.CodigoOrdemCompra))
                .ToList();

            return ordensCompraVisualizacao;
        }

        public List<OrdemCompraItem> BuscarItensOrdensCompra(List<int> listaCodigosOrdensCompra)
        {
            // Loads every item of the given orders in one query.
            return _contexto.BuscarTodosRegistros<OrdemCompraItem>(x => listaCodigosOrdensCompra.Contains(x.CodigoOrdemCompra)).ToList();
        }

        /// <summary>
        /// Entry point for linking a note to orders. Manual partial data first narrows the order
        /// items and fills the instance list, even when the note turns out to be cancelled. A
        /// cancelled note is then unlinked, and any other note consumes balances.
        /// </summary>
        public void ConsumirOrdensCompraEmNotas(int codigoNota, List<int> listaCodigosOrdensCompra, bool importacaoParcialForcada = false, List<ImportarLancamentoTemporario> dadosImportacaoManualParcial = null)
        {
            var notaEmitida = _contexto.BuscarTodosRegistros<OutrasNotasEmitidas>(x => x.Codigo == codigoNota)
                .FirstOrDefault();

            var itensNota = _contexto.BuscarTodosRegistros<OutrasNotasItens>(x => x.CodigoNota == codigoNota)
                .ToList();

            var itensOrdemCompra = _contexto
                .BuscarTodosRegistros<OrdemCompraItem>(x => listaCodigosOrdensCompra.Contains(x.CodigoOrdemCompra))
                .ToList();

            if (dadosImportacaoManualParcial != null)
            {
                // After this call only the items present in the manual data remain candidates for
                // consumption.
                itensOrdemCompra = AjustarConsumoItensOrdemCompra(itensOrdemCompra, dadosImportacaoManualParcial);
            }

            if (notaEmitida.Status == EStatusLancamento.Cancelado)
                DesvincularOrdensCompra(codigoNota);
            else
                ConsumirItensOrdemCompra(itensNota, itensOrdemCompra, importacaoParcialForcada);
        }

        /// <summary>
        /// Order matters: the cancellation reads the links, so it must run before they are deleted.
        /// </summary>
        public void DesvincularOrdensCompra(int codigoNota)
        {
            CancelarOrdensCompraVinculada(codigoNota);
            RemoverVinculosNotaCompraComOrdemCompra(codigoNota);
        }

        /// <summary>
        /// Does nothing if the note has no links. Balances are restored only for a note that is not
        /// cancelled; when reached from ConsumirOrdensCompraEmNotas the note is cancelled, so this
        /// step is skipped there. Statuses are then recalculated with Cancelado forced.
        /// </summary>
        public void CancelarOrdensCompraVinculada(int codigoNota)
        {
            var notaEmitida = _contexto.BuscarTodosRegistros<OutrasNotasEmitidas>(x => x.Codigo == codigoNota)
                .FirstOrDefault();

            var vinculosOrdemCompraNotaEmitida = _contexto.BuscarTodosRegistros<OrdemCompraItemNotasEmitidas>(x => x.CodigoLancamento == notaEmitida.Codigo)
                .ToList();

            if (vinculosOrdemCompraNotaEmitida.Count == 0)
                return;
            
            var ordensCompraVinculadas =
                _contexto.BuscarTodosRegistros<OrdemCompra>(x =>
                    vinculosOrdemCompraNotaEmitida.Select(y => y.CodigoOrdemCompra).Distinct()
                        .Contains(x.CodigoOrdemCompra)).ToList();

            var itensOrdensCompraVinculadas =
                _contexto.BuscarTodosRegistros<OrdemCompraItem>(x =>
                    vinculosOrdemCompraNotaEmitida.Select(y => y.CodigoOrdemCompra).Contains(x.CodigoOrdemCompra))
                    .ToList();

            if (notaEmitida.Status != EStatusLancamento.Cancelado)
                EstornarSaldosItensNotaEmitida(notaEmitida.Codigo, vinculosOrdemCompraNotaEmitida, itensOrdensCompraVinculadas);

            AtualizarStatusConformeSaldoOrdemCompra(ordensCompraVinculadas, EStatusLancamento.Cancelado);
        }

        /// <summary>
        /// The remaining amount sums balances, counting null as the full quantity, against the
        /// total quantity. A remaining amount of 0 gives Faturado, less than the total gives
        /// FaturadoEmPartes, and equal gives Aberto. Example: quantities 10 and 5 with balances 0
        /// and null give 5 of 15, so FaturadoEmPartes.
        /// </summary>
        public void AtualizarStatusConformeSaldoOrdemCompra(List<OrdemCompra> ordensCompra, EStatusLancamento statusForcado = default(EStatusLancamento))
        {
            var codigoOrdensCompra = ordensCompra.Select(x => x.CodigoOrdemCompra).ToList();

            var itensOrdensCompra = _contexto
                .BuscarTodosRegistros<OrdemCompraItem>(x => codigoOrdensCompra.Contains(x.CodigoOrdemCompra))
                .ToList();

            foreach (var ordemCompra in ordensCompra)
            {
                var saldoRestanteOrdemCompra = itensOrdensCompra.Where(x => x.CodigoOrdemCompra == ordemCompra.CodigoOrdemCompra)
                    .Sum(y => y.QuantidadeSaldo ?? y.Quantidade);
                var saldoTotalOrdemCompra = itensOrdensCompra.Where(x => x.CodigoOrdemCompra == ordemCompra.CodigoOrdemCompra)
                    .Sum(y => y.Quantidade);

                if (saldoRestanteOrdemCompra == 0)
                    ordemCompra.CodigoStatus = EStatusLancamento.Faturado;
                else if (saldoRestanteOrdemCompra < saldoTotalOrdemCompra)
                    ordemCompra.CodigoStatus = EStatusLancamento.FaturadoEmPartes;
                else if (saldoRestanteOrdemCompra == saldoTotalOrdemCompra)
                    ordemCompra.CodigoStatus = EStatusLancamento.Aberto;

                // The default argument is the enum's zero value, so a non-zero status replaces any
                // result except FaturadoEmPartes.
                if (statusForcado > 0 && ordemCompra.CodigoStatus != EStatusLancamento.FaturadoEmPartes)
                    ordemCompra.CodigoStatus = statusForcado;

                _contexto.Atualizar(ordemCompra);
            }
        }

        /// <summary>
        /// Only the receipt date is written, one update per order.
        /// </summary>
        public void RegistrarDadosFaturamento(List<OrdemCompra> ordensCompraVinculadas, DateTime dataRecebimento)
        {// Realiza a gravação dos dados de faturamento da notae antrada!

            foreach (var ordemCompra in ordensCompraVinculadas)
            {
                ordemCompra.DataRecebimento = dataRecebimento;
                _contexto.Atualizar(ordemCompra);
            }
        }

        /// <summary>
        /// Diferente de outros modelos que já temos no Empresarial Web, dos modelos de Outras Notas onde vocês ao
        /// importar as ordens de compra para nota de entrada, a informação do valor total da nota ficava zerado na listagem
        /// e de saídas.
        /// Neste método, é chamada após a importação, onde a partir daqui conseguimos realizar o recalculo dos impostos da nota
        /// e com isso chamar o método para Atualizar o valor total da nota!
        /// É realizado este Gather, para evitar problemas de timer out na transação que anteriormente fazia gravação do Valor Total da
        /// nota por ali também!
        /// </summary>
        /// <param name="codigoNota">Código da nota a ser atualizada.</param>
        /// <param name="codigoNaturezaEstoque">Natureza de Estoque.</param>
        public void GravarValorTotalOutrasNotasImportacao(int codigoNota, int codigoNaturezaEstoque)
        {
            // Total = IPI + freight + insurance + other + materials + services − discount. The
            // nature's flags may add COFINS, PIS, ICMS and import value. Example: materials 100,
            // IPI 10 and discount 5 give 105, plus ICMS 18 if its flag is set.
            var natureza = _buscarMaterialServico.BuscarNatureza(codigoNaturezaEstoque);
            var nota = _contexto.BuscarTodosRegistros<OutrasNotasEmitidas>().Where(x => x.Codigo == codigoNota).FirstOrDefault();

            nota.Valor = nota.ValorIpi + nota.ValorFrete + nota.ValorSeguro + nota.ValorOutras +
                nota.ValorMateriais + nota.ValorServicos
                - nota.ValorDesconto;

            if (natureza.SomarCofinsTotalNf)
                nota.Valor += nota.ValorConfins;

            if (natureza.SomarPisTotalNf)
                nota.Valor += nota.ValorPIS;

            if (natureza.SomarICMSTotalNf)
                nota.Valor += nota.ValorIcms;

            if (natureza.SomarValorImportacaoTotalNf)
                nota.Valor += nota.ValorImportacao;

            // Only VL_TOTAL is written, through a direct SQL command.
            _contexto.ExecutarComando(RetornarQueryAtualizacaoValorTotalNota(nota.Valor, nota.Codigo));
        }

        public string RetornarQueryAtualizacaoValorTotalNota(decimal valorTotal, int codigoNota)
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine("UPDATE DBO.TBL_NOTAS_EMITIDAS");
            // decimal.ToString follows the current culture, so commas are turned into dots to give
            // an SQL literal. For example, 1234,56 becomes 1234.56.
            query.AppendLine("SET VL_TOTAL = " + valorTotal.ToString().Replace(",", "."));
            query.AppendLine($"WHERE CD_NOTA = {codigoNota}");

            return query.ToString();
        }

        /// <summary>
        /// Recalculates and saves a single item. All items are then read again, so the totals
        /// include the updated one.
        /// </summary>
        public void CalcularImpostosItem(long codigoLancamento, int codigoItem)
        {
            var dadosFaturamento = _buscarOutrasNotasServico.BuscarOutrasNotas(codigoLancamento);

            var dadosItem = _buscarOutrasNotasServico.BuscarOutrasNotasItem(codigoLancamento, codigoItem);
            this.CalcularFUSTeFunttel(dadosFaturamento, dadosItem);
            this.AtualizarImpostosFusteFunttelItemNota(dadosItem);

            var itens = _buscarOutrasNotasServico.BuscarTodosItensOutrasNotas(codigoLancamento);
            CalcularTotaisImpostos(dadosFaturamento, itens);
        }

        /// <summary>
        /// Recalculates and saves every item before the note totals are recomputed from the same
        /// in-memory list.
        /// </summary>
        public void RecalcularImpostos(long codigoLancamento)
        {
            var dadosFaturamento = _buscarOutrasNotasServico.BuscarOutrasNotas(codigoLancamento);
            var itens = _buscarOutrasNotasServico.BuscarTodosItensOutrasNotas(codigoLancamento);

            foreach (var item in itens)
            {
                this.CalcularFUSTeFunttel(dadosFaturamento, item);
                this.AtualizarImpostosFusteFunttelItemNota(item);
            }
                
            CalcularTotaisImpostos(dadosFaturamento, itens);
        }

        /// <summary>
        /// Sums the items' values into the note object, then writes both totals to the database.
        /// </summary>
        public void CalcularTotaisImpostos(OutrasNotasEmitidas outrasNotas, List<OutrasNotasItens> itens)
        {
            outrasNotas.ValorTotalFust = itens.Sum(i => i.ValorFust);
            outrasNotas.ValorTotalFunttel = itens.Sum(i => i.ValorFunttel);

            AtualizarImpostosFusteFunttelNota(outrasNotas);
        }
        #endregion

        /// <summary>
        /// Pairs an order item's CodigoId with the quantity the manual partial import says to
        /// consume from it.
        /// </summary>
        internal class DadosImportacaoManualParcial
        {
            internal int CodigoId;
            internal decimal QuantidadeParaConsumir;
        }
    }

}
