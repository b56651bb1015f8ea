/*
 * Lists the date and entry code of each third-party production order matched by a filter written
 * for TBL_ORDEM_PRODUCAO. The built SQL goes to the shared RepositorioBaseEmpresarial instance,
 * and rows are mapped onto RegistroK300.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.SpedFiscal.Consultas.ConsultasBlocoK
{
    public class ConsultasBlocoKRegistroK300
    {
        public ConsultasBlocoKRegistroK300()
        {

        }

        public IEnumerable<RegistroK300> ConsultarRegistrosOrdemProducaoTerceirosRegistroK300(string filtro)
        {
            var registroK300Empresarial = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroK300>(
                                              BuscarRegistrosOrdemProducaoTerceirosRegistroK300(filtro));
            return registroK300Empresarial;
        }

        private string BuscarRegistrosOrdemProducaoTerceirosRegistroK300(string filtro)
        {
            var sql = new StringBuilder();

            // The Replace calls move DT_ENTRADA, CD_EMPRESA and CD_FILIAL references from
            // TBL_ORDEM_PRODUCAO to TBL_ORDEM_PRODUCAO_TERCEIROS, so one filter serves both
            // tables. Any other TBL_ORDEM_PRODUCAO column left in filtro would name a table absent
            // from this query, and a null filtro throws here.
            filtro = filtro.Replace("TBL_ORDEM_PRODUCAO.DT_ENTRADA", "TBL_ORDEM_PRODUCAO_TERCEIROS.DT_ENTRADA")
                           .Replace("TBL_ORDEM_PRODUCAO.CD_EMPRESA", "TBL_ORDEM_PRODUCAO_TERCEIROS.CD_EMPRESA")
                           .Replace("TBL_ORDEM_PRODUCAO.CD_FILIAL", "TBL_ORDEM_PRODUCAO_TERCEIROS.CD_FILIAL");

            sql.AppendLine("SELECT  ");
            sql.AppendLine("DT_ENTRADA AS DT_PROD, ");
            sql.AppendLine("CD_ENTRADA AS CODIGO_ENTRADA ");
            sql.AppendLine("	FROM  ");
            sql.AppendLine("TBL_ORDEM_PRODUCAO_TERCEIROS ");
            sql.AppendLine(string.Format(" WHERE {0}  ", filtro));
            
            return sql.ToString();
        }
    }
}
