/*
 * Builds one SQL query that lists service values item by item for register B025 and maps the rows
 * to RegistroB025. The rows come from four sources: billing notes, purchase entry notes, other
 * issued notes and PDV sales. ConsultarValoresNotasRegistroB025 passes the same caller filter to
 * four private builders. Each builder qualifies the filter's column names with its own header
 * table and returns a SELECT with the same eight columns in the same order. The four SELECTs are
 * joined with UNION ALL and run once through RepositorioBaseEmpresarial.ObterInstancia, and
 * OrigemNota tells which source each row came from.
 */
#region Bibliotecas
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Mivorio.Empresarial.SpedFiscal.Consultas
{
    public class ConsultasBlocoBRegistroB025
    {
        public ConsultasBlocoBRegistroB025() { }

        /// <summary>
        /// filtro must be a non-null SQL condition written with bare CD_EMPRESA, CD_FILIAL and, for
        /// dates, DT_EMISSAO. It is pasted as text after WHERE in each SELECT, so a null filtro
        /// throws at the first Replace call.
        /// </summary>
        public List<RegistroB025> ConsultarValoresNotasRegistroB025(string filtro)
        {
            List<string> listaSql = new List<string>();

            // The list order sets the order of the union, so the billing SELECT comes first and
            // its aliases name the result columns. Every SELECT must keep the same column count
            // and order, or the UNION ALL fails.
            listaSql.Add(BuscarValoresNotasFaturamentoRegistroB025(filtro));
            listaSql.Add(BuscarValoresNotasEntradaRegistroB025(filtro));
            listaSql.Add(BuscarValoresOutrasNotasB025(filtro));
            listaSql.Add(BuscarValoresPDVB025(filtro));

            // UNION ALL keeps duplicate rows, so two identical items from one source both come
            // back. ToList materializes the rows before they are returned.
            return Mivorio.Empresarial.DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB025>(string.Join(" UNION ALL ", listaSql)).ToList();
        }

        private string BuscarValoresNotasFaturamentoRegistroB025(string filtro)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            // Rewrites bare names for this join, so "CD_EMPRESA = 1 AND CD_FILIAL = 2" becomes
            // "TBL_NOTAS_FATURAMENTO.CD_EMPRESA = 1 AND TBL_NOTAS_FATURAMENTO.CD_FILIAL = 2". Only
            // the local parameter is reassigned, so each builder starts from the caller's original
            // text.
            filtro = filtro.Replace("CD_EMPRESA", "TBL_NOTAS_FATURAMENTO.CD_EMPRESA").
                    Replace("CD_FILIAL", "TBL_NOTAS_FATURAMENTO.CD_FILIAL");

            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO as CodigoLancamento, ");
            // Source tag set by the literals in the four builders: 0 billing, 1 entry, 2 other
            // issued notes, 3 PDV.
            sql.AppendLine("   0 as OrigemNota,");
            sql.AppendLine("\tISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL, 0) AS VL_CONT_P, ");
            sql.AppendLine("\tISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_ISS, 0) AS VL_BC_ISS_P, ");
            sql.AppendLine("\tISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.AL_ISS, 0) AS ALIQ_ISS, ");
            sql.AppendLine("\tISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS, 0) AS VL_ISS_P, ");
            // The non-taxed amount is the sum of the three reduction columns, so 10 + 5 + 0 gives
            // 15. ISNULL on each term stops a single null from making the whole sum null.
            sql.AppendLine("\tISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ALIMENTACAO, 0) +  ");
            sql.AppendLine("\tISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_SUBCONTRATADO, 0) +  ");
            sql.AppendLine("\tISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_TRANSPORTE, 0)  AS VL_ISNT_ISS_P, ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA\tAS COD_SERV  ");
            sql.AppendLine("\tFROM  ");
            // Inner joins drop any item whose material or service list entry is missing, so every
            // returned row has a COD_SERV.
            sql.AppendLine("TBL_NOTAS_FATURAMENTO_SERVICOS INNER JOIN ");
            sql.AppendLine("\tTBL_NOTAS_FATURAMENTO ON  ");
            sql.AppendLine("TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO INNER JOIN ");
            sql.AppendLine("\tTBL_MATERIAIS ON ");
            sql.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO INNER JOIN ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS ON ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.CD_LISTA = TBL_MATERIAIS.CD_LISTA_SERVICO ");

            // Unlike the other three builders, this WHERE does not add TBL_MATERIAIS.X_SERVICO =
            // 1.
            sql.AppendLine(string.Format("  WHERE {0} ", filtro));

            return sql.ToString();
        }

        private string BuscarValoresNotasEntradaRegistroB025(string filtro)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            filtro = filtro.Replace("CD_EMPRESA", "TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA").
                Replace("CD_FILIAL", "TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL");

            sql.AppendLine("SELECT   TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA as CodigoLancamento,");
            sql.AppendLine("   1 as OrigemNota,");
            sql.AppendLine("\tISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL, 0) AS VL_CONT_P, ");
            // Entry notes carry no ISS data here. The base, rate, tax and non-taxed columns are
            // literal zeros that only keep the union's column shape.
            sql.AppendLine("\t0 AS VL_BC_ISS_P, ");
            sql.AppendLine("\t0 AS ALIQ_ISS, ");
            sql.AppendLine("\t0 AS VL_ISS_P, ");
            sql.AppendLine("\t0 AS VL_ISNT_ISS_P, ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA AS COD_SERV ");

            sql.AppendLine("\tFROM ");
            sql.AppendLine("TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS INNER JOIN ");
            sql.AppendLine("\tTBL_COMPRAS_NOTAFISCAL_ENTRADA ON ");
            sql.AppendLine("TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = " +
                                                    "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA INNER JOIN ");
            sql.AppendLine("\tTBL_MATERIAIS ON ");
            sql.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL INNER JOIN ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS ON  ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.CD_LISTA = TBL_MATERIAIS.CD_LISTA_SERVICO  ");
            // The caller's filter is ANDed with X_SERVICO = 1, so only materials flagged as
            // services are kept.
            sql.AppendLine(string.Format(" WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1 ", filtro));

            return sql.ToString();
        }

        private string BuscarValoresOutrasNotasB025(string filtro)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            filtro = filtro.Replace("CD_EMPRESA", "TBL_NOTAS_EMITIDAS.CD_EMPRESA").
                    Replace("CD_FILIAL", "TBL_NOTAS_EMITIDAS.CD_FILIAL");

            // Same shape as the entry-note query, keyed by TBL_NOTAS_EMITIDAS.CD_NOTA and tagged
            // with OrigemNota 2.
            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS.CD_NOTA as CodigoLancamento,  ");
            sql.AppendLine("   2 as OrigemNota,");
            sql.AppendLine("\tISNULL(TBL_NOTAS_EMITIDAS_ITENS.VL_TOTAL, 0) AS VL_CONT_P,  ");
            sql.AppendLine("\t0 AS VL_BC_ISS_P,  ");
            sql.AppendLine("\t0 AS ALIQ_ISS,  ");
            sql.AppendLine("\t0 AS VL_ISS_P,  ");
            sql.AppendLine("\t0 AS VL_ISNT_ISS_P,  ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA\tAS COD_SERV  ");
            sql.AppendLine("\tFROM   ");
            sql.AppendLine("TBL_NOTAS_EMITIDAS_ITENS INNER JOIN  ");
            sql.AppendLine("\tTBL_NOTAS_EMITIDAS ON   ");
            sql.AppendLine("TBL_NOTAS_EMITIDAS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA INNER JOIN  ");
            sql.AppendLine("\tTBL_MATERIAIS ON  ");
            sql.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL INNER JOIN  ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS ON  ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.CD_LISTA = TBL_MATERIAIS.CD_LISTA_SERVICO  ");
            sql.AppendLine(string.Format(" WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1 ", filtro));

            return sql.ToString();
        }

        private string BuscarValoresPDVB025(string filtro)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            // Besides qualifying company and branch, this redirects a DT_EMISSAO condition to
            // TBL_PDV.DT_CUPOM_FISCAL. The other builders leave DT_EMISSAO unqualified.
            filtro = filtro.Replace("CD_EMPRESA", "TBL_PDV.CD_EMPRESA").
                    Replace("CD_FILIAL", "TBL_PDV.CD_FILIAL").
                    Replace("DT_EMISSAO", "TBL_PDV.DT_CUPOM_FISCAL");

            sql.AppendLine("SELECT TBL_PDV.CD_PDV as CodigoLancamento,   ");
            sql.AppendLine("   3 as OrigemNota,");
            sql.AppendLine("\tISNULL(TBL_PDV_ITENS.VL_TOTAL, 0) AS VL_CONT_P, ");
            sql.AppendLine("\tISNULL(TBL_PDV_ITENS.VL_BASE_ISS, 0) AS VL_BC_ISS_P, ");
            sql.AppendLine("\tISNULL(TBL_PDV_ITENS.AL_ISS, 0) AS ALIQ_ISS, ");
            sql.AppendLine("\tISNULL(TBL_PDV_ITENS.VL_ISS, 0) AS VL_ISS_P, ");
            // PDV items report base, rate and tax, but the non-taxed amount is fixed at 0.
            sql.AppendLine("\t0 AS VL_ISNT_ISS_P, ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA AS COD_SERV ");

            sql.AppendLine("\tFROM   ");
            sql.AppendLine("\tTBL_PDV_ITENS INNER JOIN  ");
            sql.AppendLine("\tTBL_PDV ON   ");
            sql.AppendLine("TBL_PDV.CD_PDV = TBL_PDV_ITENS.CD_PDV INNER JOIN  ");
            sql.AppendLine("\tTBL_MATERIAIS ON  ");
            sql.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_PDV_ITENS.CD_MATERIAL INNER JOIN  ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS ON  ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.CD_LISTA = TBL_MATERIAIS.CD_LISTA_SERVICO  ");
            sql.AppendLine(string.Format("WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1  ", filtro));

            return sql.ToString();
        }
    }
}
