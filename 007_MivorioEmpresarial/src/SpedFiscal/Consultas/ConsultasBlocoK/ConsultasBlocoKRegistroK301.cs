/*
 * Lists the items produced by one third-party production order, limited by material type. The SQL
 * runs through the shared RepositorioBaseEmpresarial instance, and rows are mapped onto
 * RegistroK301.
 */
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.SpedFiscal.Consultas.ConsultasBlocoK
{
    public class ConsultasBlocoKRegistroK301
    {
        public ConsultasBlocoKRegistroK301()
        {

        }

        public IEnumerable<RegistroK301> ConsultarProdutosProduzidosOrdemProducaoTerceiroRegistroK301(int codigoEntrada)
        {
            var registroK301Empresarial = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroK301>(
                                           BuscarProdutosProduzidosProducaoConjuntaOrdemProducaoTerceiroRegistroK301(codigoEntrada));

            return registroK301Empresarial;
        }

        /// <summary>
        /// Returns one row per produced-item row of the order whose CD_ENTRADA equals
        /// codigoEntrada, with no summing. A material produced in two rows therefore appears twice.
        /// </summary>
        private string BuscarProdutosProduzidosProducaoConjuntaOrdemProducaoTerceiroRegistroK301(int codigoEntrada)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT");
            sql.AppendLine("    TBL_ORDEM_PRODUCAO_TERCEIROS_PRODUTO_PRODUZIDO.CD_MATERIAL AS CodigoItem,");
            sql.AppendLine("    TBL_MATERIAIS.CD_TIPO_ITEM AS CD_TIPO_ITEM,");
            sql.AppendLine("    TBL_ORDEM_PRODUCAO_TERCEIROS_PRODUTO_PRODUZIDO.NR_QUANTIDADE_PRODUZIDA AS QuantidadeProduzida");
            sql.AppendLine("FROM TBL_ORDEM_PRODUCAO_TERCEIROS_PRODUTO_PRODUZIDO WITH (NOLOCK)");
            sql.AppendLine("INNER JOIN TBL_ORDEM_PRODUCAO_TERCEIROS WITH (NOLOCK)");
            sql.AppendLine("    ON TBL_ORDEM_PRODUCAO_TERCEIROS.CD_ENTRADA = TBL_ORDEM_PRODUCAO_TERCEIROS_PRODUTO_PRODUZIDO.CD_ENTRADA");
            // The inner join to TBL_MATERIAIS drops produced items whose material has no row
            // there. It also supplies CD_TIPO_ITEM for the filter below.
            sql.AppendLine("INNER JOIN TBL_MATERIAIS WITH (NOLOCK)");
            sql.AppendLine("    ON TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_TERCEIROS_PRODUTO_PRODUZIDO.CD_MATERIAL");
            sql.AppendLine(string.Format("WHERE TBL_ORDEM_PRODUCAO_TERCEIROS.CD_ENTRADA = {0}", codigoEntrada));
            // CD_TIPO_ITEM is compared as text, so only the exact two-character codes '03' and
            // '04' pass; a stored value of '3' does not.
            sql.AppendLine("   AND (CD_TIPO_ITEM = '03'");
            sql.AppendLine("        OR CD_TIPO_ITEM = '04')");

            return sql.ToString();
        }
    }
}
