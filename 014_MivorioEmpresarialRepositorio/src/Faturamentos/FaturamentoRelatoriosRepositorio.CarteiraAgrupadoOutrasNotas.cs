/*
 * Builds, without running it, the text of one SQL statement that copies issued notes into
 * DBO.TMP_FATURAMENTO_CARTEIRA_FORMA_PAGAMENTO under the current user's code. The statement has
 * one row per note, wallet and payment form. The caller's WHERE text is first rewritten by
 * CorrigirFiltros, then stripped of conditions on the names in camposAdicionais, and then given a
 * fixed condition on the document type. The SQL reads from a derived table NOTAS with one row per
 * note. It left-joins payment forms, card data and instalments, and splits the note's amounts in
 * proportion to each instalment or payment value.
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
        /// filtro is the body of the WHERE clause, and dsFitroCompetencia is pasted right after it
        /// inside the same parentheses, so dsFitroCompetencia must bring its own AND or OR. The
        /// result is only SQL text for the caller to run.
        /// </summary>
        private string RetornarSqlInsercaoFaturamentoCarteiraAgrupadaOutrasNotas(string filtro, string dsFitroCompetencia)
        {
            // Any parenthesised condition in filtro whose text contains one of these names is cut
            // out before the SQL is built.
            var camposAdicionais = new List<string>
            {
                "X_EXIBIR_REL_FATURAMENTO",
                "CD_ESTADO_MUNICIPIO_SERVICO",
                "CD_MUNICIPIO_SERVICO",
                "CD_CONVENIO_LANCAMENTO"
            };

            // Each call gets filtro by ref, so it sees the text already changed by the calls
            // before it. The first argument is an alias used in the SQL below, and a second name,
            // where given, is the column that alias exposes. For example, the derived table NOTAS
            // exposes CD_NOTA and CD_ENTIDADE, not CD_LANCAMENTO or CD_CLIENTE.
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
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CIDADE");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_ESTADO_ENTIDADE", "CD_ESTADO");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_VENDEDOR");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_SUBGRUPO");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_GRUPO");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CLASSIFICACAO_ENTIDADE");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_FORNECEDOR_PRINCIPAL", "CD_FORNECEDOR");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_MATERIAL");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TIPO_EMBALAGEM");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_OBRA");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TIPO", "CD_TIPO");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CLASSIFICACAO");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TIPO_ENTIDADE");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_GRUPO_ENTIDADE", "CD_GRUPO");
            // FORMAS_PAGAMENTO is the alias of the payment-forms table that is left-joined to
            // NOTAS further down, so this filter acts on the joined payment rows.
            CorrigirFiltros(ref filtro, "FORMAS_PAGAMENTO", "CD_FORMA_PAGAMENTO");

            // Splitting on ')' gives fragments that each keep the text up to a closing
            // parenthesis. For example, "(NOTAS.CD_FILIAL = 1) AND (CD_MUNICIPIO_SERVICO = 5)"
            // gives "(NOTAS.CD_FILIAL = 1", " AND (CD_MUNICIPIO_SERVICO = 5" and "".
            var filtros = filtro.Split(')');

            for (int i = 0; i < filtros.Length; i++)
            {
                var item = filtros[i];

                // Contains is a plain substring test, so "CD_MUNICIPIO_SERVICO" also matches
                // inside "CD_ESTADO_MUNICIPIO_SERVICO". It would also match a literal value that
                // holds one of the names. An empty fragment never matches.
                if (camposAdicionais.Any(x => item.Contains(x)))
                {
                    // The ")" lost by Split is added back so the whole condition goes, together
                    // with its leading " AND (". In the example above, filtro becomes
                    // "(NOTAS.CD_FILIAL = 1)". Replace removes every copy of that text.
                    filtro = filtro.Replace(item + ")", "");
                }
            }

            // Appended after the loop, which works on the array split earlier, so this condition
            // is never stripped. Any condition the caller gave on X_EXIBIR_REL_FATURAMENTO was
            // removed above, which leaves only this one. It starts with AND, so filtro must still
            // hold at least one condition here.
            filtro += " AND (TIPO_DOCUMENTO.X_EXIBIR_REL_FATURAMENTO = 1)";

            var sql = new StringBuilder();

            // Values go in by position, not by alias. The 27 SELECT items line up with these 27
            // columns. So the sum aliased VL_PARCELA fills VL_TOTAL, the note's VL_TOTAL fills
            // VL_TOTAL_LANCAMENTO, 'NFV-P' fills DS_ORIGEM and the last CD_ENTIDADE fills
            // CD_ENTIDADE_PDV_FORMAS_PAGAMENTO_MULTIPLAS. Any change must keep both lists in step.
            sql.AppendLine("INSERT INTO DBO.TMP_FATURAMENTO_CARTEIRA_FORMA_PAGAMENTO(CD_USUARIO, CD_STATUS, CD_LANCAMENTO, CD_EMPRESA, CD_FILIAL, CD_CLIENTE, CD_CARTEIRA, CD_FORMA_PAGAMENTO, DT_EMISSAO, NR_DOCUMENTO, VL_TOTAL, VL_TOTAL_LANCAMENTO, VL_PRODUTOS, VL_SERVICOS, VL_ACRESCIMO, VL_ACRESCIMO_ITEM, VL_DESCONTO, VL_DESCONTO_ITEM, CD_NOME_PROMOCAO, DT_INICIO_PROMOCAO, DT_FIM_PROMOCAO, DS_ORIGEM, VL_FRETE, VL_OUTRAS, VL_IMPOSTO_RETIDO_SERVICOS, CD_OBRA, CD_ENTIDADE_PDV_FORMAS_PAGAMENTO_MULTIPLAS)");
            // _codigoUsuario is written into the text as a literal, so every inserted row carries
            // the current user's code.
            sql.AppendLine($"SELECT {_codigoUsuario},");
            sql.AppendLine("        CD_STATUS,");
            sql.AppendLine("        NOTAS.CD_NOTA,");
            sql.AppendLine("        NOTAS.CD_EMPRESA,");
            sql.AppendLine("        CD_FILIAL,");
            sql.AppendLine("        CD_ENTIDADE,");
            // The instalment's wallet wins, and the note's wallet is used when there is no
            // instalment row. The same expression is repeated in GROUP BY, so each wallet gets its
            // own output row.
            sql.AppendLine("        ISNULL(PARCELAS.CD_CARTEIRA, NOTAS.CD_CARTEIRA) AS CD_CARTEIRA,");
            sql.AppendLine("        ISNULL(FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO, NOTAS.CD_FORMA_PAGAMENTO) AS CD_FORMA_PAGAMENTO,");
            sql.AppendLine("        DT_EMISSAO,");
            sql.AppendLine("        ISNULL(NR_DOCUMENTO, 0),");
            // Rows whose card has a DT_CANCELAMENTO give NULL, and SUM skips them. The sum is then
            // divided by the number of TBL_NOTAS_EMITIDAS rows with this CD_NOTA. A note with no
            // payment forms gets NULL here.
            sql.AppendLine("        SUM(ISNULL(CASE WHEN CARTOES.DT_CANCELAMENTO IS NULL THEN PARCELAS.VL_PARCELA END, CASE WHEN CARTOES.DT_CANCELAMENTO IS NULL THEN FORMAS_PAGAMENTO.VL_VALOR END)) / TOTAL_REGISTROS.QUANTIDADE_REGISTROS AS VL_PARCELA,");
            sql.AppendLine("        VL_TOTAL,");
            // Each joined row takes the note's amount in proportion to its instalment or payment
            // value against TOTAL_PARCELA. For example, VL_PRODUTOS 300 with instalments of 100
            // and 200 gives 100*((300*100)/300)/100 = 100 and 200. When TOTAL_PARCELA is NULL, the
            // expression is NULL and the note's full amount is used. The same pattern repeats for
            // every VL_ column below.
            sql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_PRODUTOS * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_PRODUTOS)) AS VL_PRODUTOS,");
            sql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_SERVICOS * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_SERVICOS)) AS VL_SERVICOS,");
            sql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_ACRESCIMO * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_ACRESCIMO)) AS VL_ACRESCIMO,");
            sql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_ACRESCIMO_ITEM * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_ACRESCIMO_ITEM)) AS VL_ACRESCIMO_ITEM,");
            sql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_DESCONTO * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_DESCONTO)) AS VL_DESCONTO,");
            sql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_DESCONTO_ITEM * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_DESCONTO_ITEM)) AS VL_DESCONTO_ITEM,");
            sql.AppendLine("        CD_NOME_PROMOCAO,");
            sql.AppendLine("        DT_INICIO_PROMOCAO,");
            sql.AppendLine("        DT_FIM_PROMOCAO,");
            // Fixed text that goes into DS_ORIGEM for every row this statement inserts.
            sql.AppendLine("        'NFV-P',");
            sql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_FRETE * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_FRETE)) AS VL_FRETE,");
            sql.AppendLine("        SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_OUTRAS * 100) / TOTAL_PARCELAS.TOTAL_PARCELA)) / 100, NOTAS.VL_OUTRAS)) AS VL_OUTRAS,");
            // VL_IMPOSTO_RETIDO_SERVICOS is always written as 0.
            sql.AppendLine("        0 AS VL_IMPOSTO_RETIDO_SERVICOS,");
            sql.AppendLine("        CD_OBRA,");
            sql.AppendLine("        CD_ENTIDADE");
            // The derived table NOTAS holds note, entity and city columns under the names that
            // filtro and the outer SELECT refer to, for example CD_ESTADO_ENTIDADE and
            // CD_GRUPO_ENTIDADE.
            sql.AppendLine("FROM (SELECT dbo.TBL_NOTAS_EMITIDAS.VL_FCP_ST,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_NOTA,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_EMPRESA,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_FILIAL,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_ENTIDADE,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_CARTEIRA,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_FORMA_PAGAMENTO,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_STATUS,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.DT_EMISSAO,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.DT_SAIDA,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.NR_DOCUMENTO,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_DESCONTO,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_DESCONTO_ITENS AS VL_DESCONTO_ITEM,");
            // Notes have no surcharge in this query, so the surcharge columns are constant 0. This
            // also makes VL_ACRESCIMO and VL_ACRESCIMO_ITEM come out as 0 after the split.
            sql.AppendLine("             0 AS VL_ACRESCIMO,");
            sql.AppendLine("             0 AS VL_ACRESCIMO_ITEM,");
            sql.AppendLine("             dbo.TBL_ENTIDADES.CD_GRUPO AS CD_GRUPO_ENTIDADE,");
            sql.AppendLine("             dbo.TBL_ENTIDADES.CD_CLASSIFICACAO AS CD_CLASSIFICACAO_ENTIDADE,");
            sql.AppendLine("             dbo.TBL_ENTIDADES.CD_TIPO AS CD_TIPO_ENTIDADE,");
            sql.AppendLine("             dbo.TBL_ENTIDADES.CD_REGIAO,");
            sql.AppendLine("             dbo.TBL_ENTIDADES.CD_CIDADE,");
            sql.AppendLine("             dbo.TBL_ENDERECO_CIDADES.CD_ESTADO AS CD_ESTADO_ENTIDADE,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_FRETE,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_PRODUTOS,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_SERVICOS,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_PRODUTOS + dbo.TBL_NOTAS_EMITIDAS.VL_SERVICOS AS VL_TOTAL_LANCAMENTO,");
            // Constant 0 or NULL columns give these names to the outer query, so that SELECT and
            // any filter left on them still resolve.
            sql.AppendLine("             0 AS CD_MUNICIPIO_SERVICO,");
            sql.AppendLine("             0 AS CD_ESTADO_MUNICIPIO_SERVICO,");
            sql.AppendLine("             0 AS CD_NOME_PROMOCAO,");
            sql.AppendLine("             NULL AS DT_INICIO_PROMOCAO,");
            sql.AppendLine("             NULL AS DT_FIM_PROMOCAO,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_FRETE,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_OUTRAS,");
            sql.AppendLine("             NULL AS CD_CONVENIO_LANCAMENTO,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_OBRA,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_SERIE_NF,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.VL_TOTAL,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_TRANSPORTADOR,");
            sql.AppendLine("             dbo.TBL_NOTAS_EMITIDAS.CD_VENDEDOR,");
            sql.AppendLine("             TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO");
            sql.AppendLine("      FROM dbo.TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("      INNER JOIN dbo.TBL_MATERIAIS_SUBGRUPO");
            sql.AppendLine("      INNER JOIN dbo.TBL_MATERIAIS ON dbo.TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO = dbo.TBL_MATERIAIS.CD_SUBGRUPO");
            sql.AppendLine("      INNER JOIN dbo.TBL_MATERIAIS_GRUPO ON dbo.TBL_MATERIAIS_SUBGRUPO.CD_GRUPO = dbo.TBL_MATERIAIS_GRUPO.CD_GRUPO ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = dbo.TBL_MATERIAIS.CD_MATERIAL");
            // RIGHT OUTER JOIN keeps notes that have no item rows. The inner joins to
            // TBL_ENTIDADES and TBL_ENDERECO_CIDADES drop any note without a matching entity and
            // city.
            sql.AppendLine("      RIGHT OUTER JOIN dbo.TBL_NOTAS_EMITIDAS");
            sql.AppendLine("      INNER JOIN dbo.TBL_ENTIDADES ON dbo.TBL_NOTAS_EMITIDAS.CD_ENTIDADE = dbo.TBL_ENTIDADES.CD_ENTIDADE");
            sql.AppendLine("      INNER JOIN dbo.TBL_ENDERECO_CIDADES ON dbo.TBL_ENTIDADES.CD_CIDADE = dbo.TBL_ENDERECO_CIDADES.CD_CIDADE ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = dbo.TBL_NOTAS_EMITIDAS.CD_NOTA");
            // No item column is selected, so grouping by the note columns folds the item and
            // material rows back to one row per note.
            sql.AppendLine("      GROUP BY dbo.TBL_NOTAS_EMITIDAS.VL_FCP_ST,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_NOTA,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_EMPRESA,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_FILIAL,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_ENTIDADE,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_CARTEIRA,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_FORMA_PAGAMENTO,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_STATUS,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.DT_EMISSAO,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.DT_SAIDA,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.VL_PRODUTOS,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.VL_SERVICOS,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.NR_DOCUMENTO,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.VL_DESCONTO,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.VL_DESCONTO_ITENS,");
            sql.AppendLine("               dbo.TBL_ENTIDADES.CD_GRUPO,");
            sql.AppendLine("               dbo.TBL_ENTIDADES.CD_CLASSIFICACAO,");
            sql.AppendLine("               dbo.TBL_ENTIDADES.CD_TIPO,");
            sql.AppendLine("               dbo.TBL_ENTIDADES.CD_REGIAO,");
            sql.AppendLine("               dbo.TBL_ENTIDADES.CD_CIDADE,");
            sql.AppendLine("               dbo.TBL_ENDERECO_CIDADES.CD_ESTADO,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_FRETE,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.VL_PRODUTOS,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.VL_SERVICOS,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.VL_FRETE,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.VL_OUTRAS,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_OBRA,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_SERIE_NF,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.VL_TOTAL,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_TRANSPORTADOR,");
            sql.AppendLine("               dbo.TBL_NOTAS_EMITIDAS.CD_VENDEDOR,");
            sql.AppendLine("               TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO");
            sql.AppendLine(")AS NOTAS");
            // INNER JOIN: a note whose CD_TIPODOCUMENTO has no row in TBL_TIPO_DOCUMENTOS is
            // dropped. This join supplies the X_EXIBIR_REL_FATURAMENTO column used by the appended
            // filter.
            sql.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS AS TIPO_DOCUMENTO ON NOTAS.CD_TIPODOCUMENTO = TIPO_DOCUMENTO.CD_TIPODOCUMENTO");
            // These left joins give one row per payment form, card and instalment of the note.
            // When there are none, a single row with NULLs is kept, so the ISNULL fallbacks above
            // apply.
            sql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO AS FORMAS_PAGAMENTO ON FORMAS_PAGAMENTO.CD_LANCAMENTO = NOTAS.CD_NOTA");
            sql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO_CARTAO AS CARTOES ON CARTOES.CD_PAGAMENTO = FORMAS_PAGAMENTO.CD_PAGAMENTO");
            sql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_PARCELAS AS PARCELAS ON PARCELAS.CD_PAGAMENTO = FORMAS_PAGAMENTO.CD_PAGAMENTO");
            sql.AppendLine("LEFT JOIN (SELECT NOTAS_SUB.CD_NOTA,");
            // NULLIF turns a zero total into NULL, so the split above never divides by zero and
            // falls back to the note's full amount. Instalment values win, and a form's VL_VALOR
            // counts only where that form has no instalment.
            sql.AppendLine("           NULLIF(SUM(ISNULL(PARCELAS_SUB.VL_PARCELA, FORMAS_PAGAMENTO_SUB.VL_VALOR)), 0) AS TOTAL_PARCELA");
            sql.AppendLine("           FROM TBL_NOTAS_EMITIDAS AS NOTAS_SUB");
            sql.AppendLine("           LEFT JOIN TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO AS FORMAS_PAGAMENTO_SUB ON FORMAS_PAGAMENTO_SUB.CD_LANCAMENTO = NOTAS_SUB.CD_NOTA");
            sql.AppendLine("           LEFT JOIN TBL_NOTAS_EMITIDAS_PARCELAS AS PARCELAS_SUB ON FORMAS_PAGAMENTO_SUB.CD_PAGAMENTO = PARCELAS_SUB.CD_PAGAMENTO");
            sql.AppendLine("           GROUP BY NOTAS_SUB.CD_NOTA) AS TOTAL_PARCELAS ON TOTAL_PARCELAS.CD_NOTA = NOTAS.CD_NOTA");
            // Counts how many TBL_NOTAS_EMITIDAS rows share each CD_NOTA. This is the divisor of
            // the VL_PARCELA sum.
            sql.AppendLine("LEFT JOIN (SELECT COUNT(NOTAS_SUB.CD_NOTA) AS QUANTIDADE_REGISTROS,");
            sql.AppendLine("           NOTAS_SUB.CD_NOTA");
            sql.AppendLine("           FROM TBL_NOTAS_EMITIDAS AS NOTAS_SUB");
            sql.AppendLine("           GROUP BY NOTAS_SUB.CD_NOTA) AS TOTAL_REGISTROS ON TOTAL_REGISTROS.CD_NOTA = NOTAS.CD_NOTA");
            // Both strings are concatenated into the SQL as they are, so any column named in them
            // must resolve against the aliases above.
            sql.AppendLine("WHERE (" + filtro + " " + dsFitroCompetencia + ")");
            // QUANTIDADE_REGISTROS and the plain NOTAS columns appear in the SELECT outside SUM,
            // so they must be listed here. The ISNULL keys give one row per note, wallet and
            // payment form.
            sql.AppendLine("GROUP BY TOTAL_REGISTROS.QUANTIDADE_REGISTROS,");
            sql.AppendLine("         CD_STATUS,");
            sql.AppendLine("         NOTAS.CD_NOTA,");
            sql.AppendLine("         NOTAS.CD_EMPRESA,");
            sql.AppendLine("         CD_FILIAL,");
            sql.AppendLine("         CD_ENTIDADE,");
            sql.AppendLine("         ISNULL(PARCELAS.CD_CARTEIRA, NOTAS.CD_CARTEIRA),");
            sql.AppendLine("         ISNULL(FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO, NOTAS.CD_FORMA_PAGAMENTO),");
            sql.AppendLine("         DT_EMISSAO,");
            sql.AppendLine("         NR_DOCUMENTO,");
            sql.AppendLine("         VL_TOTAL,");
            sql.AppendLine("         CD_NOME_PROMOCAO,");
            sql.AppendLine("         DT_INICIO_PROMOCAO,");
            sql.AppendLine("         DT_FIM_PROMOCAO,");
            sql.AppendLine("         CD_OBRA");

            // Returns the text only. Running it is left to the caller.
            return sql.ToString();
        }
    }
}
