/*
 * Produces the query a generic duplication base uses to read the accounting-table rows of one
 * company and present them as rows of another. The override builds a single SELECT whose columns
 * copy the source values but write the destination code as CD_EMPRESA, so each returned row
 * already carries the target company. Two EXISTS checks make the result empty unless both company
 * codes are present in TBL_EMPRESAS.
 */
using Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro;
using System.Text;

namespace Mivorio.Empresarial.Servico.DuplicarRegistro
{
    public sealed class DuplicarTabelaContabil : DuplicarRegistroEmpresa<TabelaContabilDuplicar>
    {

        /// <summary>
        /// SQL para duplicar os dados de Tabela Contábil da empresa de origem para a empresa de destino.
        /// </summary>
        /// <param name="codigoEmpresaOrigem">Código da empresa de origem</param>
        /// <param name="codigoEmpresaDestino">Código da empresa de destino</param>
        /// <param name="codigoUsuario">Código do usuário</param>
        protected override string ObterSqlPesquisaRegistrosDuplicar(int codigoEmpresaOrigem, int codigoEmpresaDestino, int codigoUsuario)
        {
            StringBuilder subQuery = new StringBuilder();

            subQuery.Append("SELECT TABELA_CONTABIL_ORIGEM.CD_USUARIO, ");
            subQuery.Append("       TABELA_CONTABIL_ORIGEM.CD_USUARIOAT, ");
            subQuery.Append("       TABELA_CONTABIL_ORIGEM.DS_TABELA_CONTABIL, ");
            subQuery.Append("       TABELA_CONTABIL_ORIGEM.DT_CADASTRO, ");
            subQuery.Append("       TABELA_CONTABIL_ORIGEM.DT_ATUALIZACAO, ");
            subQuery.Append("       TABELA_CONTABIL_ORIGEM.X_MULTIPLA_CONTABILIZACAO, ");
            subQuery.Append("       TABELA_CONTABIL_ORIGEM.NR_METODO_USO_MULTIPLA_CONTABILIZACAO, ");
            // The destination code is emitted as a constant column. With origem 5 and destino 9,
            // every row of company 5 comes back with CD_EMPRESA = 9. All other columns keep the
            // source values, including the user and date fields.
            subQuery.Append($"      {codigoEmpresaDestino} AS CD_EMPRESA, ");
            subQuery.Append("       TABELA_CONTABIL_ORIGEM.X_CONTABILIZAR_APENAS_BAIXA ");
            subQuery.Append("  FROM dbo.TBL_CONTABIL_TABELA_CONTABIL TABELA_CONTABIL_ORIGEM WITH (NOLOCK) ");
            subQuery.Append($" WHERE TABELA_CONTABIL_ORIGEM.CD_EMPRESA = {codigoEmpresaOrigem} ");
            // If either company code is missing from TBL_EMPRESAS, its EXISTS fails and the query
            // returns no rows, so nothing is offered for duplication.
            subQuery.Append("   AND EXISTS ( ");
            subQuery.Append("           SELECT 1 ");
            subQuery.Append("             FROM dbo.TBL_EMPRESAS EMPRESA_ORIGEM WITH (NOLOCK) ");
            subQuery.Append($"            WHERE EMPRESA_ORIGEM.CD_EMPRESA = {codigoEmpresaOrigem} ");
            subQuery.Append("       ) ");
            subQuery.Append("   AND EXISTS ( ");
            subQuery.Append("           SELECT 1 ");
            subQuery.Append("             FROM dbo.TBL_EMPRESAS EMPRESA_DESTINO WITH (NOLOCK) ");
            subQuery.Append($"            WHERE EMPRESA_DESTINO.CD_EMPRESA = {codigoEmpresaDestino} ");
            subQuery.Append("       ) ");

            return subQuery.ToString();
        }

    }
}
