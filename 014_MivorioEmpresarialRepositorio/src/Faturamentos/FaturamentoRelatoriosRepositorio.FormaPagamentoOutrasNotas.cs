/*
 * Builds the SQL text for one part of a billing report: an INSERT ... SELECT that copies
 * issued-note items into DBO.TMP_FATURAMENTO, broken out by payment form and installment. The
 * caller's filter text is first passed through a series of CorrigirFiltros calls. Clauses naming
 * any of three listed columns are then stripped, and a fixed condition on the document type's
 * display flag is appended. The statement joins notes to their items, materials, customer, stock,
 * cost and payment tables. A per-note installment total lets each money column be divided in
 * proportion to each installment. The method only returns the text and runs nothing itself.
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
        /// Returns an INSERT ... SELECT whose WHERE clause is the rewritten filtro. It yields one
        /// row per item, per payment form and per distinct installment value, tagged with the
        /// current user code. filtro must be a SQL condition fragment built from parenthesised
        /// clauses, since the removal step below splits it on ')'.
        /// </summary>
        private string RetornarSqlInsercaoFaturamentoFormaPagamentoOutrasNotas(string filtro)
        {
            // Any clause containing one of these names is cut out of filtro after the
            // CorrigirFiltros calls, including CD_CONVENIO_LANCAMENTO, which is also passed to
            // CorrigirFiltros below.
            var filtrosRemoverOutrasNotas = new List<string>
            {
                "X_EXIBIR_REL_FATURAMENTO",
                "CD_ESTADO_MUNICIPIO_SERVICO",
                "CD_CONVENIO_LANCAMENTO"
            };

            // filtro is passed by ref, so each call works on the text left by the previous one.
            // Each call names the alias the column is tied to in this query (NOTAS, ITENS,
            // SUBGRUPO, MATERIAIS, ENTIDADES, CIDADES, FORMAS_PAGAMENTO), and sometimes a second
            // column name.
            CorrigirFiltros(ref filtro, "NOTAS", "CD_LANCAMENTO", "CD_NOTA");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_FILIAL", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_EMPRESA", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CARTEIRA", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_STATUS", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CLIENTE", "CD_ENTIDADE");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_FRETE", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TRANSPORTADOR", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CONVENIO_LANCAMENTO", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_SERIE_NF", null);

            // Item-level filters are tied to the ITENS alias, matching the joins below.
            CorrigirFiltros(ref filtro, "ITENS", "CD_VENDEDOR", null);
            CorrigirFiltros(ref filtro, "ITENS", "CD_MATERIAL", null);
            CorrigirFiltros(ref filtro, "ITENS", "CD_TIPO_EMBALAGEM", null);
            CorrigirFiltros(ref filtro, "ITENS", "CD_OBRA", null);

            CorrigirFiltros(ref filtro, "SUBGRUPO", "CD_GRUPO", null);
            CorrigirFiltros(ref filtro, "MATERIAIS", "CD_SUBGRUPO", null);
            CorrigirFiltros(ref filtro, "MATERIAIS", "CD_FORNECEDOR_PRINCIPAL", "CD_FORNECEDOR");
            CorrigirFiltros(ref filtro, "MATERIAIS", "CD_TIPO", "CD_TIPO");
            CorrigirFiltros(ref filtro, "MATERIAIS", "CD_CLASSIFICACAO", null);

            CorrigirFiltros(ref filtro, "ENTIDADES", "CD_TIPO_ENTIDADE", "CD_TIPO");
            CorrigirFiltros(ref filtro, "ENTIDADES", "CD_CIDADE", null);
            CorrigirFiltros(ref filtro, "ENTIDADES", "CD_GRUPO_ENTIDADE", "CD_GRUPO");

            CorrigirFiltros(ref filtro, "CIDADES", "CD_ESTADO_ENTIDADE", "CD_ESTADO");

            // Payment form filters go to the FORMAS_PAGAMENTO alias, which is LEFT joined below.
            CorrigirFiltros(ref filtro, "FORMAS_PAGAMENTO", "CD_FORMA_PAGAMENTO", null);

            // Splitting on ')' gives pieces that each end just before a closing parenthesis. For
            // "(A = 1) AND (X_EXIBIR_REL_FATURAMENTO = 1)" the pieces are "(A = 1", " AND
            // (X_EXIBIR_REL_FATURAMENTO = 1" and "".
            var parametros = filtro.Split(')');

            foreach (var s in parametros)
            {
                // A piece is dropped when it contains any listed name as a substring, so longer
                // column names that include one of them also match.
                if (filtrosRemoverOutrasNotas.Any(x => s.Contains(x)))
                {
                    // The piece is put back together with its ')' before removal. In the example
                    // this deletes " AND (X_EXIBIR_REL_FATURAMENTO = 1)" and leaves "(A = 1)".
                    // Replace removes every identical occurrence, and a trailing piece with no ')'
                    // after it is not matched.
                    filtro = filtro.Replace(s + ")", "");
                }
            }

            // Re-adds the display-flag condition against this query's TIPO_DOCUMENTO alias. Only
            // document types with X_EXIBIR_REL_FATURAMENTO = 1 are inserted, whatever the incoming
            // filter said about that flag.
            filtro = filtro + " AND (TIPO_DOCUMENTO.X_EXIBIR_REL_FATURAMENTO = 1)";

            var sql = new StringBuilder();

            // SELECT values map to these columns by position. Adding or moving a column means
            // changing this list and the SELECT list together, and also the GROUP BY when the
            // value is not inside SUM.
            sql.AppendLine("INSERT INTO DBO.TMP_FATURAMENTO(CD_USUARIO, CD_ID_ITEM, CD_CONVENIO_LANCAMENTO, CD_ENTIDADE_AUTORIZADA, CD_STATUS, DS_STATUS, CD_FORNECEDOR_PRINCIPAL, DS_SITTRIBUTARIA, CD_LANCAMENTO, CD_ITEM, CD_EMPRESA, CD_FILIAL, CD_VEICULO, CD_MATERIAL, DS_SUBGRUPO, DS_GRUPO, CD_CME, CD_FORNECEDOR_MATERIAL, CD_CLIENTE, CD_VENDEDOR, CD_TRANSPORTADOR, CD_CARTEIRA, CD_FORMA_PAGAMENTO, DS_MATERIAL, DS_UNIDADE, DS_CFOP, DS_NATUREZA_OPERACAO, DT_EMISSAO, DT_ENTREGA, DT_SAIDA, NR_DOCUMENTO, NR_CUPOM_FISCAL, NR_QUANTIDADE, NR_QUANTIDADE_PESO, NR_PLACA, VL_UNITARIO, VL_TOTAL_PRODUTOS, VL_ULTIMA_COMPRA, VL_CUSTO_MEDIO, VL_CUSTO_REPOSICAO, VL_COMISSAO, PR_COMISSAO, VL_BASE_ICMS, VL_ICMS, VL_ICMS_SUBSTITUICAO, VL_PIS, VL_COFINS, VL_FRETE, VL_SEGURO, VL_OUTRAS, AL_ICMS, AL_IPI, VL_IPI, NR_ORDEM_COMPRA, NR_ORDEM_CARREGAMENTO, DS_OBS, DS_MOTIVO_CANCELAMENTO, VL_DESCONTO, VL_DESCONTO_ITEM, PR_DESCONTO_PEDIDO, VL_FRETE_FOB, PR_LUCRO_CALCULADO, VL_MARGEM_CALCULADA, PR_MARGEM_CALCULADA, PR_DESCONTO_FINANCEIRO, X_PROMOCAO, VL_DESCONTO_ITEM_PEDIDO, CD_NOME_PROMOCAO, DT_INICIO_PROMOCAO, DT_FIM_PROMOCAO, DS_ORIGEM, CD_ORCAMENTO, CD_ORDEM_SERVICO, CD_CLASSIFICACAO, CD_ESTADO_ENTIDADE, CD_OBRA, VL_FCP_ST, CD_ID_ORDEM)");

            // Fills CD_USUARIO, so the rows this statement inserts carry the value of
            // _codigoUsuario.
            sql.AppendLine($"SELECT {_codigoUsuario},");
            sql.AppendLine("         ITENS.CD_ID,");
            // Fills CD_CONVENIO_LANCAMENTO with a constant 0.
            sql.AppendLine("         0,");
            sql.AppendLine("         NOTAS.CD_ENTIDADE_AUTORIZADA,");//CD_ENTIDADE_AUTORIZADA
            sql.AppendLine("         NOTAS.CD_STATUS,");
            sql.AppendLine("         TIPO_STATUS.DS_STATUS,");
            sql.AppendLine("         MATERIAIS.CD_FORNECEDOR,");//CD_FORNECEDOR_PRINCIPAL
            sql.AppendLine("         ITENS.DS_SITTRIBUTARIA,");
            // Fills CD_LANCAMENTO with the note key.
            sql.AppendLine("         NOTAS.CD_NOTA,");
            sql.AppendLine("         ITENS.CD_ITEM,");
            sql.AppendLine("         NOTAS.CD_EMPRESA,");
            sql.AppendLine("         NOTAS.CD_FILIAL,");
            sql.AppendLine("         NOTAS.CD_VEICULO,");
            sql.AppendLine("         ITENS.CD_MATERIAL,");
            sql.AppendLine("         SUBGRUPO.DS_SUBGRUPO,");
            sql.AppendLine("         GRUPO.DS_GRUPO,");
            sql.AppendLine("         ITENS.CD_CME,");
            sql.AppendLine("         0,");//Fornecedor do Material
            sql.AppendLine("         NOTAS.CD_ENTIDADE,");
            sql.AppendLine("         ITENS.CD_VENDEDOR,");
            sql.AppendLine("         NOTAS.CD_TRANSPORTADOR,");
            sql.AppendLine("         NOTAS.CD_CARTEIRA,");
            // Uses the payment form row's code when the note has one, otherwise the note's own
            // CD_FORMA_PAGAMENTO. The same expression is repeated in GROUP BY because it is not
            // aggregated.
            sql.AppendLine("         ISNULL(FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO, NOTAS.CD_FORMA_PAGAMENTO) AS CD_FORMA_PAGAMENTO,");
            sql.AppendLine("         ITENS.DS_MATERIAL,");
            sql.AppendLine("         ITENS.DS_UNIDADE,");
            sql.AppendLine("         ITENS.DS_CFOP,");
            sql.AppendLine("         ITENS.DS_NATUREZA,");
            sql.AppendLine("         NOTAS.DT_EMISSAO,");
            sql.AppendLine("         NOTAS.DT_SAIDA,");//DT_ENTREGA
            sql.AppendLine("         NOTAS.DT_SAIDA,");
            sql.AppendLine("         NOTAS.NR_DOCUMENTO,");
            sql.AppendLine("         NOTAS.NR_DOCUMENTO,");//NR_CUPOM_FISCAL
            sql.AppendLine("         ITENS.NR_QUANTIDADE,");
            // Quantity times the material's NR_INDICE. For example, 10 units with NR_INDICE 2.5
            // give 25.
            sql.AppendLine("         ITENS.NR_QUANTIDADE * MATERIAIS.NR_INDICE,");//NR_QUANTIDADE_PESO
            sql.AppendLine("         NOTAS.NR_PLACA,");
            // Each money column is computed as installment value × (item value × 100 / note
            // installment total) / 100, which is item value × installment / total. Example:
            // VL_UNITARIO 200 on a note with installments 300 and 100 (total 400) gives 150 and
            // 50. A missing installment uses FORMAS_PAGAMENTO.VL_VALOR. If both are missing, or
            // the total is null or 0 (NULLIF), the expression is null and ISNULL keeps the full
            // item value.
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_UNITARIO * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_UNITARIO)) AS VL_UNITARIO,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_TOTAL * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_TOTAL)) AS VL_TOTAL,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ESTOQUE.VL_ULTIMA_COMPRA * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ESTOQUE.VL_ULTIMA_COMPRA)) AS VL_ULTIMA_COMPRA,");
            // A missing KARDEX match counts as a cost of 0, both in the split and in the fallback.
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ISNULL(KARDEX.VL_CUSTO_MEDIO, 0) * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ISNULL(KARDEX.VL_CUSTO_MEDIO, 0))) AS VL_CUSTO_MEDIO,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((MATERIAIS.VL_CUSTO_REPOSICAO * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, MATERIAIS.VL_CUSTO_REPOSICAO)) AS VL_CUSTO_REPOSICAO,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_COMISSAO * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_COMISSAO)) AS VL_COMISSAO,");
            // Rates such as PR_COMISSAO are copied as grouped columns, not split, because a
            // percentage does not scale with the installment share.
            sql.AppendLine("         ITENS.PR_COMISSAO AS PR_COMISSAO,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * (((ITENS.VL_BASE_ICMS + ITENS.VL_AJUSTE_BASE_ICMS) * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, (ITENS.VL_BASE_ICMS + ITENS.VL_AJUSTE_BASE_ICMS))) AS VL_BASE_ICMS,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * (((ITENS.VL_ICMS + ITENS.VL_AJUSTE_ICMS) * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, (ITENS.VL_ICMS + ITENS.VL_AJUSTE_ICMS))) AS VL_ICMS,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * (((ITENS.VL_ICMS_SUBST + ITENS.VL_AJUSTE_ICMS_SUBST) * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, (ITENS.VL_ICMS_SUBST + ITENS.VL_AJUSTE_ICMS_SUBST))) AS VL_ICMS_SUBST,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_PIS * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_PIS)) AS VL_PIS,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_COFINS * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_COFINS)) AS VL_COFINS,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_FRETE * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_FRETE)) AS VL_FRETE,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_SEGURO * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_SEGURO)) AS VL_SEGURO,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_OUTRAS * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_OUTRAS)) AS VL_OUTRAS,");
            sql.AppendLine("         ITENS.AL_ICMS AS AL_ICMS,");
            sql.AppendLine("         ITENS.AL_IPI AS AL_IPI,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * (((ITENS.VL_IPI + ITENS.VL_AJUSTE_IPI) * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, (ITENS.VL_IPI + ITENS.VL_AJUSTE_IPI))) AS VL_IPI,");
            sql.AppendLine("         NOTAS.NR_ORDEM_COMPRA,");
            sql.AppendLine("         NOTAS.NR_ORDEM_CARREGAMENTO,");
            sql.AppendLine("         NOTAS.DS_OBS,");
            sql.AppendLine("         NOTAS.DS_MOTIVO_CANCELAMENTO,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_DESCONTO_RATEADO * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_DESCONTO_RATEADO)) AS VL_DESCONTO_RATEADO,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_DESCONTO_ITEM * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_DESCONTO_ITEM)) AS VL_DESCONTO_ITEM,");
            // PR_DESCONTO_PEDIDO, PR_DESCONTO_FINANCEIRO and VL_DESCONTO_ITEM_PEDIDO are filled
            // with constant 0 in this query.
            sql.AppendLine("         0 AS PR_DESCONTO_PEDIDO,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((NOTAS.VL_FRETE_FOB * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, NOTAS.VL_FRETE_FOB)) AS VL_FRETE_FOB,");
            sql.AppendLine("         ITENS.PR_LUCRO_CALCULADO AS PR_LUCRO_CALCULADO,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_MARGEM_CALCULADA * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_MARGEM_CALCULADA)) AS VL_MARGEM_CALCULADA,");
            sql.AppendLine("         ITENS.PR_MARGEM_CALCULADA AS PR_MARGEM_CALCULADA,");
            sql.AppendLine("         0 AS PR_DESCONTO_FINANCEIRO,");
            sql.AppendLine("         ITENS.X_PROMOCAO,");
            sql.AppendLine("         0 AS VL_DESCONTO_ITEM_PEDIDO,");
            sql.AppendLine("         ITENS.CD_NOME_PROMOCAO,");
            sql.AppendLine("         ITENS.DT_INICIO_PROMOCAO,");
            sql.AppendLine("         ITENS.DT_FIM_PROMOCAO,");
            // Fills DS_ORIGEM with 'NFV', which marks rows written by this statement in the shared
            // table.
            sql.AppendLine("         'NFV',");
            sql.AppendLine("         NOTAS.CD_ORCAMENTO,");
            sql.AppendLine("         NOTAS.CD_ORDEM_SERVICO,");
            sql.AppendLine("         MATERIAIS.CD_CLASSIFICACAO,");
            sql.AppendLine("         CIDADES.CD_ESTADO,");
            sql.AppendLine("         ITENS.CD_OBRA,");
            sql.AppendLine("         SUM(ISNULL((ISNULL(PARCELAS.VL_PARCELA, FORMAS_PAGAMENTO.VL_VALOR) * ((ITENS.VL_FCP_ST * 100) / NULLIF(TOTAL_PARCELAS.TOTAL_PARCELA, 0))) / 100, ITENS.VL_FCP_ST)) AS VL_FCP_ST,");
            // Fills CD_ID_ORDEM with 0.
            sql.AppendLine("         0");

            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS AS NOTAS");
            // The INNER joins drop any item whose document type, status, material, subgroup,
            // group, customer or city has no matching row.
            sql.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS_ITENS AS ITENS ON NOTAS.CD_NOTA = ITENS.CD_NOTA");
            sql.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS AS TIPO_DOCUMENTO ON NOTAS.CD_TIPODOCUMENTO = TIPO_DOCUMENTO.CD_TIPODOCUMENTO");
            sql.AppendLine("INNER JOIN TBL_STATUS AS TIPO_STATUS ON NOTAS.CD_STATUS = TIPO_STATUS.CD_STATUS");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS AS MATERIAIS ON ITENS.CD_MATERIAL = MATERIAIS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_SUBGRUPO AS SUBGRUPO ON MATERIAIS.CD_SUBGRUPO = SUBGRUPO.CD_SUBGRUPO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_GRUPO AS GRUPO ON SUBGRUPO.CD_GRUPO = GRUPO.CD_GRUPO");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS ENTIDADES ON NOTAS.CD_ENTIDADE = ENTIDADES.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES AS CIDADES ON ENTIDADES.CD_CIDADE = CIDADES.CD_CIDADE");
            // LEFT joins keep items whose note has no payment form or installments. Each payment
            // form row, and each installment under it, repeats the item row, which is why the
            // money columns are split proportionally.
            sql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO AS FORMAS_PAGAMENTO ON NOTAS.CD_NOTA = FORMAS_PAGAMENTO.CD_LANCAMENTO");
            sql.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_PARCELAS AS PARCELAS ON FORMAS_PAGAMENTO.CD_PAGAMENTO = PARCELAS.CD_PAGAMENTO");
            // Stock is matched on material plus the note's company and branch, so VL_ULTIMA_COMPRA
            // comes from that branch.
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_ESTOQUE AS ESTOQUE ON ESTOQUE.CD_MATERIAL = ITENS.CD_MATERIAL AND ESTOQUE.CD_EMPRESA = NOTAS.CD_EMPRESA AND ESTOQUE.CD_FILIAL = NOTAS.CD_FILIAL");
            // The cost row is tied to this exact note and item (CD_LANCAMENTO = CD_NOTA, CD_ITEM =
            // CD_ID) as well as to the stock's company, material and branch.
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_KARDEX_CUSTO AS KARDEX ON ESTOQUE.CD_EMPRESA = KARDEX.CD_EMPRESA AND ESTOQUE.CD_MATERIAL = KARDEX.CD_MATERIAL AND ESTOQUE.CD_FILIAL = KARDEX.CD_FILIAL AND ITENS.CD_NOTA = KARDEX.CD_LANCAMENTO AND ITENS.CD_ID = KARDEX.CD_ITEM");
            // Per-note total of the installment values, using the payment form value where a form
            // has no installments. This total is the divisor in every proportional column.
            sql.AppendLine("LEFT JOIN (SELECT NOTAS_SUB.CD_NOTA, SUM(ISNULL(PARCELAS_SUB.VL_PARCELA, FORMAS_PAGAMENTO_SUB.VL_VALOR)) AS TOTAL_PARCELA");
            sql.AppendLine("\t\t   FROM TBL_NOTAS_EMITIDAS AS NOTAS_SUB");
            sql.AppendLine("\t\t   LEFT JOIN TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO AS FORMAS_PAGAMENTO_SUB ON FORMAS_PAGAMENTO_SUB.CD_LANCAMENTO = NOTAS_SUB.CD_NOTA");
            sql.AppendLine("\t\t   LEFT JOIN TBL_NOTAS_EMITIDAS_PARCELAS AS PARCELAS_SUB ON FORMAS_PAGAMENTO_SUB.CD_PAGAMENTO = PARCELAS_SUB.CD_PAGAMENTO");
            sql.AppendLine("\t\t   INNER JOIN TBL_TIPO_DOCUMENTOS AS TIPO_DOCUMENTO_SUB ON NOTAS_SUB.CD_TIPODOCUMENTO = TIPO_DOCUMENTO_SUB.CD_TIPODOCUMENTO");
            // Only notes whose document type has CD_OPERACAO = 2 get a total. Other notes get NULL
            // through the outer LEFT JOIN, so their values fall back to the full item amounts.
            sql.AppendLine("         WHERE (TIPO_DOCUMENTO_SUB.CD_OPERACAO = 2)");
            sql.AppendLine("\t\t   GROUP BY NOTAS_SUB.CD_NOTA) AS TOTAL_PARCELAS ON TOTAL_PARCELAS.CD_NOTA = NOTAS.CD_NOTA");


            // The rewritten filter is wrapped in parentheses, so its internal AND/OR stay grouped
            // apart from the rest of the clause.
            sql.AppendLine("         WHERE (" + filtro + ")");
            // Lists every non-aggregated SELECT expression, plus the raw installment, payment,
            // item value and total columns. The result is one row per item, payment form and
            // distinct installment value. SUM only merges rows with identical values, such as two
            // installments of 100 under one form, giving twice the single share.
            sql.AppendLine("GROUP BY ITENS.CD_ID,");
            sql.AppendLine("         NOTAS.CD_ENTIDADE_AUTORIZADA,");
            sql.AppendLine("         NOTAS.CD_STATUS,");
            sql.AppendLine("         TIPO_STATUS.DS_STATUS,");
            sql.AppendLine("         MATERIAIS.CD_FORNECEDOR,");
            sql.AppendLine("         ITENS.DS_SITTRIBUTARIA,");
            sql.AppendLine("         NOTAS.CD_NOTA,");
            sql.AppendLine("         ITENS.CD_ITEM,");
            sql.AppendLine("         NOTAS.CD_EMPRESA,");
            sql.AppendLine("         NOTAS.CD_FILIAL,");
            sql.AppendLine("         NOTAS.CD_VEICULO,");
            sql.AppendLine("         ITENS.CD_MATERIAL,");
            sql.AppendLine("         SUBGRUPO.DS_SUBGRUPO,");
            sql.AppendLine("         GRUPO.DS_GRUPO,");
            sql.AppendLine("         ITENS.CD_CME,");
            sql.AppendLine("         NOTAS.CD_ENTIDADE,");
            sql.AppendLine("         ITENS.CD_VENDEDOR,");
            sql.AppendLine("         NOTAS.CD_TRANSPORTADOR,");
            sql.AppendLine("         NOTAS.CD_CARTEIRA,");
            sql.AppendLine("         ISNULL(FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO, NOTAS.CD_FORMA_PAGAMENTO),");
            sql.AppendLine("         ITENS.DS_MATERIAL,");
            sql.AppendLine("         ITENS.DS_UNIDADE,");
            sql.AppendLine("         ITENS.DS_CFOP,");
            sql.AppendLine("         ITENS.DS_NATUREZA,");
            sql.AppendLine("         NOTAS.DT_EMISSAO,");
            sql.AppendLine("         NOTAS.DT_SAIDA,");
            sql.AppendLine("         NOTAS.DT_SAIDA,");
            sql.AppendLine("         NOTAS.NR_DOCUMENTO,");
            sql.AppendLine("         NOTAS.NR_DOCUMENTO,");
            sql.AppendLine("         ITENS.NR_QUANTIDADE,");
            sql.AppendLine("         ITENS.NR_QUANTIDADE * MATERIAIS.NR_INDICE,");
            sql.AppendLine("         NOTAS.NR_PLACA,");
            sql.AppendLine("         NOTAS.NR_ORDEM_COMPRA,");
            sql.AppendLine("         NOTAS.NR_ORDEM_CARREGAMENTO,");
            sql.AppendLine("         NOTAS.DS_OBS,");
            sql.AppendLine("         NOTAS.DS_MOTIVO_CANCELAMENTO,");
            sql.AppendLine("         ITENS.X_PROMOCAO,");
            sql.AppendLine("         ITENS.CD_NOME_PROMOCAO,");
            sql.AppendLine("         ITENS.DT_INICIO_PROMOCAO,");
            sql.AppendLine("         ITENS.DT_FIM_PROMOCAO,");
            sql.AppendLine("         NOTAS.CD_ORCAMENTO,");
            sql.AppendLine("         NOTAS.CD_ORDEM_SERVICO,");
            sql.AppendLine("         MATERIAIS.CD_CLASSIFICACAO,");
            sql.AppendLine("         CIDADES.CD_ESTADO,");
            sql.AppendLine("         ITENS.CD_OBRA,");
            // Grouping by installment and payment values keeps installments with different amounts
            // as separate output rows.
            sql.AppendLine("         PARCELAS.VL_PARCELA,");
            sql.AppendLine("         FORMAS_PAGAMENTO.VL_VALOR,");
            sql.AppendLine("         ITENS.VL_AJUSTE_IPI,");
            sql.AppendLine("         ITENS.VL_AJUSTE_ICMS_SUBST,");
            sql.AppendLine("         ITENS.VL_AJUSTE_ICMS,");
            sql.AppendLine("         ITENS.VL_AJUSTE_BASE_ICMS,");
            sql.AppendLine("         NOTAS.VL_FCP_ST,");
            sql.AppendLine("         ITENS.VL_UNITARIO,");
            sql.AppendLine("         ITENS.VL_TOTAL,");
            sql.AppendLine("         ESTOQUE.VL_ULTIMA_COMPRA,");
            sql.AppendLine("         KARDEX.VL_CUSTO_MEDIO,");
            sql.AppendLine("         MATERIAIS.VL_CUSTO_REPOSICAO,");
            sql.AppendLine("         ITENS.VL_COMISSAO,");
            sql.AppendLine("         ITENS.PR_COMISSAO,");
            sql.AppendLine("         ITENS.VL_BASE_ICMS,");
            sql.AppendLine("         ITENS.VL_ICMS,");
            sql.AppendLine("         ITENS.VL_ICMS_SUBST,");
            sql.AppendLine("         ITENS.VL_PIS,");
            sql.AppendLine("         ITENS.VL_COFINS,");
            sql.AppendLine("         ITENS.VL_FRETE,");
            sql.AppendLine("         ITENS.VL_SEGURO,");
            sql.AppendLine("         ITENS.VL_OUTRAS,");
            sql.AppendLine("         ITENS.AL_ICMS,");
            sql.AppendLine("         ITENS.AL_IPI,");
            sql.AppendLine("         ITENS.VL_IPI,");
            sql.AppendLine("         ITENS.VL_DESCONTO_RATEADO,");
            sql.AppendLine("         ITENS.VL_DESCONTO_ITEM,");
            sql.AppendLine("         NOTAS.VL_FRETE_FOB,");
            sql.AppendLine("         ITENS.PR_LUCRO_CALCULADO,");
            sql.AppendLine("         ITENS.VL_MARGEM_CALCULADA,");
            sql.AppendLine("         ITENS.PR_MARGEM_CALCULADA,");
            // Grouping by the note's total keeps it constant within each group, so every summed
            // share uses the same divisor.
            sql.AppendLine("         TOTAL_PARCELAS.TOTAL_PARCELA");
            // Returns the finished statement text without running it.
            return sql.ToString();
        }
    }
}
