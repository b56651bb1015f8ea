/*
 * Generates the accounting entries for one business document, keyed by origin, document code,
 * installment and settled item. It first deletes that key's earlier entries in
 * TBL_CONTABIL_LANCAMENTOS_CTB, then loads the document's postings and picks the accounting tables
 * for each one. Tables come from the header when it has a multiple configuration, else from the
 * items' tables, else, for the four note origins, from stock-nature tables. Each table's
 * configuration rows become credit/debit pairs with a value and a date, which are inserted as
 * automatic entries. When no table applies and procedures are allowed, the posting goes to the
 * SP_CONTABIL_CONTABILIZAR stored procedure instead. The per-document flags live in fields that
 * Contabilizar sets before ObterContabilizacoes reads them, so the private helpers depend on being
 * called from inside that loop, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Dominio.Entidades.Contabilizacao;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Servico.Contabilizacao.ContabilizacaoItensLancamento;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Each instance is bound to one document key fixed at construction, and every Contabilizar
    /// call clears that key's entries before posting again.
    /// </summary>
    public class Contabilizacao
    {
        #region [ Variáveis ]
        
        /// <summary>
        /// True when the current posting's tables came from stock natures; reset and set per
        /// posting in Contabilizar and passed to ContabilizacaoValor.Criar.
        /// </summary>
        private Boolean _contabilizacaoNaturezaEstoque;
        /// <summary>
        /// True when the current posting's tables came from its items; like the stock-nature flag,
        /// it must be set before ObterContabilizacoes builds ContabilizacaoValor.
        /// </summary>
        private Boolean _contabilizacaoLancamentoItens;
        /// <summary>
        /// Nullable so IsContabilizacaoRealizadaProcedure can tell "not run" apart; both
        /// constructors start it at false, and Contabilizar overwrites it only when a posting takes
        /// the table path or the procedure path.
        /// </summary>
        private Boolean? _contabilizacaoRealizadaProcedure;
        /// <summary>
        /// Read per posting from the company's retained-tax configuration;
        /// ObterDataLancamentoContabilizacao consults it to pick a tax payment date instead of the
        /// posting date.
        /// </summary>
        private Boolean _utilizarDataImpostoRetido;
        /// <summary>
        /// These readonly values form the key used by RemoverContabilizacoesAnteriores and
        /// ObterLancamentos, so they stay the same for the whole life of the instance.
        /// </summary>
        private readonly Int32 _codigoItemBaixa;
        private readonly Int32 _codigoLancamento;
        private readonly Int32 _codigoUsuario;
        /// <summary>
        /// When false, the delete keeps entries flagged X_CONTABILIZACAO_MANUAL; the
        /// ParametrosContabilizacoes constructor never assigns it, so it stays at its default of
        /// false there.
        /// </summary>
        private readonly Boolean _limparLancamentosManuais;
        private readonly Int32 _numeroParcela;
        private readonly OrigemContabilizacao _origemContabilizacao;
        private readonly Boolean _permitirContabilizacaoProcedure;

        #endregion

        #region [ Construtores ]

        /// <summary>
        /// The shorter overloads default the installment and the item to 1, and the manual-entry
        /// cleanup and the procedure fallback to true, unless those values are passed.
        /// </summary>
        public Contabilizacao(OrigemContabilizacao origemContabilizacao, Int32 codigoLancamento, Int32 codigoUsuario) : this(origemContabilizacao, codigoLancamento, codigoUsuario, 1, 1, true, true) { }
        public Contabilizacao(OrigemContabilizacao origemContabilizacao, Int32 codigoLancamento, Int32 codigoUsuario, Boolean permitirContabilizacaoProcedure) : this(origemContabilizacao, codigoLancamento, codigoUsuario, 1, 1, true, permitirContabilizacaoProcedure) { }
        public Contabilizacao(OrigemContabilizacao origemContabilizacao, Int32 codigoLancamento, Int32 codigoUsuario, Boolean limparLancamentosManuais, Boolean permitirContabilizacaoProcedure) : this(origemContabilizacao, codigoLancamento, codigoUsuario, 1, 1, limparLancamentosManuais, permitirContabilizacaoProcedure) { }
        public Contabilizacao(OrigemContabilizacao origemContabilizacao, Int32 codigoLancamento, Int32 codigoUsuario, Int32 numeroParcela, Int32 codigoItemBaixa) : this(origemContabilizacao, codigoLancamento, codigoUsuario, numeroParcela, codigoItemBaixa, true, true) { }

        public Contabilizacao(ParametrosContabilizacoes parametros)
        {
            // A missing item or installment in the parameters becomes 1, the same default the
            // chained constructors use.
            _codigoItemBaixa = !parametros.CodigoItem.HasValue ? 1 : parametros.CodigoItem.Value;
            _codigoLancamento = parametros.CodigoLancamento;
            _codigoUsuario = parametros.CodigoUsuario;
            _numeroParcela = !parametros.NumeroParcela.HasValue ? 1 : parametros.NumeroParcela.Value;
            _origemContabilizacao = parametros.OrigemContabilizacao;
            _contabilizacaoNaturezaEstoque = false;
            _contabilizacaoRealizadaProcedure = false;
            _permitirContabilizacaoProcedure = parametros.PermitirContabilizarUtilizandoProcedure;
        }

        public Contabilizacao(OrigemContabilizacao origemContabilizacao, Int32 codigoLancamento, Int32 codigoUsuario, Int32 numeroParcela, Int32 codigoItemBaixa, Boolean limparLancamentosManuais, Boolean permitirContabilizacaoProcedure)
        {
            _codigoItemBaixa = codigoItemBaixa;
            _codigoLancamento = codigoLancamento;
            _codigoUsuario = codigoUsuario;
            _contabilizacaoNaturezaEstoque = false;
            _contabilizacaoRealizadaProcedure = false;
            _limparLancamentosManuais = limparLancamentosManuais;
            _numeroParcela = numeroParcela;
            _origemContabilizacao = origemContabilizacao;
            _permitirContabilizacaoProcedure = permitirContabilizacaoProcedure;
        }

        #endregion

        #region [ Métodos ]

        /// <summary>
        /// Turns the resolved credit/debit pairs into LancamentoContabil rows and inserts them one
        /// by one through a single repository, which is disposed after the last insert.
        /// </summary>
        private void Contabilizar(Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento lancamento, IEnumerable<Int32> listaCodigoTabelaContabil, String origem = "")
        {
            var listaContabilizacoes = ObterContabilizacoes(lancamento, listaCodigoTabelaContabil, origem);
            using (var repositorio = new RepositorioBase())
            {
                foreach (var contabilizacao in listaContabilizacoes)
                {
                    var lancamentoContabil = new LancamentoContabil
                    {
                        cdContaCredito = contabilizacao.CodigoContaContabilCredito,
                        cdContaDebito = contabilizacao.CodigoContaContabilDebito,
                        cdEmpresa = lancamento.CodigoEmpresa,
                        cdEntidade = lancamento.CodigoEntidade,
                        cdFilial = lancamento.CodigoFilial,
                        cdHistorico = contabilizacao.CodigoHistoricoContabil,
                        cdItemParcela = lancamento.CodigoItemBaixa,
                        cdLancamento = lancamento.CodigoLancamento,
                        cdOrigem = (Int32) _origemContabilizacao,
                        cdUsuario = lancamento.CodigoUsuarioCadastrouLancamento,
                        cdUsuarioat = lancamento.CodigoUsuarioAtualizouLancamento,
                        dsComplemento = contabilizacao.DescricaoHistoricoContabil,
                        dsReferente = lancamento.DescricaoReferente,
                        dtLancamento = contabilizacao.DataLancamento,
                        nrDocumento = lancamento.NumeroDocumento,
                        nrParcela = lancamento.NumeroParcela,
                        vlLancamento = Math.Round(contabilizacao.Valor, 2),
                        xContabilizacaoManual = false
                    };

                    repositorio.Inserir(lancamentoContabil);
                }
            }
        }

        /// <summary>
        /// Hands the whole posting to the stored procedure, passing the document, origin, branch,
        /// installment and item codes as positional arguments in that order.
        /// </summary>
        private void ContabilizarProcedure(Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento lancamento)
        {
            using (var repositorio = new RepositorioBase())
            {
                var query = String.Format("SP_CONTABIL_CONTABILIZAR {0}, {1}, {2}, {3}, {4}", lancamento.CodigoLancamento, (Int32) _origemContabilizacao, lancamento.CodigoFilial, lancamento.NumeroParcela, lancamento.CodigoItemBaixa);
                repositorio.Query(query);
            }
        }

        /// <summary>
        /// Only the four invoice origins (sales, purchase, other incoming, other outgoing) can fall
        /// back to stock-nature tables.
        /// </summary>
        private Boolean IsOrigemPossuiContabilizacaoNaturezaEstoque() => _origemContabilizacao == OrigemContabilizacao.NotaVenda || _origemContabilizacao == OrigemContabilizacao.NotaCompra || _origemContabilizacao == OrigemContabilizacao.OutrasNotasEntrada || _origemContabilizacao == OrigemContabilizacao.OutrasNotasSaida;

        /// <summary>
        /// The caller checks CodigoTabelaContabil.HasValue first, because .Value is read here; any
        /// row in the multiple-configuration view for that table and company means true.
        /// </summary>
        private Boolean IsTabelaContabilMultipla(Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento lancamento)
        {
            using (var repositorio = new RepositorioBase())
            {
                var query = String.Format("SELECT TOP(1) 1 FROM DBO.SEL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO_MULTIPLA WHERE CD_TABELA_CONTABIL = {0} AND CD_EMPRESA = {1} ORDER BY NR_SEQUENCIA", lancamento.CodigoTabelaContabil.Value, lancamento.CodigoEmpresa);
                // When no row is found the null result becomes false.
                return repositorio.BuscarPorQuery<Boolean?>(query.ToString()) ?? false;
            }
        }

        /// <summary>
        /// A company with no row in the retained-tax configuration gets false, so its dates fall
        /// back to the posting date.
        /// </summary>
        private Boolean IsUtilizarDataImpostoRetido(Int32 codigoEmpresa)
        {
            using (var repositorio = new RepositorioBase())
            {
                var query = $"SELECT NR_TIPO_DATA FROM TBL_EMPRESAS_CONFIGURACAO_IMPOSTOS_RETIDOS_GERAR_CP WHERE CD_EMPRESA = {codigoEmpresa}";                
                return repositorio.BuscarPorQuery<Boolean?>(query.ToString()) ?? false;
            }
        }

        /// <summary>
        /// Loads a table's configuration rows, each giving credit and debit accounts, their source
        /// kinds, a value rule and a standard history. The rows are returned only when the table is
        /// flagged X_MULTIPLA_CONTABILIZACAO = 1, and the LEFT JOIN keeps rows whose history is
        /// missing, leaving their description null.
        /// </summary>
        private IEnumerable<TabelaContabilConfiguracao> ObterConfiguracoesTabelaContabilMultipla(Int32 codigoTabelaContabil)
        {
            var query = new System.Text.StringBuilder();
            query.Append("SELECT TABELA_CONTABIL_CONFIGURACAO.CD_CONTA_CREDITO AS CODIGO_CONTA_CONTABIL_CREDITO, ");
            query.Append("       TABELA_CONTABIL_CONFIGURACAO.CD_CONTA_DEBITO AS CODIGO_CONTA_CONTABIL_DEBITO, ");
            query.Append("       TABELA_CONTABIL_CONFIGURACAO.DS_REGRA AS REGRA, ");
            query.Append("       TABELA_CONTABIL_CONFIGURACAO.CD_HISTORICO_PADRAO AS CODIGO_HISTORICO_CONTABIL, ");
            query.Append("       TABELA_CONTABIL_CONFIGURACAO.CD_ORIGEM_CREDITO AS ORIGEM_CONTA_CONTABIL_CREDITO, ");
            query.Append("       TABELA_CONTABIL_CONFIGURACAO.CD_ORIGEM_DEBITO AS ORIGEM_CONTA_CONTABIL_DEBITO, ");
            query.Append("       HISTORICO.DS_HISTORICO AS DESCRICAO_HISTORICO_CONTABIL ");
            query.Append("  FROM dbo.TBL_CONTABIL_TABELA_CONTABIL TABELA_CONTABIL WITH (NOLOCK) ");
            query.Append("  JOIN dbo.TBL_CONTABIL_TABELA_CONTABIL_CONFIGURACAO TABELA_CONTABIL_CONFIGURACAO WITH (NOLOCK) ");
            query.Append("    ON TABELA_CONTABIL.CD_TABELA_CONTABIL = TABELA_CONTABIL_CONFIGURACAO.CD_TABELA_CONTABIL ");
            query.Append("  LEFT JOIN dbo.TBL_CONTABIL_HISTORICO HISTORICO WITH (NOLOCK) ");
            query.Append("    ON TABELA_CONTABIL_CONFIGURACAO.CD_HISTORICO_PADRAO = HISTORICO.CD_HISTORICO ");
            query.Append($"WHERE TABELA_CONTABIL.CD_TABELA_CONTABIL = {codigoTabelaContabil} ");
            query.Append("   AND TABELA_CONTABIL.X_MULTIPLA_CONTABILIZACAO = 1 ");
            return DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<TabelaContabilConfiguracao>(query.ToString());
        }

        /// <summary>
        /// Builds the credit/debit pairs for one posting across every table and configuration row.
        /// Each side's account is resolved by its source kind. Product/service and subgroup sides
        /// add their own pairs through ObterContabilizacoesOrigem and leave that side null here.
        /// </summary>
        private IEnumerable<Dominio.Entidades.Contabilizacao.Contabilizacao> ObterContabilizacoes(Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento lancamento, IEnumerable<Int32> listaCodigoTabelaContabil, String origem = "")
        {
            var listaContaCreditoDebito = new List<Dominio.Entidades.Contabilizacao.Contabilizacao>();
            // The client and supplier accounts are looked up once per posting, before the loop,
            // whether or not any configuration row uses them.
            Int32? codigoContaContabilCliente = ObterContaContabilCliente(lancamento.CodigoEntidade, lancamento.CodigoEmpresa);
            Int32? codigoContaContabilFornecedor = ObterContaContabilFornecedor(lancamento.CodigoEntidade, lancamento.CodigoEmpresa);
            // Built once per posting with the item and stock-nature flags that Contabilizar has
            // just set; it supplies the values and the aggregated costs for every configuration
            // row.
            var contabilizacaoPorTabelasValor = ContabilizacaoValor.Criar(_origemContabilizacao, lancamento.CodigoLancamento, lancamento.NumeroParcela, lancamento.CodigoItemBaixa, _contabilizacaoLancamentoItens, _contabilizacaoNaturezaEstoque, lancamento.CodigoFilial);

            foreach (var codigoTabelaContabil in listaCodigoTabelaContabil)
            {
                foreach (var configuracao in ObterConfiguracoesTabelaContabilMultipla(codigoTabelaContabil))
                {
                    Int32? codigoContaContabilCredito = null;
                    Int32? codigoContaContabilDebito = null;

                    // The date is worked out per configuration row, because retained-tax rules can
                    // each point to a different payment date.
                    var dataLancamento = ObterDataLancamentoContabilizacao(lancamento, configuracao.Regra);

                    switch (configuracao.OrigemContaContabilCredito)
                    {
                        case OrigemCreditoDebitoContabilizacao.Informada:
                            codigoContaContabilCredito = configuracao.CodigoContaContabilCredito;
                            break;
                        case OrigemCreditoDebitoContabilizacao.Cliente:
                            codigoContaContabilCredito = codigoContaContabilCliente;
                            break;
                        case OrigemCreditoDebitoContabilizacao.Fornecedor:
                            codigoContaContabilCredito = codigoContaContabilFornecedor;
                            break;
                        case OrigemCreditoDebitoContabilizacao.ProdutoServico:
                        case OrigemCreditoDebitoContabilizacao.Subgrupo:
                            // Adds separate pairs for this side; the generic pair below can still
                            // be added with only the debit filled if the debit resolves.
                            listaContaCreditoDebito.AddRange(ObterContabilizacoesOrigem(lancamento, configuracao, TipoContaContabil.Credito, codigoTabelaContabil, dataLancamento));
                            break;
                        case OrigemCreditoDebitoContabilizacao.ContaCorrente:
                            // A missing current account resolves to 0 rather than null, so this
                            // side counts as resolved.
                            codigoContaContabilCredito = ObterCodigoContaContabilContaCorrente(lancamento.CodigoContaCorrente);
                            break;
                        case OrigemCreditoDebitoContabilizacao.CustosAgregados:
                            codigoContaContabilCredito = ObterCodigoContaContabilCustoAgregado(lancamento.CodigoLancamento, TipoContaContabil.Credito);
                            break;
                    }

                    switch (configuracao.OrigemContaContabilDebito)
                    {
                        case OrigemCreditoDebitoContabilizacao.Informada:
                            codigoContaContabilDebito = configuracao.CodigoContaContabilDebito;
                            break;
                        case OrigemCreditoDebitoContabilizacao.Cliente:
                            codigoContaContabilDebito = codigoContaContabilCliente;
                            break;
                        case OrigemCreditoDebitoContabilizacao.Fornecedor:
                            codigoContaContabilDebito = codigoContaContabilFornecedor;
                            break;
                        case OrigemCreditoDebitoContabilizacao.ProdutoServico:
                        case OrigemCreditoDebitoContabilizacao.Subgrupo:
                            listaContaCreditoDebito.AddRange(ObterContabilizacoesOrigem(lancamento, configuracao, TipoContaContabil.Debito, codigoTabelaContabil, dataLancamento));
                            break;
                        case OrigemCreditoDebitoContabilizacao.ContaCorrente:
                            codigoContaContabilDebito = ObterCodigoContaContabilContaCorrente(lancamento.CodigoContaCorrente);
                            break;
                        case OrigemCreditoDebitoContabilizacao.CustosAgregados:
                            codigoContaContabilDebito = ObterCodigoContaContabilCustoAgregado(lancamento.CodigoLancamento, TipoContaContabil.Debito);
                            break;
                    }

                    // ObterCodigoContaContabilCustoAgregado returns a non-nullable Int32, so the
                    // HasValue checks hold whenever both sides are CustosAgregados; those rows
                    // always take this per-cost branch.
                    if (configuracao.OrigemContaContabilCredito == OrigemCreditoDebitoContabilizacao.CustosAgregados && configuracao.OrigemContaContabilDebito == OrigemCreditoDebitoContabilizacao.CustosAgregados && codigoContaContabilCredito.HasValue && codigoContaContabilDebito.HasValue)
                    {
                        // One pair per aggregated cost of the production order, with each cost's
                        // own credit and debit accounts; the accounts resolved above are used only
                        // to enter this branch.
                        foreach (Dominio.Entidades.ProdutoProduzidoCustosAgregados custoAgregado in contabilizacaoPorTabelasValor.BuscarCustosAgregados(lancamento.CodigoLancamento))
                        {
                            // Costs of zero or less produce no entry.
                            if (custoAgregado.vlCusto <= 0) continue;

                            listaContaCreditoDebito.Add(new Dominio.Entidades.Contabilizacao.Contabilizacao
                            {
                                CodigoContaContabilCredito = contabilizacaoPorTabelasValor.BuscarContaContabilCustosAgregados(TipoContaContabil.Credito, custoAgregado.cdCustoAgregado),
                                CodigoContaContabilDebito = contabilizacaoPorTabelasValor.BuscarContaContabilCustosAgregados(TipoContaContabil.Debito, custoAgregado.cdCustoAgregado),
                                CodigoHistoricoContabil = configuracao.CodigoHistoricoContabil,
                                DataLancamento = dataLancamento,
                                DescricaoHistoricoContabil = configuracao.DescricaoHistoricoContabil,
                                Valor = custoAgregado.vlCusto
                            });
                        }

                        // The generic valued pair is skipped for cost rows, so their amount is not
                        // posted twice.
                        continue;
                    }

                    // A pair needs at least one side; a pair with only a credit or only a debit is
                    // still kept.
                    if (!codigoContaContabilCredito.HasValue && !codigoContaContabilDebito.HasValue) continue;

                    // The item code drives the value lookup, and the installment number stands in
                    // when there is no item; for installment 2 without an item, 2 is passed.
                    var codigoItem = lancamento.CodigoItem.HasValue ? lancamento.CodigoItem.Value : lancamento.NumeroParcela;
                    var valor = contabilizacaoPorTabelasValor.ObterValorLancamento(codigoTabelaContabil, configuracao.Regra, codigoItem, origem);

                    // Rules that evaluate to zero or a negative amount produce no entry.
                    if (valor <= 0) continue;

                    listaContaCreditoDebito.Add(new Dominio.Entidades.Contabilizacao.Contabilizacao
                    {
                        CodigoContaContabilCredito = codigoContaContabilCredito,
                        CodigoContaContabilDebito = codigoContaContabilDebito,
                        CodigoHistoricoContabil = configuracao.CodigoHistoricoContabil,
                        DataLancamento = dataLancamento,
                        DescricaoHistoricoContabil = configuracao.DescricaoHistoricoContabil,
                        Valor = valor
                    });
                }
            }

            return listaContaCreditoDebito;
        }

        /// <summary>
        /// Gets the pairs for a product/service or subgroup side from ContabilizacaoValorOrigem,
        /// with a missing item passed as 0, then stamps each pair with the date chosen for the
        /// configuration row.
        /// </summary>
        private IEnumerable<Dominio.Entidades.Contabilizacao.Contabilizacao> ObterContabilizacoesOrigem(Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento lancamento, TabelaContabilConfiguracao configuracao, TipoContaContabil tipoContaContabil, Int32 codigoTabelaContabil, DateTime dataLancamento)
        {
            var origemContabilizacao = tipoContaContabil == TipoContaContabil.Credito ? configuracao.OrigemContaContabilCredito : configuracao.OrigemContaContabilDebito;
            var contabilizacaoOrigem = ContabilizacaoValorOrigem.Criar(_origemContabilizacao, origemContabilizacao, tipoContaContabil, lancamento.CodigoLancamento, codigoTabelaContabil, _codigoUsuario);
            var listaContabilizacoes = contabilizacaoOrigem.ObterContabilizacoes(configuracao, lancamento.CodigoItem ?? 0, lancamento);

            foreach (var contabilizacao in listaContabilizacoes)
            {
                contabilizacao.DataLancamento = dataLancamento;
            }

            return listaContabilizacoes;
        }

        /// <summary>
        /// Uses the entity's client account; when there is none, the fallback in
        /// ValidarEntidadeContaContabil reads CD_CONTA_CTB_CLI.
        /// </summary>
        private Int32? ObterContaContabilCliente(Int32 codigoCliente, Int32 codigoEmpresa)
        {
            var entidade = new Entidade();
            var codigoContaContabilCliente = entidade.ObterContaContabil(codigoCliente, codigoEmpresa, TipoEntidade.Cliente);

            if (!codigoContaContabilCliente.HasValue) return ValidarEntidadeContaContabil(codigoEmpresa, codigoCliente, "CD_CONTA_CTB_CLI");

            return codigoContaContabilCliente;
        }

        /// <summary>
        /// Same lookup as the client one, but for the supplier account, falling back on
        /// CD_CONTA_CTB_FOR.
        /// </summary>
        private Int32? ObterContaContabilFornecedor(Int32 codigoFornecedor, Int32 codigoEmpresa)
        {
            var entidade = new Entidade();
            var codigoContaContabilFornecedor = entidade.ObterContaContabil(codigoFornecedor, codigoEmpresa, TipoEntidade.Fornecedor);

            if (!codigoContaContabilFornecedor.HasValue) return ValidarEntidadeContaContabil(codigoEmpresa, codigoFornecedor, "CD_CONTA_CTB_FOR");

            return codigoContaContabilFornecedor;
        }

        /// <summary>
        /// If the company generates accounting accounts automatically, this returns null and leaves
        /// the side unresolved. Otherwise it reads the given column from the entity's account
        /// table; callers only pass the two fixed column names.
        /// </summary>
        private Int32? ValidarEntidadeContaContabil(Int32 codigoEmpresa, Int32 codigoEntidade, String campoContaContabil)
        {
            if (DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<Boolean>($"SELECT X_GERA_CONTA_CTB_AUTOMATICA FROM TBL_EMPRESAS WHERE CD_EMPRESA = {codigoEmpresa}"))
                return default(Int32?);

            return DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<Int32?>($"SELECT {campoContaContabil} FROM TBL_ENTIDADES_CONTA_CONTABEIS WHERE CD_ENTIDADE = {codigoEntidade}");
        }

        /// <summary>
        /// A null current-account code is queried as 0, and a missing row returns 0.
        /// </summary>
        private Int32 ObterCodigoContaContabilContaCorrente(Int32? codigoContaCorrente)
        {
            var contaCorrente = DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<Dominio.Entidades.ContaCorrente>($"SELECT * FROM TBL_FINANCEIRO_CONTA_CORRENTE WHERE CD_CONTA_CORRENTE = {codigoContaCorrente ?? 0}");
            return contaCorrente == null ? default(Int32) : contaCorrente.cdContaCtb;
        }

        /// <summary>
        /// The document code is used as the production order code; the first aggregated cost found
        /// for that order decides which credit or debit column is read.
        /// </summary>
        private Int32 ObterCodigoContaContabilCustoAgregado(int codigoLancamento, TipoContaContabil tipoContaContabil)
        {
            var campoContaContabil = tipoContaContabil == TipoContaContabil.Credito ? "CD_CONTA_CONTABIL_CREDITO" : "CD_CONTA_CONTABIL_DEBITO";

            return DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<Int32>($"SELECT {campoContaContabil} FROM TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO WHERE CD_CUSTO = (SELECT TOP 1 CD_CUSTO_AGREGADO FROM TBL_PRODUTO_PRODUZIDO_CUSTOS_AGREGADOS WHERE CD_ORDEM_PRODUCAO = {codigoLancamento})");
        }

        /// <summary>
        /// For purchase notes only, and when the company flag is set and the rule mentions RETIDO,
        /// the date comes from the retained-tax record. Every other case uses the posting's own
        /// date.
        /// </summary>
        private DateTime ObterDataLancamentoContabilizacao(Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento lancamento, String regra)
        {
            var contabilizacaoDefinirDataImpostoRetido = _utilizarDataImpostoRetido && !String.IsNullOrEmpty(regra) && regra.Contains("RETIDO");

            if (_origemContabilizacao == OrigemContabilizacao.NotaCompra && contabilizacaoDefinirDataImpostoRetido)
            {
                // Only the first term of a combined rule is examined, with '@' stripped; for
                // "@ISS_RETIDO+@X" this gives "ISS_RETIDO".
                var lancamentoAnalisar = regra.Contains("+") ? regra.Split('+')[0].Replace("@", "") : regra.Replace("@", "");

                // "ISS" becomes "ISSQN" unless it is already there, so "ISS_RETIDO" becomes
                // "ISSQN_RETIDO" and matches the ISSQN column below.
                if (lancamentoAnalisar.Contains("ISS") && !lancamentoAnalisar.Contains("ISSQN"))
                    lancamentoAnalisar = lancamentoAnalisar.Replace("ISS", "ISSQN");

                // The issue date is used when no listed tax appears in the term.
                var campoData = "DT_EMISSAO";

                var listaCamposData = new List<String>();
                listaCamposData.Add("IPI");
                listaCamposData.Add("PIS");
                listaCamposData.Add("INSS");
                listaCamposData.Add("ISSQN");
                listaCamposData.Add("IRRF");
                listaCamposData.Add("COFINS");
                listaCamposData.Add("CSLL");

                // The first tax in list order wins; "PIS_COFINS_RETIDO" yields DT_PAGAMENTO_PIS,
                // and "ISSQN_RETIDO" yields DT_PAGAMENTO_ISSQN.
                foreach (var campoPagamento in listaCamposData)
                {
                    if (!lancamentoAnalisar.Contains(campoPagamento)) continue;

                    campoData = $"DT_PAGAMENTO_{campoPagamento}";
                    break;
                }

                using (var repositorio = new RepositorioBase())
                {
                    var query = $"SELECT {campoData} FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_RETIDO WHERE CD_ENTRADA = {lancamento.CodigoLancamento}";
                    var dataLancamento = repositorio.BuscarPorQuery<DateTime?>(query.ToString());
                    // A null date in the retained record falls back to the posting date.
                    return dataLancamento ?? lancamento.DataLancamento;
                }
            }

            return lancamento.DataLancamento;
        }

        private List<Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento> ObterLancamentos() => ContabilizacaoLancamento.Criar(_origemContabilizacao, _codigoLancamento, _numeroParcela, _codigoItemBaixa).ObterLancamentos();

        private IEnumerable<Int32> ObterListaCodigoTabelaContabilNaturezaEstoque(Int32 codigoLancamento) => ContabilizacaoNaturezaEstoque.Criar(_origemContabilizacao, codigoLancamento).ObterTabelasContabeis();

        /// <summary>
        /// Returns each distinct table code found on the items; items carrying 5, 5, 7 and none
        /// yield 5 and 7.
        /// </summary>
        private IEnumerable<Int32> ObterListaCodigoTabelaContabilItensLancamento(Int32 codigoLancamento) => ContabilizacaoLancamentoItens.Criar(_origemContabilizacao, codigoLancamento).ObterLancamentos().Where(x => x.CodigoTabelaContabil.HasValue).GroupBy(x => x.CodigoTabelaContabil).Select(x => x.Key.Value);

        /// <summary>
        /// Items are only considered for the four invoice origins, and only items that carry a
        /// table code count.
        /// </summary>
        private Boolean ExisteTabelaContabilItensLancamento(Int32 codigoLancamento)
        {
            if (_origemContabilizacao != OrigemContabilizacao.NotaCompra && _origemContabilizacao != OrigemContabilizacao.NotaVenda && _origemContabilizacao != OrigemContabilizacao.OutrasNotasSaida && _origemContabilizacao != OrigemContabilizacao.OutrasNotasEntrada)
                return false;

            return ContabilizacaoLancamentoItens.Criar(_origemContabilizacao, codigoLancamento).ObterLancamentos().Any(x => x.CodigoTabelaContabil.HasValue);
        }

        /// <summary>
        /// Deletes by the instance's key rather than by each posting's values. When manual entries
        /// are kept, rows with the manual flag null or 0 are still removed.
        /// </summary>
        private void RemoverContabilizacoesAnteriores()
        {
            using (var repositorio = new RepositorioBase())
            {
                var query = new System.Text.StringBuilder();
                query.Append("DELETE FROM DBO.TBL_CONTABIL_LANCAMENTOS_CTB ");
                query.Append($"WHERE CD_LANCAMENTO = {_codigoLancamento} ");
                query.Append($"  AND CD_ORIGEM = {(Int32)_origemContabilizacao} ");
                query.Append($"  AND NR_PARCELA = {_numeroParcela} ");
                query.Append($"  AND CD_ITEM_PARCELA = {_codigoItemBaixa} ");
                if (!_limparLancamentosManuais) query.Append(" AND (X_CONTABILIZACAO_MANUAL IS NULL OR X_CONTABILIZACAO_MANUAL = 0) ");
                repositorio.Query(query.ToString());
            }
        }

        /// <summary>
        /// The delete runs before any posting, so a posting that ends on the procedure path, or on
        /// neither path, still loses the key's earlier entries.
        /// </summary>
        public void Contabilizar(String origem = "")
        {
            RemoverContabilizacoesAnteriores();

            foreach (var lancamento in ObterLancamentos())
            {
                // Null postings are skipped.
                if (lancamento == null) continue;

                // This must be set before ObterContabilizacoes runs, because the date logic reads
                // it per configuration row.
                _utilizarDataImpostoRetido = IsUtilizarDataImpostoRetido(lancamento.CodigoEmpresa);

                var listaCodigoTabelaContabil = new List<Int32>();
                // Each document starts in header mode; a mode set for an earlier one does not carry over.
                _contabilizacaoLancamentoItens = false;
                _contabilizacaoNaturezaEstoque = false;

                // Table sources have a fixed priority: a header table with a multiple
                // configuration, then the item tables, then stock-nature tables. Only the item and
                // stock-nature branches switch on their mode flags.
                if (lancamento.CodigoTabelaContabil.HasValue && IsTabelaContabilMultipla(lancamento))
                {
                    listaCodigoTabelaContabil.Add(lancamento.CodigoTabelaContabil.Value);
                }
                else if (ExisteTabelaContabilItensLancamento(lancamento.CodigoLancamento))
                {
                    _contabilizacaoLancamentoItens = true;
                    listaCodigoTabelaContabil.AddRange(ObterListaCodigoTabelaContabilItensLancamento(lancamento.CodigoLancamento));
                }
                else if (IsOrigemPossuiContabilizacaoNaturezaEstoque())
                {
                    var listaCodigoTabelaContabilNaturezaEstoque = ObterListaCodigoTabelaContabilNaturezaEstoque(lancamento.CodigoLancamento);

                    // An empty stock-nature result leaves the flag false and the list empty, so
                    // the header table or the procedure decides below.
                    if (listaCodigoTabelaContabilNaturezaEstoque != null && listaCodigoTabelaContabilNaturezaEstoque.Count() > 0)
                    {
                        _contabilizacaoNaturezaEstoque = true;
                        listaCodigoTabelaContabil.AddRange(listaCodigoTabelaContabilNaturezaEstoque);
                    }
                }

                // A positive installment from the constructor replaces the posting's own number,
                // so the inserted rows match the delete key.
                if (_numeroParcela > 0)
                    lancamento.NumeroParcela = _numeroParcela;


                if (listaCodigoTabelaContabil.Count > 0 || lancamento.CodigoTabelaContabil > 0)
                {
                    if (listaCodigoTabelaContabil.Count == 0)
                        listaCodigoTabelaContabil.Add(lancamento.CodigoTabelaContabil.Value);

                    Contabilizar(lancamento, listaCodigoTabelaContabil, origem);
                    _contabilizacaoRealizadaProcedure = false;
                }
                else if (_permitirContabilizacaoProcedure && (lancamento.CodigoTabelaContabil == null || lancamento.CodigoTabelaContabil == 0))
                {
                    ContabilizarProcedure(lancamento);
                    _contabilizacaoRealizadaProcedure = true;
                }
            }
        }

        /// <summary>
        /// Removes the key's entries with the same manual-entry rule and posts nothing.
        /// </summary>
        public void ExcluirContabilizacao() => RemoverContabilizacoesAnteriores();

        /// <summary>
        /// Reports which path the most recent posting took; before any Contabilizar call it returns
        /// false, since both constructors set the field to false.
        /// </summary>
        public Boolean IsContabilizacaoRealizadaProcedure()
        {
            if (_contabilizacaoRealizadaProcedure == null)
            {
                throw new ContabilizacaoException("A contabilização não foi efetuada");
            }

            return _contabilizacaoRealizadaProcedure.Value;
        }

        #endregion
    }
}
