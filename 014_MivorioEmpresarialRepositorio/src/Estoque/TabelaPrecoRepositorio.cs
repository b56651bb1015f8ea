/*
 * Reads price tables and their items and inserts items by delegating to IRepositorioBase, using
 * generated queries for single records and hand-written SQL for the list of tables and the next
 * item number.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Estoque.TabelaPreco;
using Mivorio.Empresarial.Repositorio.Estoque;
using System.Collections.Generic;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Estoque
{
    public class TabelaPrecoRepositorio : RepositorioBasico
    {
        private readonly IRepositorioBase _repositorioBase;

        public TabelaPrecoRepositorio(IRepositorioBase repositorioBase)
            : base(repositorioBase)
        {
            _repositorioBase = repositorioBase;
        }

        public TabelaPreco ObterTabelaPreco(int codigo)
        {
            return this._repositorioBase.BuscarPorQueryGerador<TabelaPreco>(codigo);
        }

        public List<TabelaPreco> ObterTabelasPrecos()
        {
            // The cast only succeeds when the returned collection is a List<TabelaPreco> instance.
            return (List<TabelaPreco>)this._repositorioBase.BuscarTodosPorQuery<TabelaPreco>(RetornaSqlObterTabelasPrecos());
        }

        public int ObterProximoCodigoItemTabelaPrecoItem(int codigoTabelaPreco)
        {
            // Next CD_ITEM within one price table: an empty table gives ISNULL(NULL,0)+1 = 1, and
            // a highest item of 7 gives 8.
            return this._repositorioBase.BuscarPorQuery<int>($"SELECT ISNULL(MAX(CD_ITEM),0) + 1 FROM TBL_TABELA_PRECOS_ITENS WHERE CD_TABELA_PRECO = {codigoTabelaPreco}");
        }

        public TabelaPrecoItem ObterTabelaPrecoItem(string filtro)
        {
            return this._repositorioBase.BuscarPorQueryGerador<TabelaPrecoItem>(filtro);
        }

        public int GravarTabelaPrecoItem(TabelaPrecoItem tabelaPrecoItem)
        {
            return this._repositorioBase.InserirGerador(tabelaPrecoItem);
        }

        #region SqlBase

        private string RetornaSqlObterTabelasPrecos()
        {
            var query = new StringBuilder();

            // No WHERE clause, so every row of TBL_TABELA_PRECOS is returned, with columns renamed
            // to Codigo and DescricaoTabelaPreco.
            query.AppendLine("SELECT CD_TABELA_PRECO AS Codigo,");
            query.AppendLine("       DS_TABELA_PRECO AS DescricaoTabelaPreco");
            query.AppendLine("FROM TBL_TABELA_PRECOS");

            return query.ToString();
        }

        #endregion
    }
}
