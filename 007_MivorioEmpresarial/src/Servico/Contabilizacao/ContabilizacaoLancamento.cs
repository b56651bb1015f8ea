/*
 * Builds and runs the SQL that returns the accounting entries for one posting, choosing the query
 * by the posting's origin. Criar maps an OrigemContabilizacao value to a subclass. Each subclass
 * supplies its own query through ObterSqlLancamento, and ObterLancamentos runs that query and maps
 * the rows to domain entries. The codes given at creation are kept in read-only fields so
 * subclasses can use them when building the SQL.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Dominio.Entidades.Contabilizacao;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Each concrete origin is a subclass that only has to provide the query text; the fetching and
    /// cleanup live here.
    /// </summary>
    abstract class ContabilizacaoLancamento
    {
        protected readonly int _codigoLancamento;
        protected readonly int _numeroParcela;
        /// <summary>
        /// Stays 0 unless a caller passes it; Criar passes it only for the two settlement origins.
        /// </summary>
        protected readonly int _codigoItem;

        /// <summary>
        /// Returns the complete query text; the repository maps its result columns onto the domain
        /// entry type.
        /// </summary>
        protected abstract string ObterSqlLancamento();

        public ContabilizacaoLancamento(int codigoLancamento, int numeroParcela, int codigoItem = 0)
        {
            _codigoLancamento = codigoLancamento;
            _numeroParcela = numeroParcela;
            this._codigoItem = codigoItem;
        }

        /// <summary>
        /// The fully qualified return type names the domain entity, which shares this class's name.
        /// A new repository is opened on each call and disposed in finally, so it is released
        /// whether the query succeeds or throws; exceptions reach the caller unchanged.
        /// </summary>
        public List<Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento> ObterLancamentos()
        {
            RepositorioBase repositorio = new RepositorioBase();
            string sql = ObterSqlLancamento();

            try
            {
                return repositorio.BuscarTodosPorQuery<Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento>(sql).ToList();
            }
            catch
            {
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Paired origins, such as the entrada and saida variants, share one subclass. For example,
        /// Criar(OrigemContabilizacao.ContasPagarBaixa, 10, 2, 5) keeps item 5, while the same
        /// values with NotaCompra drop the item and leave it at 0.
        /// </summary>
        public static ContabilizacaoLancamento Criar(OrigemContabilizacao origemContabilizacao, int codigoLancamento,
            int numeroParcela = 1, int codigoItem = 0)
        {
            switch(origemContabilizacao)
            {
                case OrigemContabilizacao.NotaCompra:
                    return new ContabilizacaoLancamentoNotaCompra(codigoLancamento, numeroParcela);
                case OrigemContabilizacao.NotaVenda:
                    return new ContabilizacaoLancamentoNotaVenda(codigoLancamento, numeroParcela);
                case OrigemContabilizacao.OutrasNotasEntrada:
                case OrigemContabilizacao.OutrasNotasSaida:
                    return new ContabilizacaoLancamentoOutrasNotas(codigoLancamento, numeroParcela);
                case OrigemContabilizacao.LancamentoDiarioEntrada:
                case OrigemContabilizacao.LancamentoDiarioSaida:
                    return new ContabilizacaoLancamentoDiario(codigoLancamento, numeroParcela);
                case OrigemContabilizacao.Requisicao:
                    return new ContabilizacaoLancamentoRequisicao(codigoLancamento, numeroParcela);
                case OrigemContabilizacao.ConhecimentoTransporte:
                    return new ContabilizacaoLancamentoConhecimentoTransporte(codigoLancamento, numeroParcela);
                case OrigemContabilizacao.ContasPagarBaixa:
                    return new ContabilizacaoLancamentoContasPagarBaixa(codigoLancamento, numeroParcela, codigoItem);
                case OrigemContabilizacao.ContasReceberBaixa:
                    return new ContabilizacaoLancamentoContasReceberBaixa(codigoLancamento, numeroParcela, codigoItem);
                case OrigemContabilizacao.ContasReceberNotaFaturamento:
                    return new ContabilizacaoLancamentoContasReceberBaixaNotasFaturamento(codigoLancamento, numeroParcela);
                case OrigemContabilizacao.OrdemProducao:
                    return new ContabilizacaoLancamentoOrdemProducao(codigoLancamento, numeroParcela);
                // Any origin without a case, including new enum members, fails here with a
                // ContabilizacaoException instead of returning null.
                default:
                    throw new ContabilizacaoException("Classe para contabilização do lançamento não implementada!");
            }
        }
    }
}
