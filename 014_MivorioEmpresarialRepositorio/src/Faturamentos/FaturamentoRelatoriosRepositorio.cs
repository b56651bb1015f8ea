/*
 * Runs the billing report insert statements. Each public Inserir method passes its filter, and for
 * some also the competence filter, to the RetornarSql builder of the same report kind, then
 * executes the returned SQL through the repository base. The methods share only that base and the
 * stored user code, so callers may use them in any order.
 */
using Mivorio.Empresarial.DBO;
using System;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    public partial class FaturamentoRelatoriosRepositorio
    {
        /// <summary>
        /// Set from RepositorioBaseEmpresarial.ObterInstancia when the object is built, and used to
        /// execute every statement of this class.
        /// </summary>
        private readonly IRepositorioBase _repositorioBase;
        private readonly int _codigoUsuario;

        /// <summary>
        /// Stores the user code and does not validate it.
        /// </summary>
        public FaturamentoRelatoriosRepositorio(int codigoUsuario)
        {
            _repositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
            _codigoUsuario = codigoUsuario;
        }

        /// <summary>
        /// Rewrites the caller's string in place, prefixing column alvo with correcao and a dot and
        /// optionally renaming it. For example, filtro "VALOR &gt; 0" with correcao "f" becomes
        /// "f.VALOR &gt; 0", or "f.VL &gt; 0" when substituirAlvo is "VL".
        /// </summary>
        private void CorrigirFiltros(ref string filtro, string correcao, string alvo, string substituirAlvo = null)
        {
            // Only occurrences followed by a space are replaced, so an alvo at the very end of the
            // filter stays unchanged; a null filtro throws.
            filtro = filtro.Replace(alvo + " ", correcao + "." + (substituirAlvo ?? alvo) + " ");
        }

        /// <summary>
        /// Builds the SQL and runs it in one call, returning nothing to the caller.
        /// </summary>
        public void InserirRelatorioFaturamentoProduto(string filtro)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoProduto(filtro));
        }
        
        /// <summary>
        /// Passes dsFitroCompetencia to the builder alongside the general filter.
        /// </summary>
        public void InserirRelatorioFaturamentoServico(string filtro, string dsFitroCompetencia)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoServico(filtro, dsFitroCompetencia));
        }

        public void InserirRelatorioFaturamentoFormaPagamentoProduto(string filtro)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoFormaPagamentoProduto(filtro));
        }

        public void InserirRelatorioFaturamentoFormaPagamentoServico(string filtro, string dsFitroCompetencia)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoFormaPagamentoServico(filtro, dsFitroCompetencia));
        }
        
        public void InserirRelatorioFaturamentoFormaPagamentoAgrupado(string filtro, string dsFitroCompetencia)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoFormaPagamentoAgrupada(filtro, dsFitroCompetencia));
        }

        public void InserirRelatorioFaturamentoCarteiraAgrupado(string filtro, string dsFitroCompetencia)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoCarteiraAgrupada(filtro, dsFitroCompetencia));
        }
        
        public void InserirRelatorioFaturamentoCarteiraProduto(string filtro)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoCarteiraProduto(filtro));
        }
        
        public void InserirRelatorioFaturamentoCarteiraServico(string filtro, string dsFitroCompetencia)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoCarteiraServico(filtro, dsFitroCompetencia));
        }
        
        /// <summary>
        /// Follows the same pattern, with the builder for other notes.
        /// </summary>
        public void InserirRelatorioFaturamentoFormaPagamentoOutrasNotas(string filtro)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoFormaPagamentoOutrasNotas(filtro));
        }
        
        public void InserirRelatorioFaturamentoFormaPagamentoAgrupadoOutrasNotas(string filtro, string dsFitroCompetencia)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoFormaPagamentoAgrupadaOutrasNotas(filtro, dsFitroCompetencia));
        }
        
        public void InserirRelatorioFaturamentoCarteiraProdutoOutrasNotas(string filtro)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoCarteiraProdutoOutrasNotas(filtro));
        }
        
        public void InserirRelatorioFaturamentoCarteiraAgrupadoOutrasNotas(string filtro, string dsFitroCompetencia)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoCarteiraAgrupadaOutrasNotas(filtro, dsFitroCompetencia));
        }

        public void InserirRelatorioFaturamentoProdutoOutrasNotas(string filtro)
        {
            _repositorioBase.ExecutarComando(RetornarSqlInsercaoFaturamentoProdutoOutrasNotas(filtro));
        }
    }
}
