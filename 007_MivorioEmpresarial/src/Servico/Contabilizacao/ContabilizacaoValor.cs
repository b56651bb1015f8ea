/*
 * Computes the amount to post for one accounting entry by wrapping source-specific SQL in a SUM
 * query. A subclass supplies the rows through ObterSqlLancamento. A ContabilizacaoRegra turns the
 * configured rule into the summed expression. ObterValorLancamento then filters by accounting
 * table and runs the query on a new RepositorioBase connection. Criar picks the subclass and its
 * matching rule object from the origin and two flags. Two further helpers read a production
 * order's aggregated costs and a cost's credit or debit account, and neither uses the instance
 * fields.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Valor a contabilizar de um lançamento: cada subclasse dá o SQL dos valores da sua origem
    /// (uma linha por tabela contábil) e a regra da configuração escolhe a coluna ou a conta feita
    /// com elas. Criar escolhe a subclasse.
    /// </summary>
    internal abstract class ContabilizacaoValor
    {
        /// <summary>
        /// The entry code and instalment number are stored for subclasses to build their SQL from.
        /// The base class itself never reads them.
        /// </summary>
        protected readonly int _codigoLancamento;
        protected readonly int _numeroParcela;
        /// <summary>
        /// Código da filial do lançamento.
        /// </summary>
        protected readonly int dw;
        /// <summary>
        /// This is the rule translator chosen by Criar. It is private, so subclasses reach it only
        /// through ObterValorLancamento.
        /// </summary>
        private readonly ContabilizacaoRegra _contabilizacaoRegra;

        /// <summary>
        /// The constructor is protected, so instances normally come from Criar, which pairs each
        /// subclass with the rule class it expects.
        /// </summary>
        protected ContabilizacaoValor(int codigoLancamento, ContabilizacaoRegra contabilizacaoRegra, int codigoFilial, int numeroParcela)
        {
            _codigoLancamento = codigoLancamento;
            _contabilizacaoRegra = contabilizacaoRegra;
            _numeroParcela = numeroParcela;
            dw = codigoFilial;
        }

        /// <summary>
        /// Returns the inner SELECT that ObterValorLancamento wraps as LANCAMENTO. The result must
        /// expose a CD_TABELA_CONTABIL column plus every column the translated rule refers to.
        /// codigoItem is passed through unchanged from ObterValorLancamento.
        /// </summary>
        protected abstract string ObterSqlLancamento(int codigoItem = 0);

        /// <summary>
        /// Soma a regra sobre as linhas da tabela contábil; sem linhas o valor é 0. A origem
        /// (ContasPagarBaixa, ContasReceberBaixa, ContasReceberNotaFaturamento) ajusta antes as
        /// variáveis da regra às colunas da baixa.
        /// </summary>
        public decimal ObterValorLancamento(int codigoTabelaContabil, string regra, int codigoItem = 0, string origem = "")
        {
            // The adjustment needs both origin and rule to be non-empty. If either is empty, the
            // rule goes to ObterRegra exactly as given.
            if (!string.IsNullOrEmpty(origem) && !string.IsNullOrEmpty(regra))
                regra = _contabilizacaoRegra.AjustarRegra(regra, origem);

            // Example: a rule translated to VL_TOTAL gives SELECT SUM(VL_TOTAL) FROM (inner SQL)
            // AS LANCAMENTO WHERE CD_TABELA_CONTABIL = @codigoTabelaContabil. Only the table code
            // travels as a parameter; the rule and the inner SQL become part of the statement
            // text.
            var sql = $"SELECT SUM({_contabilizacaoRegra.ObterRegra(regra)}) FROM ({ObterSqlLancamento(codigoItem)}) AS LANCAMENTO WHERE CD_TABELA_CONTABIL = @codigoTabelaContabil";

            // Each call opens and disposes its own RepositorioBase, so no connection is shared
            // between calls.
            using (var repositorio = new RepositorioBase())
            {
                // SUM over no matching rows returns NULL, which is read as a null decimal? and
                // then turned into 0. For example, a table code with no rows in the inner SQL
                // yields 0, not an exception.
                return repositorio.ConexaoBanco.QueryFirstOrDefault<decimal?>(sql, new { codigoTabelaContabil }) ?? 0;
            }
        }

        /// <summary>
        /// Lists the aggregated costs of one production order, mapping each column to the entity's
        /// properties through the AS aliases. ToList reads every row before the connection is
        /// disposed.
        /// </summary>
        public IEnumerable<Dominio.Entidades.ProdutoProduzidoCustosAgregados> BuscarCustosAgregados(int codigoOrdemProducao)
        {
            using (var repositorio = new RepositorioBase())
            {
                return repositorio.ConexaoBanco.Query<Dominio.Entidades.ProdutoProduzidoCustosAgregados>("SELECT CD_ID AS cdId, CD_ORDEM_PRODUCAO AS cdOrdemProducao, CD_PRODUTO_PRODUZIDO AS cdProdutoProduzido, CD_CUSTO_AGREGADO AS cdCustoAgregado, PR_CUSTO AS prCusto, VL_CUSTO AS vlCusto FROM TBL_PRODUTO_PRODUZIDO_CUSTOS_AGREGADOS WHERE CD_ORDEM_PRODUCAO = @codigoOrdemProducao", new { codigoOrdemProducao }).ToList();
            }
        }

        public int? BuscarContaContabilCustosAgregados(TipoContaContabil tipoContaContabil, int codigoCustoAgregado)
        {
            // Only Credito selects the credit column; any other TipoContaContabil value reads the
            // debit column.
            var campoContaContabil = tipoContaContabil == TipoContaContabil.Credito ? "CD_CONTA_CONTABIL_CREDITO" : "CD_CONTA_CONTABIL_DEBITO";

            using (var repositorio = new RepositorioBase())
            {
                // Returns null when no cost row matches or the chosen column is NULL. When several
                // rows match, the first row the database returns is used.
                return repositorio.ConexaoBanco.QueryFirstOrDefault<int?>($"SELECT {campoContaContabil} FROM TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO WHERE CD_CUSTO = @codigoCustoAgregado", new { codigoCustoAgregado });
            }
        }

        /// <summary>
        /// As notas contabilizam pelos itens quando as tabelas vêm dos itens, senão pela natureza
        /// de estoque quando vêm dela, senão pelo cabeçalho.
        /// </summary>
        public static ContabilizacaoValor Criar(OrigemContabilizacao origemContabilizacao, int codigoLancamento, int numeroParcela, int codigoItemBaixa, bool contabilizacaoLancamentoItens, bool contabilizacaoNaturezaEstoque, int codigoFilial)
        {
            // For the three note origins, contabilizacaoLancamentoItens takes precedence over
            // contabilizacaoNaturezaEstoque. For example, NotaVenda with both flags true yields
            // ContabilizacaoValorNotaVendaItens paired with ContabilizacaoRegraNotaVendaItens.
            switch (origemContabilizacao)
            {
                case OrigemContabilizacao.NotaCompra:
                    if (contabilizacaoLancamentoItens)
                        return new ContabilizacaoValorNotaCompraItens(codigoLancamento, new ContabilizacaoRegraNotaCompraItens(), codigoFilial, numeroParcela);
                    // The stock-nature variant reuses the header rule class,
                    // ContabilizacaoRegraNotaCompra, rather than the items rule class.
                    if (contabilizacaoNaturezaEstoque)
                        return new ContabilizacaoValorNotaCompraNaturezaEstoque(codigoLancamento, new ContabilizacaoRegraNotaCompra(), codigoFilial, numeroParcela);
                    return new ContabilizacaoValorNotaCompra(codigoLancamento, new ContabilizacaoRegraNotaCompra(), codigoFilial, numeroParcela);
                case OrigemContabilizacao.NotaVenda:
                    if (contabilizacaoLancamentoItens)
                        return new ContabilizacaoValorNotaVendaItens(codigoLancamento, new ContabilizacaoRegraNotaVendaItens(), codigoFilial, numeroParcela);
                    if (contabilizacaoNaturezaEstoque)
                        return new ContabilizacaoValorNotaVendaNaturezaEstoque(codigoLancamento, new ContabilizacaoRegraNotaVenda(), codigoFilial, numeroParcela);
                    return new ContabilizacaoValorNotaVenda(codigoLancamento, new ContabilizacaoRegraNotaVenda(), codigoFilial, numeroParcela);
                case OrigemContabilizacao.OutrasNotasEntrada:
                // Incoming and outgoing other notes build the same classes, and the direction is
                // not passed to them.
                case OrigemContabilizacao.OutrasNotasSaida:
                    if (contabilizacaoLancamentoItens)
                        return new ContabilizacaoValorOutrasNotasItens(codigoLancamento, new ContabilizacaoRegraOutrasNotasItens(), codigoFilial, numeroParcela);
                    if (contabilizacaoNaturezaEstoque)
                        return new ContabilizacaoValorOutrasNotasNaturezaEstoque(codigoLancamento, new ContabilizacaoRegraOutrasNotas(), codigoFilial, numeroParcela);
                    return new ContabilizacaoValorOutrasNotas(codigoLancamento, new ContabilizacaoRegraOutrasNotas(), codigoFilial, numeroParcela);
                case OrigemContabilizacao.LancamentoDiarioEntrada:
                case OrigemContabilizacao.LancamentoDiarioSaida:
                    // Of all the branches, only the daily entry rule receives the origin value, so
                    // its rule object knows whether the entry is incoming or outgoing.
                    return new ConbilizacaoValorLancamentoDiario(codigoLancamento, new ContabilizacaoRegraLancamentoDiario(origemContabilizacao), codigoFilial, numeroParcela);
                // This origin and the ones after it ignore both flags and always build a single
                // subclass with its own rule class.
                case OrigemContabilizacao.Requisicao:
                    return new ContabilizacaoValorRequisicao(codigoLancamento, new ContabilizacaoRegraRequisicao(), codigoFilial, numeroParcela);
                case OrigemContabilizacao.ConhecimentoTransporte:
                    return new ContabilizacaoValorConhecimentoTransporte(codigoLancamento, new ContabilizacaoRegraConhecimentoTransporte(), codigoFilial, numeroParcela);
                case OrigemContabilizacao.ContasPagarBaixa:
                    return new ContabilizacaoValorContasAPagarBaixa(codigoLancamento, new ContabilizacaoRegraTitulosAPagarBaixa(), codigoFilial, numeroParcela);
                case OrigemContabilizacao.ContasReceberBaixa:
                    return new ContabilizacaoValorContasAReceberBaixa(codigoLancamento, new ContabilizacaoRegraTitulosAReceberBaixa(), codigoFilial, numeroParcela);
                case OrigemContabilizacao.ContasReceberNotaFaturamento:
                    return new ContabilizacaoValorContasAReceberBaixaNotaFaturamento(codigoLancamento, new ContabilizacaoRegraTitulosAReceberNotaFaturamento(), codigoFilial, numeroParcela);
                case OrigemContabilizacao.OrdemProducao:
                    return new ContabilizacaoValorOrdemProducao(codigoLancamento, new ContabilizacaoRegraOrdemProducao(), codigoFilial, numeroParcela);
                default:
                    // Any origin not listed above raises ContabilizacaoException instead of
                    // returning null.
                    throw new ContabilizacaoException("Classe para contabilização do valor não implementada!");
            }
        }
    }
}
