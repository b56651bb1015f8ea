/*
 * Chooses, by accounting origin, a subclass that builds SQL listing the accounting table codes
 * linked through each document item's CME, then runs that SQL and returns the codes. Criar maps
 * the origin to a subclass. The caller then calls ObterTabelasContabeis, which asks the subclass
 * for its query text and reads one int per row. The posting code given at construction is the
 * document key in every query. A second class builds the header query of a sales-invoice posting.
 */
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System.Collections.Generic;
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal abstract class ContabilizacaoNaturezaEstoque
    {
        /// <summary>
        /// Document key that subclasses write straight into their WHERE clause as a number. Whether
        /// it is matched against an entry, posting or note column depends on the subclass.
        /// </summary>
        protected int _codigoLancamento;

        protected abstract string ObterSqlTabelasContabeisNaturezaEstoque();

        public ContabilizacaoNaturezaEstoque(int codigoLancamento)
        {
            _codigoLancamento = codigoLancamento;
        }

        /// <summary>
        /// Each call opens its own RepositorioBase and disposes it in finally, so the repository is
        /// released whether the query succeeds or throws.
        /// </summary>
        public IEnumerable<int> ObterTabelasContabeis()
        {
            var sql = ObterSqlTabelasContabeisNaturezaEstoque();

            var repositorio = new RepositorioBase();
            try
            {
                return repositorio.BuscarTodosPorQuery<int>(sql);
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        /// <summary>
        /// Both other-note origins share one class, which reads emitted notes for either direction.
        /// Any origin not listed here throws ContabilizacaoException.
        /// </summary>
        public static ContabilizacaoNaturezaEstoque Criar(OrigemContabilizacao origemContabilizacao, int codigoLancamento)
        {
            switch (origemContabilizacao)
            {
                case OrigemContabilizacao.NotaCompra:
                    return new ContabilizacaoNaturezaEstoqueNotaCompra(codigoLancamento);
                case OrigemContabilizacao.NotaVenda:
                    return new ContabilizacaoNaturezaEstoqueNotaVenda(codigoLancamento);
                case OrigemContabilizacao.OutrasNotasEntrada:
                case OrigemContabilizacao.OutrasNotasSaida:
                    return new ContabilizacaoNaturezaEstoqueOutrasNotas(codigoLancamento);
                default:
                    throw new ContabilizacaoException("Classe para realizar a contabilização do valor não implementada!");
            }
        }
    }


    internal sealed class ContabilizacaoLancamentoNotaVenda : ContabilizacaoLancamento
    {
        public ContabilizacaoLancamentoNotaVenda(int codigoLancamento, int numeroParcela)
            : base(codigoLancamento, numeroParcela, 0)
        { }

        /// <summary>
        /// Returns the TBL_NOTAS_FATURAMENTO row for the posting code, with parcel and item numbers
        /// fixed at 1. The payment type comes from a correlated subquery, which yields NULL when
        /// the payment form has no match.
        /// </summary>
        protected override string ObterSqlLancamento()
        {
            var query = new StringBuilder();
            query.Append("SELECT CD_LANCAMENTO AS CODIGO_LANCAMENTO, ");
            query.Append("       CD_CLIENTE AS CODIGO_ENTIDADE, ");
            query.Append("       CD_EMPRESA AS CODIGO_EMPRESA, ");
            query.Append("       CD_FILIAL AS CODIGO_FILIAL, ");
            query.Append("       DT_EMISSAO AS DATA_LANCAMENTO, ");
            query.Append("       NR_DOCUMENTO AS NUMERO_DOCUMENTO, ");
            query.Append("       CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO, ");
            query.Append("       CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO, ");
            query.Append("       1 AS NUMERO_PARCELA, ");
            query.Append("       1 AS CODIGO_ITEM_BAIXA, ");
            query.Append("       CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL, ");
            query.Append("       (SELECT CD_TIPO_PAGAMENTO FROM TBL_FINANCEIRO_FORMAS_PAGAMENTO WHERE CD_FORMA_PAGAMENTO = TBL_NOTAS_FATURAMENTO.CD_FORMA_PAGAMENTO) AS CODIGO_TIPO_PAGAMENTO ");
            query.Append("  FROM dbo.TBL_NOTAS_FATURAMENTO WITH (NOLOCK) ");
            query.Append(string.Format("WHERE CD_LANCAMENTO = {0}", _codigoLancamento));

            return query.ToString();
        }
    }
}
