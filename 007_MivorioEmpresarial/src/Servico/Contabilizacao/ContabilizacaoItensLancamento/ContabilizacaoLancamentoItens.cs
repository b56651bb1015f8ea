/*
 * Picks a query builder for an accounting origin and runs the SQL it supplies. Criar maps
 * OrigemContabilizacao to a subclass that holds the entry code. The subclass writes the SQL text,
 * and the base methods run it through a RepositorioBase that is created for each call and disposed
 * in finally, so no connection state is shared between calls.
 */
using Mivorio.Empresarial.Dominio.Entidades.Contabilizacao;
using Mivorio.Empresarial.Dominio.Excecoes;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Servico.Contabilizacao.ContabilizacaoItensLancamento
{
    using ContabilizacaoLancamento = Dominio.Entidades.Contabilizacao.ContabilizacaoLancamento;

    internal abstract class ContabilizacaoLancamentoItens
    {
        #region Atributos
        /// <summary>
        /// Entry code that subclasses format into their WHERE clauses; it is set once, in the
        /// constructor.
        /// </summary>
        protected int _codigoLancamento;
        #endregion

        #region Construtores
        public ContabilizacaoLancamentoItens(int codigoLancamento)
        {
            _codigoLancamento = codigoLancamento;
        }
        #endregion

        #region Metodos Abstratos
        /// <summary>
        /// Subclasses return SQL that yields one int column of accounting table codes for the
        /// entry.
        /// </summary>
        protected abstract string ObterSqlTabelasContabeisLancamentoItens();
        protected abstract string ObterSqlLancamentoItens();
        #endregion

        #region Methods
        public IEnumerable<int> ObterCodigosTabelasContabeis()
        {
            string comando = ObterSqlTabelasContabeisLancamentoItens();

            RepositorioBase repositorioBase = new RepositorioBase();
            try
            {
                return repositorioBase.BuscarTodosPorQuery<int>(comando);
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }

        /// <summary>
        /// ToList runs inside the try, so any failure while querying or mapping rows comes out as a
        /// ContabilizacaoException with a fixed message, not the original exception.
        /// </summary>
        public List<ContabilizacaoLancamento> ObterLancamentos()
        {
            RepositorioBase repositorioBase = new RepositorioBase();
            string comando = ObterSqlLancamentoItens();
            try
            {
                return repositorioBase.BuscarTodosPorQuery<ContabilizacaoLancamento>(comando.ToString()).ToList();
            }
            catch
            {
                throw new ContabilizacaoException("Problema ao buscar dados de contabilização.");
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }

        public static ContabilizacaoLancamentoItens Criar(OrigemContabilizacao origemContabilizacao, int codigoLancamento)
        {
            switch (origemContabilizacao)
            {
                case OrigemContabilizacao.NotaCompra:
                    return new ContabilizacaoLancamentoNotaCompraItens(codigoLancamento);

                case OrigemContabilizacao.NotaVenda:
                    return new ContabilizacaoLancamentoNotaVendaItens(codigoLancamento);

                // Both other-note origins share one builder, and any origin without a case here
                // throws ContabilizacaoException.
                case OrigemContabilizacao.OutrasNotasEntrada:
                case OrigemContabilizacao.OutrasNotasSaida:
                    return new ContabilizacaoLancamentoOutrasNotasItens(codigoLancamento);

                default:
                    throw new ContabilizacaoException("Classe para realizar a contabilização do valor não implementada!");
            }
        }
        #endregion
    }
}
