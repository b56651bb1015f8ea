/*
 * Reads the quantity of each material consumed per production order, for one company, branch and
 * date range. The constructor stores those four values. ObterSQLBlocoK292 formats them into SQL
 * text, which ObterBlocoK292 runs through the shared RepositorioBaseEmpresarial instance, mapping
 * columns onto RegistroK292 by their aliases.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK;

namespace Mivorio.Empresarial.SpedFiscal.Consultas.ConsultasBlocoK
{
    public class ConsultasBlocoKRegistroK292
    {
        private int CodigoEmpresa;
        private int CodigoFilial;
        private DateTime DataInicio;
        private readonly DateTime DataFinal;

        public ConsultasBlocoKRegistroK292(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            this.CodigoEmpresa = codigoEmpresa;
            this.CodigoFilial = codigoFilial;
            this.DataInicio = dataInicio;
            this.DataFinal = dataFinal;
        }

        public IEnumerable<RegistroK292> ObterBlocoK292(string filtroJoin)
        {
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroK292>(ObterSQLBlocoK292());
        }

        /// <summary>
        /// Devolve as declarações dos materiais usados na produção.
        /// </summary>
        /// <remarks>select para obter o bloco K292</remarks>
        private string ObterSQLBlocoK292()
        {
            // Produces one row per material, identification code and order entry, summing
            // NR_QUANTIDADE_APONTADA. Two consumption rows of one material in one order, holding 2
            // and 3, give one row with 5.
            var sql = new StringBuilder();
            sql.AppendLine("SELECT");
            sql.AppendLine("    TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL AS CodigoItem,");
            sql.AppendLine("    TBL_ORDEM_PRODUCAO.CD_ENTRADA AS CodigoEntrada,");
            sql.AppendLine("	 SUM(TBL_ORDEM_PRODUCAO_CONSUMO.NR_QUANTIDADE_APONTADA) AS QuantidadeApontada,");
            sql.AppendLine("	 TBL_MATERIAIS.CD_IDENTIFICACAO AS CodigoIdentificacao");
            sql.AppendLine("FROM TBL_ORDEM_PRODUCAO_CONSUMO WITH (NOLOCK) ");
            sql.AppendLine("INNER JOIN TBL_ORDEM_PRODUCAO WITH (NOLOCK)");
            sql.AppendLine("    ON TBL_ORDEM_PRODUCAO.CD_ENTRADA = TBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS WITH (NOLOCK)");
            sql.AppendLine("    ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL ");
            // The derived table ORDEM keeps only orders of the stored company and branch whose
            // DT_ENTRADA falls in the period. The INNER JOIN then removes every other order from
            // the result.
            sql.AppendLine("INNER JOIN (SELECT TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            sql.AppendLine("            FROM TBL_ORDEM_PRODUCAO ");
            sql.AppendLine(string.Format("           WHERE TBL_ORDEM_PRODUCAO.CD_EMPRESA = {0}", CodigoEmpresa));
            sql.AppendLine(string.Format("               AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {0}", CodigoFilial));
            // Both dates are written as yyyy-MM-dd, dropping the time of day, so the upper bound
            // is midnight at the start of the final day. An entry on that day with a later time
            // falls outside BETWEEN.
            sql.AppendLine(string.Format("               AND (TBL_ORDEM_PRODUCAO.DT_ENTRADA BETWEEN CONVERT(DATETIME, '{0}', 102)", DataInicio.ToString("yyyy-MM-dd")));
            sql.AppendLine(string.Format("                    AND CONVERT(DATETIME, '{0}', 102))", DataFinal.ToString("yyyy-MM-dd")));
            sql.AppendLine("            ) ORDEM");
            sql.AppendLine("   ON ORDEM.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA ");
            sql.AppendLine("GROUP BY TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL, TBL_MATERIAIS.CD_IDENTIFICACAO, TBL_ORDEM_PRODUCAO.CD_ENTRADA");

            return sql.ToString();
        }
    }
}
