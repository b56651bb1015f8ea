/*
 * Builds and runs the queries behind K291 and K292 records for one company, branch and entry-date
 * range fixed in the constructor. Both queries join detail rows to TBL_ORDEM_PRODUCAO and
 * TBL_MATERIAIS. They keep only orders picked by a derived table ORDEM that filters on CD_EMPRESA,
 * CD_FILIAL and DT_ENTRADA. K291 returns one row per produced-product line with its quantity. K292
 * sums consumed quantities per material within each order. Both run through the shared
 * RepositorioBaseEmpresarial.ObterInstancia, reading the constructor fields at the moment the SQL
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.SpedFiscal.Consultas.ConsultasBlocoK
{
    public class ConsultasBlocoKRegistroK291
    {
        private int CodigoEmpresa;
        private int CodigoFilial;
        private DateTime DataInicio;
        private DateTime DataFinal;

        private List<RegistroK290> RegistrosK290; 

        public ConsultasBlocoKRegistroK291(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            this.CodigoEmpresa = codigoEmpresa;
            this.CodigoFilial = codigoFilial;
            this.DataInicio = dataInicio;
            this.DataFinal = dataFinal;
        }

        public IEnumerable<RegistroK291> ObterBlocoK291()
        {
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroK291>(this.ObterSQLBlocoK291());
        }

        private string ObterSQLBlocoK291()
        {
            var SQL = new StringBuilder();

            SQL.AppendLine("SELECT TBL_ORDEM_PRODUCAO.CD_ENTRADA AS CodigoEntrada,");
            SQL.AppendLine("	TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.NR_QUANTIDADE_PRODUZIDA AS QuantidadeProduzida,");
            SQL.AppendLine("	TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL AS CodigoMaterial,");
            SQL.AppendLine("	TBL_MATERIAIS.CD_IDENTIFICACAO AS CodigoIdentificacao");
            // WITH (NOLOCK) reads without taking shared locks, so rows still being written by
            // other transactions may be seen.
            SQL.AppendLine("FROM TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO WITH (NOLOCK)");
            // Because the joins are INNER, a produced-product line whose order or material row is
            // missing yields no K291 row.
            SQL.AppendLine("INNER JOIN TBL_ORDEM_PRODUCAO WITH (NOLOCK)");
            SQL.AppendLine("    ON TBL_ORDEM_PRODUCAO.CD_ENTRADA = TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA");
            SQL.AppendLine("INNER JOIN TBL_MATERIAIS WITH (NOLOCK)");
            SQL.AppendLine("    ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL ");
            // The derived table ORDEM carries the company, branch and date restriction. Joining it
            // to TBL_ORDEM_PRODUCAO on CD_ENTRADA drops every order outside that scope.
            SQL.AppendLine("INNER JOIN (SELECT TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            SQL.AppendLine("               FROM TBL_ORDEM_PRODUCAO ");
            SQL.AppendLine(string.Format("           WHERE TBL_ORDEM_PRODUCAO.CD_EMPRESA = {0}", CodigoEmpresa));
            SQL.AppendLine(string.Format("               AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {0}", CodigoFilial));
            // Dates are written as yyyy-MM-dd and parsed by CONVERT style 102, so the time of day
            // is dropped. The upper bound is midnight at the start of DataFinal, and BETWEEN
            // includes DT_ENTRADA values up to exactly that instant.
            SQL.AppendLine(string.Format("               AND (TBL_ORDEM_PRODUCAO.DT_ENTRADA BETWEEN CONVERT(DATETIME, '{0}', 102)", DataInicio.ToString("yyyy-MM-dd")));
            SQL.AppendLine(string.Format("                    AND CONVERT(DATETIME, '{0}', 102))", DataFinal.ToString("yyyy-MM-dd")));
            SQL.AppendLine("            ) ORDEM");
            SQL.AppendLine("    ON ORDEM.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");

            return SQL.ToString();
        }

        public IEnumerable<RegistroK292> ObterBlocoK292()
        {
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroK292>(this.ObterSQLBlocoK292());
        }

        private string ObterSQLBlocoK292()
        {
            var SQL = new StringBuilder();

            SQL.AppendLine("SELECT");
            SQL.AppendLine("    TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL AS CodigoItem,");
            SQL.AppendLine("    TBL_ORDEM_PRODUCAO.CD_ENTRADA AS CodigoEntrada,");
            // SUM with the GROUP BY below collapses consumption lines. For example, two lines of
            // material 5 in order 9 with 2 and 3 units become one row with QuantidadeApontada 5.
            SQL.AppendLine("	 SUM(TBL_ORDEM_PRODUCAO_CONSUMO.NR_QUANTIDADE_APONTADA) AS QuantidadeApontada,");
            SQL.AppendLine("	 TBL_MATERIAIS.CD_IDENTIFICACAO AS CodigoIdentificacao");
            SQL.AppendLine("FROM TBL_ORDEM_PRODUCAO_CONSUMO WITH (NOLOCK) ");
            SQL.AppendLine("INNER JOIN TBL_ORDEM_PRODUCAO WITH (NOLOCK)");
            SQL.AppendLine("    ON TBL_ORDEM_PRODUCAO.CD_ENTRADA = TBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA");
            SQL.AppendLine("INNER JOIN TBL_MATERIAIS WITH (NOLOCK)");
            SQL.AppendLine("    ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL ");
            SQL.AppendLine("INNER JOIN (SELECT TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            SQL.AppendLine("            FROM TBL_ORDEM_PRODUCAO ");
            // The same company, branch and date derived table as K291 is used here, so both record
            // sets cover the same orders.
            SQL.AppendLine(string.Format("           WHERE TBL_ORDEM_PRODUCAO.CD_EMPRESA = {0}", CodigoEmpresa));
            SQL.AppendLine(string.Format("               AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {0}", CodigoFilial));
            SQL.AppendLine(string.Format("               AND (TBL_ORDEM_PRODUCAO.DT_ENTRADA BETWEEN CONVERT(DATETIME, '{0}', 102)", DataInicio.ToString("yyyy-MM-dd")));
            SQL.AppendLine(string.Format("                    AND CONVERT(DATETIME, '{0}', 102))", DataFinal.ToString("yyyy-MM-dd")));
            SQL.AppendLine("            ) ORDEM");
            SQL.AppendLine("   ON ORDEM.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA ");
            // CD_IDENTIFICACAO must appear in the GROUP BY because it is selected without an
            // aggregate. It adds no extra split, since each CD_MATERIAL joins to its own material
            // row.
            SQL.AppendLine("GROUP BY TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL, TBL_MATERIAIS.CD_IDENTIFICACAO, TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            
            return SQL.ToString();
        }
    }
}
