/*
 * Builds, without running it, the text of one SQL statement that copies issued notes into
 * DBO.TMP_FATURAMENTO_CARTEIRA_FORMA_PAGAMENTO under the current user's code. The statement has
 * one row per note and payment form. The caller's WHERE text is rewritten by CorrigirFiltros,
 * stripped of conditions on columns the query cannot resolve, and then given a fixed document-type
 * condition. The SQL reads a derived table NOTAS with one row per note. It left-joins payment
 * forms and instalments, and splits the totals, discounts, freight and other amounts in proportion
 * to each instalment or payment value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    public partial class FaturamentoRelatoriosRepositorio
    {
        /// <summary>
        /// filtro is the WHERE body. dsFitroCompetencia is pasted after it inside the same
        /// parentheses, so it must begin with its own connector.
        /// </summary>
        string RetornarSqlInsercaoFaturamentoFormaPagamentoAgrupadaOutrasNotas(string filtro, string dsFitroCompetencia)
        {
            // None of these three names is a column of the derived table NOTAS below, so a
            // condition left on one of them could not resolve.
            List<string> lstNaoUsados = new List<string> { "X_EXIBIR_REL_FATURAMENTO", "CD_ESTADO_MUNICIPIO_SERVICO", "CD_CONVENIO_LANCAMENTO" };

            // filtro goes by ref, so each call rewrites the text left by the call before it. The
            // first argument names a table alias, and a second name, where given, is the column
            // under that alias.
            CorrigirFiltros(ref filtro, "NOTAS", "CD_LANCAMENTO", "CD_NOTA");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_FILIAL");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_EMPRESA");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CARTEIRA");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_STATUS");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CLIENTE", "CD_ENTIDADE");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_FRETE");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TRANSPORTADOR");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CONVENIO_LANCAMENTO");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_SERIE_NF");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_VENDEDOR");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_OBRA");
            CorrigirFiltros(ref filtro, "SUBGRUPO", "CD_GRUPO");
            CorrigirFiltros(ref filtro, "MATERIAIS", "CD_SUBGRUPO");
            CorrigirFiltros(ref filtro, "MATERIAIS", "CD_FORNECEDOR_PRINCIPAL", "CD_FORNECEDOR");
            CorrigirFiltros(ref filtro, "MATERIAIS", "CD_TIPO", "CD_TIPO");
            CorrigirFiltros(ref filtro, "MATERIAIS", "CD_CLASSIFICACAO");
            CorrigirFiltros(ref filtro, "ENTIDADES", "CD_TIPO_ENTIDADE", "CD_TIPO");
            CorrigirFiltros(ref filtro, "ENTIDADES", "CD_CIDADE");
            CorrigirFiltros(ref filtro, "ENTIDADES", "CD_GRUPO_ENTIDADE", "CD_GRUPO");
            CorrigirFiltros(ref filtro, "CIDADES", "CD_ESTADO_ENTIDADE", "CD_ESTADO");
            CorrigirFiltros(ref filtro, "FORMAS_PAGAMENTO", "CD_FORMA_PAGAMENTO");

            string[] lstFiltros;

            // Each fragment runs up to a ')' that Split removed. For example, "(NOTAS.CD_OBRA = 2)
            // AND (CD_CONVENIO_LANCAMENTO = 7)" splits into "(NOTAS.CD_OBRA = 2", " AND
            // (CD_CONVENIO_LANCAMENTO = 7" and "".
            lstFiltros = filtro.Split(')');

            //Remover Filtros não utilizados para Outras Notas, para evitar que faça inner join em tabelas não necessárias.
            for (int i = 0; i < lstFiltros.Length; i++)
            {
                string item = lstFiltros[i];

                if (lstNaoUsados.Any(x => item.Contains(x)))
                {
                    // Adding ")" back removes the whole condition with its leading " AND (". In
                    // the example, filtro becomes "(NOTAS.CD_OBRA = 2)". Any other copy of the
                    // same text is removed too.
                    filtro = filtro.Replace(item + ")", "");
                }
            }

            // Added after the strip loop, which works on the array split earlier, so this
            // condition stays. Because it starts with AND, filtro must still hold a condition at
            // this point.
            filtro += $" AND (TIPO_DOCUMENTO.X_EXIBIR_REL_FATURAMENTO = 1)";

            var strSql = new StringBuilder();

            // The 28 SELECT items fill these 28 columns by position. So the split VL_TOTAL fills
            // VL_TOTAL and the split VL_PRODUTOS fills VL_TOTAL_LANCAMENTO. The constants fill
            // CD_STATUS, VL_ACRESCIMO, the promotion columns, DS_ORIGEM, CD_CLASSIFICACAO,
            // VL_IMPOSTO_RETIDO_SERVICOS and CD_ENTIDADE_PDV_FORMAS_PAGAMENTO_MULTIPLAS.
            strSql.AppendLine("INSERT INTO DBO.TMP_FATURAMENTO_CARTEIRA_FORMA_PAGAMENTO (CD_USUARIO, CD_STATUS, CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, CD_CLIENTE, CD_CARTEIRA, CD_FORMA_PAGAMENTO, DT_EMISSAO, NR_DOCUMENTO, VL_TOTAL, VL_TOTAL_LANCAMENTO, VL_PRODUTOS, VL_SERVICOS, VL_ACRESCIMO, VL_ACRESCIMO_ITEM, VL_DESCONTO, VL_DESCONTO_ITEM, CD_NOME_PROMOCAO, DT_INICIO_PROMOCAO, DT_FIM_PROMOCAO, DS_ORIGEM, VL_FRETE, VL_OUTRAS, CD_CLASSIFICACAO, VL_IMPOSTO_RETIDO_SERVICOS, CD_OBRA, CD_ENTIDADE_PDV_FORMAS_PAGAMENTO_MULTIPLAS)");
            strSql.AppendLine($"SELECT {_codigoUsuario},");
            // CD_STATUS is written as 0. NOTAS.CD_STATUS is still available to filtro.
            strSql.AppendLine("        0,");
            strSql.AppendLine("        NOTAS.CD_NOTA,");
            strSql.AppendLine("        NOTAS.CD_EMPRESA,");
            strSql.AppendLine("        NOTAS.CD_FILIAL,");
            strSql.AppendLine("        NOTAS.CD_ENTIDADE,");
            // The wallet always comes from the note. The payment form comes from the joined form
            // row, and is NULL for a note without forms.
            strSql.AppendLine("        NOTAS.CD_CARTEIRA,");
            strSql.AppendLine("        FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO,");
            strSql.AppendLine("        NOTAS.DT_EMISSAO,");
            strSql.AppendLine("        ISNULL(NOTAS.NR_DOCUMENTO, 0),");
            // For example, a note with VL_TOTAL 500, form A with instalments 100 and 150, and form
            // B of 250 with no instalments gives TOTAL_PARCELA 500. Row A sums 100 + 150 = 250,
            // and row B gets 250. A NULL TOTAL_PARCELA falls back to the note's full VL_TOTAL.
            strSql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_TOTAL * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_TOTAL)) AS VL_TOTAL,");
            strSql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_PRODUTOS * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_PRODUTOS)) AS VL_TOTAL_LANCAMENTO,");
            // VL_PRODUTOS and VL_SERVICOS are copied whole, not split, so both are also GROUP BY
            // keys.
            strSql.AppendLine("        NOTAS.VL_PRODUTOS,");
            strSql.AppendLine("        VL_SERVICOS,");
            strSql.AppendLine("        0,");
            // The note's VL_TOTAL_ADICIONAL_RATEAR is split like the other amounts and fills
            // VL_ACRESCIMO_ITEM. VL_ACRESCIMO, just above, is always 0.
            strSql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_TOTAL_ADICIONAL_RATEAR * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_TOTAL_ADICIONAL_RATEAR)) AS VL_ACRESCIMO_ITEM,");
            strSql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_DESCONTO * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_DESCONTO)) AS VL_DESCONTO,");
            strSql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_DESCONTO_ITENS * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_DESCONTO_ITENS)) AS VL_DESCONTO_ITEM,");
            strSql.AppendLine("        0,");
            strSql.AppendLine("        0,");
            strSql.AppendLine("        0,");
            strSql.AppendLine("        0,");
            // Freight and other charges are split by the same proportion. The 0s around them fill
            // DS_ORIGEM, CD_CLASSIFICACAO and VL_IMPOSTO_RETIDO_SERVICOS.
            strSql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_FRETE * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_FRETE)) AS VL_FRETE,");
            strSql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_OUTRAS * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_OUTRAS)) AS VL_OUTRAS,");
            strSql.AppendLine("        0,");
            strSql.AppendLine("        0,");
            strSql.AppendLine("        NOTAS.CD_OBRA,");
            strSql.AppendLine("        0");
            // The derived table NOTAS exposes note, entity and city columns for filtro and for the
            // outer query. It adds a constant 0 for CD_MUNICIPIO_SERVICO, so a filter on that name
            // still resolves.
            strSql.AppendLine("FROM (SELECT dbo.TBL_NOTAS_EMITIDAS.CD_NOTA,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_TOTAL,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_TOTAL_ADICIONAL_RATEAR,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_DESCONTO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_DESCONTO_ITENS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_FRETE,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_OUTRAS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_EMPRESA,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_STATUS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.DT_EMISSAO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_FILIAL,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_ENTIDADE,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_CIDADE,");
            strSql.AppendLine("             dbo.TBL_ENDERECO_CIDADES.CD_ESTADO,");
            strSql.AppendLine("             0 AS CD_MUNICIPIO_SERVICO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_CARTEIRA,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_FORMA_PAGAMENTO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_FRETE,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_TRANSPORTADOR,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_VENDEDOR,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_REGIAO,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_GRUPO,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_CLASSIFICACAO AS CD_CLASSIFICACAO_ENTIDADE,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_TIPO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.NR_DOCUMENTO,");
            strSql.AppendLine("             0 AS CD_NOME_PROMOCAO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_OBRA,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_SERIE_NF,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_PRODUTOS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_SERVICOS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO");
            strSql.AppendLine("FROM dbo.TBL_NOTAS_EMITIDAS_ITENS");
            strSql.AppendLine("INNER JOIN dbo.TBL_MATERIAIS_SUBGRUPO");
            strSql.AppendLine("INNER JOIN dbo.TBL_MATERIAIS ON dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO = dbo.TBL_MATERIAIS.CD_SUBGRUPO");
            strSql.AppendLine("INNER JOIN dbo.TBL_MATERIAIS_GRUPO ON dbo.TBL_MATERIAIS_SUBGRUPO.CD_GRUPO = dbo.TBL_MATERIAIS_GRUPO.CD_GRUPO ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = dbo.TBL_MATERIAIS.CD_MATERIAL");
            // RIGHT OUTER JOIN keeps notes that have no items. A note whose entity or city does
            // not match is dropped by the inner joins.
            strSql.AppendLine("RIGHT OUTER JOIN dbo.TBL_NOTAS_EMITIDAS");
            strSql.AppendLine("INNER JOIN dbo.TBL_ENTIDADES ON dbo.TBL_NOTAS_EMITIDAS.CD_ENTIDADE = dbo.TBL_ENTIDADES.CD_ENTIDADE");
            strSql.AppendLine("INNER JOIN dbo.TBL_ENDERECO_CIDADES ON dbo.TBL_ENTIDADES.CD_CIDADE = dbo.TBL_ENDERECO_CIDADES.CD_CIDADE ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = dbo.TBL_NOTAS_EMITIDAS.CD_NOTA");
            // Item columns are not selected, so this grouping brings the joined item rows back to
            // one row per note.
            strSql.AppendLine("GROUP BY     dbo.TBL_NOTAS_EMITIDAS.CD_NOTA,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_TOTAL,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_TOTAL_ADICIONAL_RATEAR,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_DESCONTO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_DESCONTO_ITENS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_FRETE,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_OUTRAS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_EMPRESA,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_STATUS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.DT_EMISSAO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_FILIAL,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_ENTIDADE,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_CIDADE,");
            strSql.AppendLine("             dbo.TBL_ENDERECO_CIDADES.CD_ESTADO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_CARTEIRA,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_FORMA_PAGAMENTO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_FRETE,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_TRANSPORTADOR,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_VENDEDOR,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_REGIAO,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_GRUPO,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_TIPO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.NR_DOCUMENTO,");
            strSql.AppendLine("             dbo.TBL_ENTIDADES.CD_CLASSIFICACAO,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_OBRA,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_SERIE_NF,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_PRODUTOS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_SERVICOS,");
            strSql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO");
            strSql.AppendLine(") AS NOTAS");
            // INNER JOIN supplies X_EXIBIR_REL_FATURAMENTO for the appended filter. It drops notes
            // whose document type is missing from TBL_TIPO_DOCUMENTOS.
            strSql.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS AS TIPO_DOCUMENTO ON NOTAS.CD_TIPODOCUMENTO = TIPO_DOCUMENTO.CD_TIPODOCUMENTO");
            // One row per payment form and instalment. There is no card join here, so every
            // instalment and form value counts.
            strSql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO AS FORMAS_PAGAMENTO ON NOTAS.CD_NOTA = FORMAS_PAGAMENTO.CD_LANCAMENTO");
            strSql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_PARCELAS AS PARCELAS ON FORMAS_PAGAMENTO.CD_PAGAMENTO = PARCELAS.CD_PAGAMENTO");
            // The per-note total of instalment values, with a form's VL_VALOR used where it has no
            // instalment. NULLIF turns 0 into NULL, so the split never divides by zero.
            strSql.AppendLine("LEFT JOIN (SELECT NOTAS_SUB.CD_NOTA, NULLIF(SUM(ISNULL(PARCELAS_SUB.VL_PARCELA, FORMAS_PAGAMENTO_SUB.VL_VALOR)), 0) AS TOTAL_PARCELA");
            strSql.AppendLine("           FROM TBL_NOTAS_EMITIDAS AS NOTAS_SUB");
            strSql.AppendLine("           LEFT JOIN TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO AS FORMAS_PAGAMENTO_SUB ON FORMAS_PAGAMENTO_SUB.CD_LANCAMENTO = NOTAS_SUB.CD_NOTA");
            strSql.AppendLine("           LEFT JOIN TBL_NOTAS_EMITIDAS_PARCELAS AS PARCELAS_SUB ON FORMAS_PAGAMENTO_SUB.CD_PAGAMENTO = PARCELAS_SUB.CD_PAGAMENTO");
            strSql.AppendLine("           GROUP BY NOTAS_SUB.CD_NOTA) AS TOTAL_PARCELAS ON TOTAL_PARCELAS.CD_NOTA = NOTAS.CD_NOTA");
            // Both strings are put into the SQL text as they are, inside one pair of parentheses.
            strSql.AppendLine($"WHERE ({filtro} {dsFitroCompetencia})");
            // One output row per note and payment form. All forms of one note share the note's
            // wallet.
            strSql.AppendLine("GROUP BY NOTAS.CD_NOTA,");
            strSql.AppendLine("         NOTAS.CD_EMPRESA,");
            strSql.AppendLine("         NOTAS.CD_FILIAL,");
            strSql.AppendLine("         NOTAS.CD_ENTIDADE,");
            strSql.AppendLine("         NOTAS.CD_CARTEIRA,");
            strSql.AppendLine("         FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO,");
            strSql.AppendLine("         NOTAS.DT_EMISSAO,");
            strSql.AppendLine("         NOTAS.NR_DOCUMENTO,");
            strSql.AppendLine("         NOTAS.VL_PRODUTOS,");
            strSql.AppendLine("         NOTAS.VL_SERVICOS,");
            strSql.AppendLine("         NOTAS.CD_OBRA");

            // Returns the SQL text. Running it is left to the caller.
            return strSql.ToString();
        }
    }
}
