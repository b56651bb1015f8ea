/*
 * Computes the cost of goods sold for one posting and records it as an apportioned cost row, or
 * deletes such rows. ArmazenarCustoMedio first reads the branch's cost-of-goods cost center, then
 * calls CalcularCustoMedio, which sets the custoMedio field that the insert reads. Because of that
 * shared field, the calculation must run before the INSERT is built. ExcluirCustoMedio is static
 * and removes the rows for a posting code, origin 49 and form name. All SQL is built as text, and
 * text values are quoted through EscaparTexto.
 */
using Mivorio.Empresarial.Repositorio;
using System;
using System.Text;

namespace Mivorio.Empresarial.Servico
{
    public class CustoMedioVenda : ServicoBase
    {
        private int codigoLancamento;
        private string nomeFormulario;
        private string nomeTabela;
        private int filial;
        private int empresa;
        /// <summary>
        /// Set only by CalcularCustoMedio and used by the INSERT in ArmazenarCustoMedio.
        /// </summary>
        private decimal custoMedio;
        private int usuario;
        private readonly RepositorioBase repositorio = new RepositorioBase();
        private string nomeCampoCodigo; // Campo de código da tabela de origem

        public CustoMedioVenda(int codigoLancamento, string nomeFormulario, string nomeTabela, int filial, int empresa, int usuario, string nomeCampoCodigo)
        {
            this.codigoLancamento = codigoLancamento;
            this.nomeFormulario = nomeFormulario;
            this.nomeTabela = nomeTabela;
            this.filial = filial;
            this.empresa = empresa;
            this.usuario = usuario;
            this.nomeCampoCodigo = nomeCampoCodigo;
        }

        public void ArmazenarCustoMedio()
        {
            // ISNULL maps a branch with no cost center to 0, which the next check treats as
            // nothing to store.
            var codigoCentroCusto = repositorio.BuscarPorQuery<int>($"SELECT ISNULL(CD_CENTRO_CUSTO_CMV, 0) AS CD_CENTRO_CUSTO_CMV FROM TBL_EMPRESAS_FILIAIS WHERE CD_FILIAL = {filial}");

            if (codigoCentroCusto == 0)
                return;

            // Zero or negative totals are skipped, so no row is written for them.
            if (CalcularCustoMedio() <= 0)
                return;

            var incluirCustoDesdobrado = new StringBuilder();
            incluirCustoDesdobrado.Append("INSERT INTO TBL_CUSTOS_DESDOBRADOS(CD_LANCAMENTO      ,CD_ORIGEM,CD_ITEM,DS_NOME_FORMULARIO,CD_USUARIO,CD_USUARIOAT,CD_EMPRESA,CD_FILIAL,CD_CENTRO_CUSTO     ,DT_LANCAMENTO                                ,DT_COMPETENCIA                               ,NR_PERCENTUAL,VL_CUSTO     ,DT_ATUALIZACAO                               ,DT_CADASTRO                                  ,X_OPERACAO)");
            // The whole cost goes to one center at 100.00 percent. Culture formatting may give
            // 12,50, so the comma becomes a dot, as in 12.50, for SQL.
            incluirCustoDesdobrado.Append($"                            VALUES({codigoLancamento},49       ,1      ,'{EscaparTexto(nomeFormulario)}',{usuario},{usuario}  ,{empresa},{filial},{codigoCentroCusto},'{DateTime.Now.ToString("s")}','{DateTime.Now.ToString("MM/yyyy")}',100.00       ,{custoMedio.ToString().Replace(",", ".")},'{DateTime.Now.ToString("s")}','{DateTime.Now.ToString("s")}',0)");
            repositorio.Inserir(incluirCustoDesdobrado.ToString());
        }

        private decimal CalcularCustoMedio()
        {
            var queryCMV = new StringBuilder();
            queryCMV.Append($"SELECT SUM (dbo.TBL_MATERIAIS_ESTOQUE.VL_CUSTO_MEDIO * dbo.{nomeTabela}_ITENS.NR_QUANTIDADE) AS CMV_NOTA ");
            queryCMV.Append($"FROM dbo.{nomeTabela}_ITENS ");
            queryCMV.Append($"INNER JOIN dbo.TBL_MATERIAIS_ESTOQUE ON dbo.{nomeTabela}_ITENS.CD_MATERIAL = dbo.TBL_MATERIAIS_ESTOQUE.CD_MATERIAL ");
            // The header table and its _ITENS table must both have the column named by
            // nomeCampoCodigo.
            queryCMV.Append($"INNER JOIN {nomeTabela} ON dbo.{nomeTabela}_ITENS.{nomeCampoCodigo} = dbo.{nomeTabela}.{nomeCampoCodigo} ");
            // Uses each material's average cost for this branch. Example: 3 units at 10 plus 2
            // units at 5 gives 40.
            queryCMV.Append($"WHERE {nomeTabela}.{nomeCampoCodigo} = {codigoLancamento} AND TBL_MATERIAIS_ESTOQUE.CD_FILIAL = {filial} ");

            this.custoMedio = repositorio.BuscarPorQuery<decimal>(queryCMV.ToString());

            return this.custoMedio;
        }

        public static void ExcluirCustoMedio(int codigoLancamento, string NomeFormulario)
        {
            var rep = new RepositorioBase();
            var Comando = new StringBuilder();
            // The form name must match the one stored by ArmazenarCustoMedio, or no rows are
            // deleted.
            Comando.Append($"DELETE FROM TBL_CUSTOS_DESDOBRADOS WHERE CD_LANCAMENTO = {codigoLancamento} AND CD_ORIGEM = 49 AND DS_NOME_FORMULARIO = '{EscaparTexto(NomeFormulario)}'");
            rep.Query(Comando.ToString());
            rep.Dispose();
        }

        private static string EscaparTexto(string valor)
        {
            // Doubles single quotes, so a'b becomes a''b. Null stays null.
            return valor?.Replace("'", "''");
        }
    }
}
