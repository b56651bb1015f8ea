/*
 * Builds SQL Server query text for four kinds of document (billing notes, purchase entries, other
 * issued notes and point-of-sale coupons) and runs each through the shared repository instance to
 * get RegistroB020 rows. Each public Consultar method pairs with one private Buscar method. The
 * caller's filter text is rewritten to qualify its column names and spliced in after WHERE. The
 * SELECT aliases its columns with the B020 field names such as COD_MOD, NUM_DOC and VL_CONT. No
 * state is kept between calls, and every query limits the model code to 01, 03, 04, 08, 55 or 65
 * while aggregating item rows grouped by the document's key and header columns.
 */
namespace Mivorio.Empresarial.SpedFiscal.Consultas
{
    using System.Collections.Generic;
    using System.Text;
    using DBO;
    using Dominio.ObjetosDeValor.SpedFiscal.BlocoB;

    /// <summary>
    /// Holds no fields and its constructor does nothing, so a shared instance and a fresh one per
    /// call behave the same.
    /// </summary>
    public class ConsultasBlocoBRegistroB020
    {
        #region Constructors and Destructors

        public ConsultasBlocoBRegistroB020()
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns what the repository yields for the billing-note query. filtro must be non-null,
        /// because Replace is called on it, and must be a complete SQL condition, because it is
        /// inserted verbatim after WHERE.
        /// </summary>
        public IEnumerable<RegistroB020> ConsultarNotasFaturamentoRegistroB020(string filtro)
        {
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB020>(
                this.BuscarNotasFaturamentoRegistroB020(filtro));
        }

        /// <summary>
        /// Same contract as the billing query, but the data comes from purchase entries that
        /// contain at least one service item.
        /// </summary>
        public IEnumerable<RegistroB020> ConsultarNotasEntradaRegistroB020(string filtro)
        {
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB020>(
                this.BuscarNotasEntradaRegistroB020(filtro));
        }

        /// <summary>
        /// Same contract, over issued notes that have at least one service item; the operation type
        /// decides the direction indicators per row.
        /// </summary>
        public IEnumerable<RegistroB020> ConsultarOutrasNotasRegistroB020(string filtro)
        {
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB020>(
                this.BuscarOutrasNotasRegistroB020(filtro));
        }
        
        /// <summary>
        /// Same contract; the filter may also mention DT_EMISSAO, which is redirected to the coupon
        /// date.
        /// </summary>
        public IEnumerable<RegistroB020> ConsultaPDVRegistroB020(string filtro)
        {
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB020>(
                this.BuscarPDVRegistroB020(filtro));
        }

        #endregion

        #region Methods

          private string BuscarNotasFaturamentoRegistroB020(string filtro)
        {
            var sb = new StringBuilder();

            // String.Replace is ordinal and case-sensitive, so only the exact upper-case names
            // CD_EMPRESA and CD_FILIAL in the filter are prefixed with the billing-note table.
            filtro = filtro.Replace("CD_EMPRESA", "TBL_NOTAS_FATURAMENTO.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_FATURAMENTO.CD_FILIAL");

            sb.AppendLine("SELECT    ");
            sb.AppendLine("   TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CODIGO_NOTA, ");
            // Constants: every billing note gets IND_OPER 1 and IND_EMIT 0, the reverse of the
            // purchase-entry query.
            sb.AppendLine("	1 AS IND_OPER,    ");
            sb.AppendLine("	0 AS IND_EMIT,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.CD_CLIENTE AS COD_PART, ");
            // Left-pads the model code to two characters: a CD_SINTEGRA of 1 gives REPLICATE('0',
            // 1) + '1' = '01', while 55 gives an empty pad and stays '55'.
            sb.AppendLine("	( SELECT REPLICATE('0', 2 - LEN(TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA)) + RTrim(TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA)) AS COD_MOD,  ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.CD_STATUS AS COD_SIT,   ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS SER,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO AS NUM_DOC,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.NR_CHAVE_NFE AS CHV_NFE,     ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.DT_EMISSAO AS DT_DOC,   ");
            // Comes from a LEFT OUTER JOIN, so it is NULL when the note's service municipality
            // matches no city row.
            sb.AppendLine("	MUNICIPIO_PRESTACAO.CD_RAIS AS COD_MUN_SERV,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.VL_TOTAL AS VL_CONT,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.VL_BASE_ISS AS VL_BC_ISS, ");
            // Exempt amount is the summed item totals minus the summed item ISS bases. For
            // example, items of 100 and 50 with bases 100 and 0 give 150 - 100 = 50. ISNULL makes
            // a missing value count as 0.
            sb.AppendLine("	(SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL, 0)) - SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_ISS, 0))) AS  VL_ISNT_ISS,  ");
            // Deduction is the sum of the three reduction columns across all service items, each
            // missing value counted as 0.
            sb.AppendLine("	(SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_TRANSPORTE, 0)) +   ");
            sb.AppendLine("	SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_SUBCONTRATADO, 0)) +   ");
            sb.AppendLine("	SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ALIMENTACAO, 0)))  AS VL_DED_BC,   ");
            // Unlike the other sums this has no ISNULL; SUM skips NULLs, so the result is NULL
            // only when every item's retained ISS is NULL.
            sb.AppendLine("	SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO) AS VL_ISS_RT,   ");
            // Retained-ISS base is zero unless some ISS was retained. For example, retained sums
            // of 0 give 0, while a retained sum of 5 on bases totalling 200 gives 200.
            sb.AppendLine("	IIF(SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO, 0)) = 0, 0, SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_ISS,0))) AS VL_BC_ISS_RT	    ");
            // The INNER JOINs drop notes with no matching series row, no service rows or a service
            // whose code has no material row. The LEFT JOINs keep notes lacking a client entity or
            // service city.
            sb.AppendLine("FROM TBL_NOTAS_FATURAMENTO INNER JOIN   ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ON   ");
            sb.AppendLine("TBL_NOTAS_FATURAMENTO.CD_SERIE_NF = TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE INNER JOIN    ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO_SERVICOS ON    ");
            sb.AppendLine("TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO INNER JOIN  ");
            sb.AppendLine("	TBL_MATERIAIS ON  ");
            sb.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO LEFT OUTER JOIN  ");
            sb.AppendLine("	TBL_ENTIDADES ON   ");
            sb.AppendLine("TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE LEFT OUTER JOIN  ");
            sb.AppendLine("	TBL_ENDERECO_CIDADES MUNICIPIO_PRESTACAO ON   ");
            sb.AppendLine("MUNICIPIO_PRESTACAO.CD_CIDADE = TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO  ");
            // The filter is applied before grouping, so it restricts individual service rows as
            // well as notes.
            sb.AppendLine(string.Format(" WHERE {0} ", filtro));
            // Every non-aggregated selected column must appear here. The header VL_TOTAL and
            // VL_BASE_ISS are taken once per note rather than summed over its items.
            sb.AppendLine("GROUP BY 		   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.CD_CLIENTE,   ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.CD_STATUS,   ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.NR_CHAVE_NFE,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.DT_EMISSAO,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.CD_MUNICIPIO_SERVICO,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.VL_TOTAL,   ");
            sb.AppendLine("	TBL_NOTAS_FATURAMENTO.VL_BASE_ISS,  ");
            sb.AppendLine("	MUNICIPIO_PRESTACAO.CD_RAIS    ");
            // Filters on the grouped raw code; the literal 01 is numeric and equals 1, so the list
            // matches codes 1, 3, 4, 8, 55 and 65.
            sb.AppendLine("HAVING (TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA IN (01, 03, 04, 08, 55, 65))   ");

            return sb.ToString();
        }

        private string BuscarNotasEntradaRegistroB020(string filtro)
        {
            var sb = new StringBuilder();

            // Qualifies CD_EMPRESA and CD_FILIAL with the purchase-entry table, the same rewrite
            // the other queries do for their own tables.
            filtro = filtro.Replace("CD_EMPRESA", "TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA").Replace("CD_FILIAL", "TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL");

            sb.AppendLine("SELECT    ");
            sb.AppendLine("   TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA AS CODIGO_NOTA, ");
            sb.AppendLine("	0 AS IND_OPER,    ");
            sb.AppendLine("	1 AS IND_EMIT,   ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR AS COD_PART,   ");
            // Same two-character padding as the billing query, applied to the model code stored on
            // the entry itself rather than on a series table.
            sb.AppendLine("	( SELECT REPLICATE('0', 2 - LEN(TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_SINTEGRA)) + RTrim(TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_SINTEGRA)) AS COD_MOD,   ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS AS COD_SIT,   ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_SERIE AS SER,   ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_DOCUMENTO AS NUM_DOC,   ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_CHAVE_NFE AS CHV_NFE,     ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.DT_EMISSAO AS DT_DOC, 	  ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.VL_TOTAL AS VL_CONT,   ");
            // ISS values are fixed at zero for entries, and no COD_MUN_SERV column is selected
            // here.
            sb.AppendLine("	0 AS  VL_ISNT_ISS,  ");
            sb.AppendLine("	0 AS VL_BC_ISS,   ");
            sb.AppendLine("	0 AS VL_DED_BC,   ");
            sb.AppendLine("	0 AS VL_ISS_RT,   ");
            sb.AppendLine("	0 AS VL_BC_ISS_RT	    ");
            sb.AppendLine("FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA  ");
            // The item and material joins serve only the service test in WHERE; no item column is
            // summed.
            sb.AppendLine("	INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS ON 	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA ");
            sb.AppendLine("	INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL ");
            // X_SERVICO = 1 keeps an entry only when at least one of its items is a service.
            // Multiple service items collapse back to one row through the GROUP BY.
            sb.AppendLine(string.Format(" WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1 ", filtro));
            sb.AppendLine("GROUP BY 	 ");
            sb.AppendLine("   TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA,	   ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR, 	  ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS,  	  ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_DOCUMENTO,   ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_CHAVE_NFE,   ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.DT_EMISSAO, 	  ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.VL_TOTAL, ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_SINTEGRA, ");
            sb.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_SERIE	  ");
            // Repeats the padding expression instead of using the COD_MOD alias, since HAVING
            // cannot refer to SELECT aliases.
            sb.AppendLine("HAVING ( SELECT REPLICATE('0', 2 - LEN(TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_SINTEGRA)) + RTrim(TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_SINTEGRA)) IN (01, 03, 04, 08, 55, 65) ");
            return sb.ToString();
        }

        private string BuscarOutrasNotasRegistroB020(string filtro)
        {
            var sb = new StringBuilder();

            // Qualifies the company and branch names with the issued-notes table.
            filtro = filtro.Replace("CD_EMPRESA", "TBL_NOTAS_EMITIDAS.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_EMITIDAS.CD_FILIAL");

            sb.AppendLine("SELECT      ");
            sb.AppendLine("   TBL_NOTAS_EMITIDAS.CD_NOTA AS CODIGO_NOTA,   ");
            // The direction comes from the document type. CD_OPERACAO 1 gives IND_OPER 0 and
            // IND_EMIT 1; any other value, including NULL, gives 1 and 0.
            sb.AppendLine("	IIF(TBL_TIPO_DOCUMENTOS.CD_OPERACAO = 1, 0, 1) AS IND_OPER,      ");
            sb.AppendLine("	IIF(TBL_TIPO_DOCUMENTOS.CD_OPERACAO = 1, 1, 0) AS IND_EMIT,     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.CD_ENTIDADE AS COD_PART,  	   ");
            sb.AppendLine("	( SELECT REPLICATE('0', 2 - LEN(TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA)) + RTrim(TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA)) AS COD_MOD,     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.CD_STATUS AS COD_SIT,     ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS SER,     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.NR_DOCUMENTO AS NUM_DOC,     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.NR_CHAVE_NFE AS CHV_NFE,       ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.DT_EMISSAO AS DT_DOC, 	    ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.VL_TOTAL AS VL_CONT,    ");
            // ISS values are fixed at zero, so the item join affects only which notes appear, not
            // the amounts.
            sb.AppendLine("	0 AS  VL_ISNT_ISS,	    ");
            sb.AppendLine("	0 AS VL_BC_ISS,     ");
            sb.AppendLine("	0 AS VL_DED_BC,     ");
            sb.AppendLine("	0 AS VL_ISS_RT,     ");
            sb.AppendLine("	0 AS VL_BC_ISS_RT	      ");
            sb.AppendLine("FROM TBL_NOTAS_EMITIDAS INNER JOIN     ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ON     ");
            sb.AppendLine("TBL_NOTAS_EMITIDAS.CD_SERIE_NF = TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE INNER JOIN   ");
            sb.AppendLine("	TBL_TIPO_DOCUMENTOS ON   ");
            sb.AppendLine("TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO = TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO    ");
            sb.AppendLine("	INNER JOIN TBL_NOTAS_EMITIDAS_ITENS ON 	TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA   ");
            sb.AppendLine("	INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL   ");
            // As with entries, only notes with at least one service item remain after this
            // condition.
            sb.AppendLine(string.Format(" WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1  ", filtro));
            sb.AppendLine("GROUP BY 		     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.CD_NOTA,     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.CD_ENTIDADE,     ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA,     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.CD_STATUS,     ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE,     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.NR_DOCUMENTO,     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.NR_CHAVE_NFE,     ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.DT_EMISSAO, 	    ");
            sb.AppendLine("	TBL_NOTAS_EMITIDAS.VL_TOTAL,   ");
            // CD_OPERACAO is grouped because the two IIF indicators read it outside any aggregate.
            sb.AppendLine("	TBL_TIPO_DOCUMENTOS.CD_OPERACAO	    ");
            sb.AppendLine("HAVING (TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA IN (01, 03, 04, 08, 55, 65))     ");
            return sb.ToString();
        }

        private string BuscarPDVRegistroB020(string filtro)
        {
            var sb = new StringBuilder();

            // Also maps DT_EMISSAO to the coupon date, so a date condition written for the note
            // queries works against TBL_PDV unchanged.
            filtro =                filtro.Replace("CD_EMPRESA", "TBL_PDV.CD_EMPRESA")
                    .Replace("CD_FILIAL", "TBL_PDV.CD_FILIAL")
                    .Replace("DT_EMISSAO", "TBL_PDV.DT_CUPOM_FISCAL");

            sb.AppendLine("SELECT    ");
            sb.AppendLine("   TBL_PDV.CD_PDV AS CODIGO_NOTA, ");
            sb.AppendLine("	1 AS IND_OPER,    ");
            sb.AppendLine("	0 AS IND_EMIT,   ");
            sb.AppendLine("	TBL_PDV.CD_CLIENTE AS COD_PART, ");
            sb.AppendLine("	( SELECT REPLICATE('0', 2 - LEN(TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA)) + RTrim(TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA)) AS COD_MOD,  ");
            sb.AppendLine("	TBL_PDV.CD_STATUS AS COD_SIT,   ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS SER,   ");
            sb.AppendLine("	TBL_PDV.NR_CUPOM_FISCAL AS NUM_DOC,   ");
            sb.AppendLine("	TBL_PDV.NR_CHAVE_NFE AS CHV_NFE,     ");
            sb.AppendLine("	TBL_PDV.DT_CUPOM_FISCAL AS DT_DOC,   ");
            // Coupons carry no service municipality, so the column is returned as NULL.
            sb.AppendLine("	NULL AS COD_MUN_SERV,   ");
            sb.AppendLine("	TBL_PDV.VL_TOTAL_CUPOM AS VL_CONT,   ");
            // Unlike billing notes, the ISS base comes from summed coupon items, and the exempt
            // amount is derived from those same sums.
            sb.AppendLine("	SUM(ISNULL(TBL_PDV_ITENS.VL_BASE_ISS, 0)) AS VL_BC_ISS,   ");
            sb.AppendLine("	(SUM(ISNULL(TBL_PDV_ITENS.VL_TOTAL, 0)) - SUM(ISNULL(TBL_PDV_ITENS.VL_BASE_ISS, 0))) AS  VL_ISNT_ISS,	 ");
            sb.AppendLine("	0 AS VL_DED_BC,   ");
            sb.AppendLine("	0 AS VL_ISS_RT,   ");
            sb.AppendLine("	0 AS VL_BC_ISS_RT	    ");
            sb.AppendLine("FROM TBL_PDV INNER JOIN   ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ON   ");
            sb.AppendLine("TBL_PDV.CD_SERIE_NF = TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE INNER JOIN    ");
            sb.AppendLine("	TBL_PDV_ITENS ON    ");
            sb.AppendLine("TBL_PDV.CD_PDV = TBL_PDV_ITENS.CD_PDV INNER JOIN  ");
            sb.AppendLine("	TBL_MATERIAIS ON  ");
            sb.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_PDV_ITENS.CD_MATERIAL ");
            // The model-code test is a WHERE on the raw numeric code, applied before grouping and
            // written as ORs over the same six values; this query has no HAVING.
            sb.AppendLine(string.Format(" WHERE {0}  AND TBL_MATERIAIS.X_SERVICO = 1  AND (TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA  = 1 Or TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA = 3 or TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA = 4 or TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA = 8 or TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA = 55 or TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA = 65)", filtro));
            // The coupon total is grouped and taken once per coupon, while the item amounts above
            // are summed.
            sb.AppendLine("GROUP BY 		   ");
            sb.AppendLine("	TBL_PDV.CD_PDV,   ");
            sb.AppendLine("	TBL_PDV.CD_CLIENTE,   ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SINTEGRA,   ");
            sb.AppendLine("	TBL_PDV.CD_STATUS,   ");
            sb.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE,   ");
            sb.AppendLine("	TBL_PDV.NR_CUPOM_FISCAL,   ");
            sb.AppendLine("	TBL_PDV.NR_CHAVE_NFE,   ");
            sb.AppendLine("	TBL_PDV.DT_CUPOM_FISCAL,  	   ");
            sb.AppendLine("	TBL_PDV.VL_TOTAL_CUPOM	  ");
            return sb.ToString();
        }
        #endregion
    }
}
