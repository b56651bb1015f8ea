/*
 * Turns one side of a ledger configuration into entries whose account comes from the source
 * document's items. Criar picks a subclass by the source origin and by whether the account comes
 * from the subgroup or the product/service, and gives it the rule object of the same origin.
 * ObterContabilizacoes wraps the subclass's SQL as a derived table, adds the rule's expression as
 * the value column, runs it and keeps the positive rows. The account type set at construction
 * decides whether each entry fills the credit or the debit account, leaving the other null.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using Mivorio.Empresarial.Dominio.Entidades.Contabilizacao;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Lado de uma configuração cuja conta vem do produto/serviço ou do subgrupo: o SQL da
    /// subclasse dá uma linha por conta (CD_CONTA_CONTABIL) com os valores, e cada linha de valor
    /// positivo vira um lançamento só com esse lado. Criar escolhe a subclasse.
    /// </summary>
    internal abstract class ContabilizacaoValorOrigem
    {
        protected readonly TipoContaContabil _tipoContaContabil;
        /// <summary>
        /// The entry and ledger table codes are kept for the subclasses, which use them in the SQL
        /// they build; the code here never reads them.
        /// </summary>
        protected readonly int _codigoLancamento;
        protected readonly int? _codigoTabelaContabil;
        /// <summary>
        /// Supplies the value expression for the configuration's rule; Criar always pairs each
        /// origin with the rule class of that same origin.
        /// </summary>
        private readonly ContabilizacaoRegra _contabilizacaoRegra;

        protected ContabilizacaoValorOrigem(TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, ContabilizacaoRegra contabilizacaoRegra)
        {
            _tipoContaContabil = tipoContaContabil;
            _codigoLancamento = codigoLancamento;
            _codigoTabelaContabil = codigoTabelaContabil;
            _contabilizacaoRegra = contabilizacaoRegra;
        }

        /// <summary>
        /// The returned query must expose CD_CONTA_CONTABIL and every column the rule expression
        /// refers to. The defaults apply only to calls that omit the arguments;
        /// ObterContabilizacoes passes both.
        /// </summary>
        protected abstract string ObterSqlLancamentoOrigem(int codigoItem = 0, int codigoTipoPagamento = 1);

        /// <summary>
        /// Junta aos itens (aliasItens) a natureza de estoque (CME) e a sua contabilização na filial
        /// do lançamento (aliasLancamento); itens sem natureza continuam na consulta.
        /// </summary>
        protected string ObterSqlJoinNaturezaEstoque(string aliasItens, string aliasLancamento)
        {
            return $"   LEFT JOIN dbo.TBL_CME CME WITH (NOLOCK) ON {aliasItens}.CD_CME = CME.CD_CME " +
                   $"   LEFT JOIN dbo.TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK) ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME AND CME_CONTABILIZACAO.CD_FILIAL = {aliasLancamento}.CD_FILIAL ";
        }

        public List<Dominio.Entidades.Contabilizacao.Contabilizacao> ObterContabilizacoes(TabelaContabilConfiguracao configuracao, int codigoItem, Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento lancamento)
        {
            // The aliases match ContabilizacaoValor's properties, so Dapper maps each row by name.
            // The subclass query is a derived table, so the rule expression is evaluated once for
            // each row it returns.
            var sql = $"SELECT CD_CONTA_CONTABIL AS CodigoContaContabil, ({_contabilizacaoRegra.ObterRegra(configuracao.Regra)}) AS Valor FROM ({ObterSqlLancamentoOrigem(codigoItem, lancamento.CodigoTipoPagamento)}) AS ORIGEM";

            IEnumerable<Dominio.Entidades.Contabilizacao.ContabilizacaoValor> valores;
            using (var repositorio = new RepositorioBase())
            {
                // ToList reads every row before the using block disposes the repository, so the
                // connection is no longer needed when the rows are filtered.
                valores = repositorio.ConexaoBanco.Query<Dominio.Entidades.Contabilizacao.ContabilizacaoValor>(sql).ToList();
            }

            // Rows with zero or negative value are dropped. For example, rows (10, 150.00), (11,
            // 0) and (12, -5) on a credit side give one entry: credit account 10, value 150.00,
            // null debit account. The history and date come from the configuration and the entry
            // for every row.
            return valores.Where(x => x.Valor > 0).Select(x => new Dominio.Entidades.Contabilizacao.Contabilizacao
            {
                CodigoContaContabilCredito = _tipoContaContabil == TipoContaContabil.Credito ? x.CodigoContaContabil : null,
                CodigoContaContabilDebito = _tipoContaContabil == TipoContaContabil.Debito ? x.CodigoContaContabil : null,
                CodigoHistoricoContabil = configuracao.CodigoHistoricoContabil,
                DataLancamento = lancamento.DataLancamento,
                DescricaoHistoricoContabil = configuracao.DescricaoHistoricoContabil,
                Valor = x.Valor
            }).ToList();
        }

        public static ContabilizacaoValorOrigem Criar(OrigemContabilizacao origemContabilizacao, OrigemCreditoDebitoContabilizacao origemCreditoDebito, TipoContaContabil tipoContaContabil, int codigoLancamento, int? codigoTabelaContabil, int codigoUsuario)
        {
            // Any value other than Subgrupo selects the product/service class.
            var subgrupo = origemCreditoDebito == OrigemCreditoDebitoContabilizacao.Subgrupo;

            switch (origemContabilizacao)
            {
                case OrigemContabilizacao.NotaCompra:
                    if (subgrupo) return new ContabilizacaoValorOrigemNotaCompraSubgrupo(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraNotaCompraItens());
                    return new ContabilizacaoValorOrigemNotaCompraProdutoServico(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraNotaCompraItens());
                case OrigemContabilizacao.NotaVenda:
                    if (subgrupo) return new ContabilizacaoValorOrigemNotaVendaSubgrupo(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraNotaVendaItens());
                    return new ContabilizacaoValorOrigemNotaVendaProdutoServico(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraNotaVendaItens());
                // Incoming and outgoing other notes share the same classes and rule.
                case OrigemContabilizacao.OutrasNotasEntrada:
                case OrigemContabilizacao.OutrasNotasSaida:
                    if (subgrupo) return new ContabilizacaoValorOrigemOutrasNotasSubgrupo(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraOutrasNotasItens());
                    return new ContabilizacaoValorOrigemOutrasNotasProdutoServico(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraOutrasNotasItens());
                case OrigemContabilizacao.Requisicao:
                    if (subgrupo) return new ContabilizacaoValorOrigemRequisicaoSubgrupo(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraRequisicaoItens());
                    return new ContabilizacaoValorOrigemRequisicaoProdutoServico(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraRequisicaoItens());
                // Only production orders receive the user code.
                case OrigemContabilizacao.OrdemProducao:
                    if (subgrupo) return new ContabilizacaoValorOrigemOrdemProducaoSubgrupo(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraOrdemProducaoItens(), codigoUsuario);
                    return new ContabilizacaoValorOrigemOrdemProducaoProdutoServico(tipoContaContabil, codigoLancamento, codigoTabelaContabil, new ContabilizacaoRegraOrdemProducaoItens(), codigoUsuario);
                // Any other origin throws, so the factory never returns null.
                default:
                    throw new ContabilizacaoException("Classe para contabilização do valor de origem não implementada!");
            }
        }
    }
}
