/*
 * Finds the accounting table of the document behind a payable or receivable title, but only when
 * that table is set to be posted at settlement. A public Buscar method loads the title by code. A
 * private helper then picks which document code on the title to follow and reads that document's
 * table code. VerificarTabelaComContabilizacaoSomenteNaBaixa turns that code into a table through
 * the accounting repository. A title with no linked document code yields null.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class BuscaTabelaContabilBaixaServico
    {
        #region Variáveis
        private readonly IRepositorioBase _repositorioBase;
        private readonly FaturamentoRepositorio _repositorioFaturamento;
        private readonly ContabilidadeRepositorio _repositorioContabilidade;
        #endregion

        #region Construtor
        /// <summary>
        /// Both repositories are built on the base repository passed in, so all lookups go through
        /// that one instance.
        /// </summary>
        public BuscaTabelaContabilBaixaServico(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
            _repositorioFaturamento = new FaturamentoRepositorio(repositorioBase);
            _repositorioContabilidade = new ContabilidadeRepositorio(repositorioBase);
        }
        #endregion

        #region METODOS PRIVADOS
        /// <summary>
        /// OutrasNotas is checked before Entrada, so a title carrying both codes takes its table
        /// from OutrasNotas.
        /// </summary>
        private int? ObterCodigoTabelaLancamentoPagar(TituloPagar titulo)
        {
            if (titulo.CodigoOutrasNotas.HasValue)
                return _repositorioFaturamento.ObterEntidade<OutrasNotas>(titulo.CodigoOutrasNotas.Value).CodigoTabelaContabil;
            if (titulo.CodigoEntrada.HasValue)
                return _repositorioFaturamento.ObterEntidade<Entities.Faturamento.Entrada>(titulo.CodigoEntrada.Value).CodigoTabelaContabil;
            return null;
        }
        /// <summary>
        /// NotaFiscal is checked before OutrasNotas; the first code present decides which document
        /// supplies the table.
        /// </summary>
        private int? ObterCodigoTabelaLancamentoReceber(TituloReceber titulo)
        {
            if (titulo.CodigoNotaFaturamento.HasValue)
                return _repositorioFaturamento.ObterEntidade<Entities.Faturamento.NotaFiscal.NotaFiscal>(titulo.CodigoNotaFaturamento.Value).CodigoTabelaContabil;
            if (titulo.CodigoOutrasNotas.HasValue)
                return _repositorioFaturamento.ObterEntidade<OutrasNotas>(titulo.CodigoOutrasNotas.Value).CodigoTabelaContabil;
            return null;
        }
        /// <summary>
        /// A null code skips the repository call and returns null.
        /// </summary>
        private TabelaContabil VerificarTabelaComContabilizacaoSomenteNaBaixa(int? codigoTabela)
        {
            return codigoTabela != null
                ? _repositorioContabilidade.BuscarTabelaContabilComContabilizacaoNaBaixa(codigoTabela.Value)
                : null;
        }
        #endregion

        #region METODOS PÚBLICOS

        public TabelaContabil BuscarTabelaPagar(int codigoLancamento) =>
            VerificarTabelaComContabilizacaoSomenteNaBaixa(
            ObterCodigoTabelaLancamentoPagar(
            new FinanceiroRepositorio(_repositorioBase).ObterEntidade<TituloPagar>(codigoLancamento)));
        public TabelaContabil BuscarTabelaReceber(int codigoLancamento) =>
            VerificarTabelaComContabilizacaoSomenteNaBaixa(
            ObterCodigoTabelaLancamentoReceber(
                new FinanceiroRepositorio(_repositorioBase).ObterEntidade<TituloReceber>(codigoLancamento)));
        #endregion
    }
}
