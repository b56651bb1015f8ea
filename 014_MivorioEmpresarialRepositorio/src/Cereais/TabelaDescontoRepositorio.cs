/*
 * Reads and saves discount tables through an injected IRepositorioBase, looked up by table code or
 * by material and branch.
 */
namespace Mivorio.Empresarial.Repositorio.Cereais
{
    using System.Collections.Generic;
    using Entities;
    using Entities.Cereais;
    using Entities.Cereais.Contratos;
    using Mivorio.Mapper;
    using Mivorio.Empresarial.DBO;

    public class TabelaDescontoRepositorio
    {
        #region ATRIBUTOS

        private readonly IRepositorioBase _respositorioBase;

        #endregion

        #region CONSTRUTORES

        /// <summary>
        /// The base must be supplied here; unlike PesagemRepositorio, there is no constructor that
        /// falls back to a shared instance.
        /// </summary>
        public TabelaDescontoRepositorio(IRepositorioBase repositorioBase)
        {
            this._respositorioBase = repositorioBase;
        }

        #endregion

        #region METODOS

        public TabelaDesconto ObterTabelaDesconto(int codigoTabela)
        {
            return this._respositorioBase.BuscarPorQuery<TabelaDesconto>(new GeradorSql().GerarSqlSelecao<TabelaDesconto>(codigoTabela));
        }

        /// <summary>
        /// Same filter as ObterTabelasDescontos, but reads a single row where that method returns
        /// all matches.
        /// </summary>
        public TabelaDesconto ObterTabelaDesconto(int codigoMaterial, int codigoFilial)
        {
            return this._respositorioBase.BuscarPorQuery<TabelaDesconto>(string.Format("{0} WHERE CD_MATERIAL = {1} AND CD_FILIAL = {2}", new GeradorSql().GerarSqlSelecaoControles<TabelaDesconto>(), codigoMaterial, codigoFilial));
        }

        public IEnumerable<TabelaDesconto> ObterTabelasDescontos(int codigoMaterial, int codigoFilial)
        {
            return this._respositorioBase.BuscarTodosPorQuery<TabelaDesconto>(string.Format("{0} WHERE CD_MATERIAL = {1} AND CD_FILIAL = {2}", new GeradorSql().GerarSqlSelecaoControles<TabelaDesconto>(), codigoMaterial, codigoFilial));
        }

        public int GravarTabelaDesconto(TabelaDesconto tabelaDesconto)
        {
            return this._respositorioBase.InserirGerador<TabelaDesconto>(tabelaDesconto);
        }

        /// <summary>
        /// Builds an update from the entity limited to CD_TABELA = CodigoTabela, so that code must
        /// already identify the stored row.
        /// </summary>
        public void AlterarTabelaDesconto(TabelaDesconto tabelaDesconto)
        {
            this._respositorioBase.ExecutarComando(
                new GeradorSql().GerarSqlAlteracaoControles(
                    tabelaDesconto,
                    string.Format(
                        "CD_TABELA = {0}",
                        tabelaDesconto.CodigoTabela)));
        }
        #endregion
    }
}
