/*
 * Bundles the names of the launch table, services table, total-update procedure, code column and
 * products-total column for one kind of launch. All are set once by the constructor and read-only
 * afterward, since every setter is private.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.RegrasImpostoServico
{
    /// <summary>
    /// Informações comuns aos lançamentos de entradas/saídas/notas fiscais avulsas/contratos
    /// </summary>
    public sealed class LancamentoImpostoServicoTipo
    {
        #region Propriedades

        public string NomeCampoCodigoLancamento { get; private set; }
        public string NomeCampoTotalProdutos { get; private set; }
        public string NomeProcedureAtualizarTotalLancamento { get; private set; }
        public string NomeTabelaLancamento { get; private set; }
        public string NomeTabelaServicos { get; private set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Argument order is launch table, services table, procedure, code column, total column,
        /// not the property order; all five are strings, so swapping two still compiles, and no
        /// null or empty check is made.
        /// </summary>
        public LancamentoImpostoServicoTipo(string nomeTabelaLancamento, string nomeTabelaServicos,
            string nomeProcedureAtualizarTotalLancamento, string nomeCampoCodigoLancamento,
            string nomeCampoTotalProdutos)
        {
            NomeCampoCodigoLancamento = nomeCampoCodigoLancamento;
            NomeCampoTotalProdutos = nomeCampoTotalProdutos;
            NomeProcedureAtualizarTotalLancamento = nomeProcedureAtualizarTotalLancamento;
            NomeTabelaLancamento = nomeTabelaLancamento;
            NomeTabelaServicos = nomeTabelaServicos;
        }

        #endregion Construtores
    }
}
