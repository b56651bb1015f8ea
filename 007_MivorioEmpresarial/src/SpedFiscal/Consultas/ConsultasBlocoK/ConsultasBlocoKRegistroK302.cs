/*
 * Lists the materials consumed by one third-party production order, limited by material type. The
 * SQL goes to the shared RepositorioBaseEmpresarial instance, and rows are mapped onto
 * RegistroK302.
 */
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;

namespace Mivorio.Empresarial.SpedFiscal.Consultas.ConsultasBlocoK
{
    public class ConsultasBlocoKRegistroK302
    {
        public ConsultasBlocoKRegistroK302(RepositorioBase repositorio = null)
        {

        }

        public IEnumerable<RegistroK302> ConsultarProdutosConsumidosOrdemProducaoTerceiroRegistroK302(int codigoEntrada)
        {
            var registroK302Empresarial = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroK302>(
                                           BuscarProdutosConsumidosProducaoConjuntaOrdemProducaoTerceiroRegistroK302(codigoEntrada));
            
            return registroK302Empresarial;
        }

        /// <summary>
        /// Returns one row per consumption row of the order whose CD_ENTRADA equals codigoEntrada,
        /// with the quantity as QTD and no summing. A repeated material gives repeated rows, and an
        /// order with no consumption rows gives an empty result.
        /// </summary>
        private string BuscarProdutosConsumidosProducaoConjuntaOrdemProducaoTerceiroRegistroK302(int codigoEntrada)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("TBL_ORDEM_PRODUCAO_TERCEIROS_CONSUMO.CD_MATERIAL AS CodigoItem,  ");
            sql.AppendLine("TBL_ORDEM_PRODUCAO_TERCEIROS_CONSUMO.NR_QUANTIDADE_APONTADA AS QTD ");
            sql.AppendLine("FROM  ");
            sql.AppendLine("TBL_ORDEM_PRODUCAO_TERCEIROS_CONSUMO WITH (NOLOCK) INNER JOIN ");
            sql.AppendLine("TBL_ORDEM_PRODUCAO_TERCEIROS WITH (NOLOCK) ON ");
            sql.AppendLine("TBL_ORDEM_PRODUCAO_TERCEIROS.CD_ENTRADA = TBL_ORDEM_PRODUCAO_TERCEIROS_CONSUMO.CD_ENTRADA INNER JOIN ");
            sql.AppendLine("TBL_MATERIAIS WITH (NOLOCK) ON  ");
            sql.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_TERCEIROS_CONSUMO.CD_MATERIAL ");
            // The IN list is matched as text against CD_TIPO_ITEM, so only those exact
            // two-character codes pass. Items whose material row is missing are already removed by
            // the inner join to TBL_MATERIAIS.
            sql.AppendLine(string.Format("WHERE TBL_ORDEM_PRODUCAO_TERCEIROS.CD_ENTRADA = {0} AND (CD_TIPO_ITEM IN ('00', '01','02','03', '04', '05', '10')) ", codigoEntrada));

            return sql.ToString();
        }
    }
}
