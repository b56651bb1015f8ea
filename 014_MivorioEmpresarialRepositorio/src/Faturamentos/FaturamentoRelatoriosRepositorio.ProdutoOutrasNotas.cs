/*
 * Builds the text of one SQL statement that copies invoice item rows into the per-user temporary
 * billing table, tagging each row with the current user's code and the fixed origin 'NFV'. The
 * caller's filter is first adjusted for the NOTAS alias through repeated CorrigirFiltros calls.
 * Clauses on columns this source cannot honour are then cut out, and a fixed document-type
 * condition is added. The adjusted filter goes into the outer WHERE of a SELECT. That SELECT reads
 * from a derived table named NOTAS, which joins invoice headers, items, materials, entities,
 * kardex cost and lookup tables, and then groups the rows. The method only returns the statement
 * text; it never opens a connection or runs anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Utilitarios;
using nMivorio.Utils;
using System.Collections.Concurrent;
using Dapper;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    #region Classes FaturamentoRelatoriosRepositorio
    public partial class FaturamentoRelatoriosRepositorio
    {
        /// <summary>
        /// Takes the report filter as SQL text and returns the complete INSERT ... SELECT
        /// statement. The steps run in a fixed order. First the filter is corrected for the NOTAS
        /// alias, then unsupported clauses are stripped, then the document-type clause is appended,
        /// and only then is the SQL assembled around the result. The filter is spliced in verbatim,
        /// so every column it names must be reachable from the outer query's aliases: NOTAS,
        /// TIPO_DOCUMENTO, FORMAS_PAGAMENTO or PARCELAS.
        /// </summary>
        private string RetornarSqlInsercaoFaturamentoProdutoOutrasNotas(string filtro)
        {
            // Column names whose filter clauses are removed before the filter reaches the WHERE.
            // Matching is by substring, so any clause that merely contains one of these names is
            // dropped. CD_MUNICIPIO_SERVICO and CD_ESTADO_MUNICIPIO_SERVICO are only constant
            // zeros inside NOTAS, and X_EXIBIR_REL_FATURAMENTO is re-added with a fixed value
            // after the strip loop.
            List<string> FiltrosIgnorar = new List<string>() { "X_EXIBIR_REL_FATURAMENTO",
                "CD_ESTADO_MUNICIPIO_SERVICO",
                "CD_MUNICIPIO_SERVICO",
                "CD_CONVENIO_LANCAMENTO",
                "CD_FORNECEDOR_PRINCIPAL",
                "CD_VENDEDOR_INDICADOR"
            };

            #region Correção nos filtros
            // Each call passes the NOTAS alias, a target column name and, optionally, a second
            // name. Where a second name is given, it is the NOTAS column that feeds that target in
            // the SELECT below. Here NOTAS.CD_NOTA is inserted as CD_LANCAMENTO, so both names are
            // passed.
            CorrigirFiltros(ref filtro, "NOTAS", "CD_LANCAMENTO", "CD_NOTA");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_FILIAL", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_EMPRESA", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CARTEIRA", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_STATUS", null);
            // The client filter is paired with CD_ENTIDADE because NOTAS exposes the invoice's
            // entity as CD_ENTIDADE, and that column is inserted into CD_CLIENTE.
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CLIENTE", "CD_ENTIDADE");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_FRETE", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TRANSPORTADOR", null);
            // CD_CONVENIO_LANCAMENTO is adjusted here and also sits in FiltrosIgnorar. Because the
            // strip loop runs afterwards, any clause on it is removed whatever this call produced.
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CONVENIO_LANCAMENTO", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_SERIE_NF", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CIDADE", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_ESTADO_ENTIDADE", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_VENDEDOR", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_SUBGRUPO", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_GRUPO", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CLASSIFICACAO_ENTIDADE", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_MATERIAL", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TIPO_EMBALAGEM", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_OBRA", null);
            // CD_TIPO is passed as both the target and the second name; NOTAS exposes the
            // material's CD_TIPO under the same name.
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TIPO", "CD_TIPO");
            CorrigirFiltros(ref filtro, "NOTAS", "CD_CLASSIFICACAO", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TIPO_ENTIDADE", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_GRUPO_ENTIDADE", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_FORMA_PAGAMENTO", null);
            CorrigirFiltros(ref filtro, "NOTAS", "CD_TABELA_PRECO", null);
            #endregion

            // Splits on ')' so that each piece is one clause up to, but not including, its closing
            // parenthesis. Example: "(A = 1) AND (CD_VENDEDOR_INDICADOR = 5)" becomes "(A = 1", "
            // AND (CD_VENDEDOR_INDICADOR = 5" and a trailing empty string. The filter must be
            // non-null at this point or Split throws.
            var partes = filtro.Split(')');
            for (int i = 0; i < partes.Length; i++)
            {
                string item = partes[i];
                // Substring test against every ignored name. The trailing empty piece never
                // matches, because every name in the list is non-empty.
                if (FiltrosIgnorar.Any(x => item.Contains(x)))
                {
                    // Removes the piece together with its ')' from the live filter string, while
                    // the pieces still come from the original split. In the example above, " AND
                    // (CD_VENDEDOR_INDICADOR = 5)" is replaced with nothing, leaving "(A = 1)".
                    // Replace removes every identical occurrence, not just the first.
                    filtro = filtro.Replace(item + ")", "");
                }
            }
            // Appended only after the strip loop, because the loop would otherwise delete this
            // very clause, which contains X_EXIBIR_REL_FATURAMENTO. TIPO_DOCUMENTO is the alias of
            // the outer join on document types, so the clause is valid only in the outer WHERE.
            filtro += " AND (TIPO_DOCUMENTO.X_EXIBIR_REL_FATURAMENTO = 1)";

            // Collects the statement one line at a time. Line breaks are only cosmetic for SQL
            // Server, but each fragment must keep its own trailing comma so that the separators
            // come out right.
            StringBuilder builder = new StringBuilder();

            // The target column list. INSERT ... SELECT matches columns by position, not by name.
            // Any column added or moved here needs a select expression at the same position below,
            // or values land in the wrong column, or the statement fails on a count mismatch.
            builder.AppendLine("INSERT INTO DBO.TMP_FATURAMENTO(CD_USUARIO, CD_ID_ITEM, CD_CONVENIO_LANCAMENTO, CD_ENTIDADE_AUTORIZADA, CD_STATUS, DS_STATUS, CD_FORNECEDOR_PRINCIPAL, DS_SITTRIBUTARIA, CD_LANCAMENTO, CD_ITEM, CD_EMPRESA, CD_FILIAL, CD_VEICULO, CD_MATERIAL, DS_SUBGRUPO, DS_GRUPO, CD_CME, CD_FORNECEDOR_MATERIAL, CD_CLIENTE, CD_VENDEDOR, CD_TRANSPORTADOR, CD_CARTEIRA, CD_FORMA_PAGAMENTO, DS_MATERIAL, DS_UNIDADE, DS_CFOP, DS_NATUREZA_OPERACAO, DT_EMISSAO, DT_ENTREGA, DT_SAIDA, NR_DOCUMENTO, NR_CUPOM_FISCAL, NR_QUANTIDADE, NR_QUANTIDADE_PESO, NR_PLACA, VL_UNITARIO, VL_TOTAL_PRODUTOS, VL_ULTIMA_COMPRA, VL_CUSTO_MEDIO, VL_CUSTO_REPOSICAO, VL_COMISSAO, PR_COMISSAO, VL_BASE_ICMS, VL_ICMS, VL_ICMS_SUBSTITUICAO, VL_PIS, VL_COFINS, VL_FRETE, VL_SEGURO, VL_OUTRAS, AL_ICMS, AL_IPI, VL_IPI, NR_ORDEM_COMPRA, NR_ORDEM_CARREGAMENTO, DS_OBS, DS_MOTIVO_CANCELAMENTO, VL_DESCONTO, VL_DESCONTO_ITEM, PR_DESCONTO_PEDIDO, VL_FRETE_FOB, PR_LUCRO_CALCULADO, VL_MARGEM_CALCULADA, PR_MARGEM_CALCULADA, PR_DESCONTO_FINANCEIRO, X_PROMOCAO, VL_DESCONTO_ITEM_PEDIDO, CD_NOME_PROMOCAO, DT_INICIO_PROMOCAO, DT_FIM_PROMOCAO, DS_ORIGEM, CD_ORCAMENTO, CD_ORDEM_SERVICO, CD_CLASSIFICACAO, CD_ESTADO_ENTIDADE, CD_OBRA, VL_FCP_ST, CD_ID_ORDEM, AL_CBS, AL_IBS_MUNICIPAL, AL_IBS_ESTADUAL, AL_EFETIVA_CBS, AL_EFETIVA_IBS_ESTADUAL, AL_EFETIVA_IBS_MUNICIPAL, VL_CBS, VL_IBS_ESTADUAL, VL_IBS_MUNICIPAL, AL_IMPOSTO_SELETIVO, VL_IMPOSTO_SELETIVO, VL_BASE_IMPOSTO_SELETIVO, VL_BASE_CBS, VL_BASE_IBS_MUNICIPAL, VL_BASE_IBS_ESTADUAL, CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS, CD_CST_IBS_CBS)\r\n");
            // The user code is interpolated as a literal into the first select expression, so
            // every inserted row carries it in CD_USUARIO.
            builder.AppendLine($"SELECT {_codigoUsuario},");
            // The item's CD_ID goes into CD_ID_ITEM here and again into CD_ID_ORDEM further down.
            builder.AppendLine("       NOTAS.CD_ID,"); //[CD_ID_ITEM]
            // Columns this source does not supply get a literal 0, so that the positional column
            // count still lines up.
            builder.AppendLine("       0,"); //[CD_CONVENIO_LANCAMENTO]
            builder.AppendLine("       NOTAS.CD_ENTIDADE_AUTORIZADA,"); //[CD_ENTIDADE_AUTORIZADA]
            builder.AppendLine("       NOTAS.CD_STATUS,"); //[CD_STATUS]
            builder.AppendLine("       NOTAS.DS_STATUS,"); //[DS_STATUS]
            builder.AppendLine("       NOTAS.CD_FORNECEDOR_PRINCIPAL,"); //[CD_FORNECEDOR_PRINCIPAL]
            builder.AppendLine("       NOTAS.DS_SITTRIBUTARIA,"); //[DS_SITTRIBUTARIA]
            // The invoice number is written into CD_LANCAMENTO, matching the CD_LANCAMENTO to
            // CD_NOTA pair passed to CorrigirFiltros above.
            builder.AppendLine("       NOTAS.CD_NOTA,"); //[CD_LANCAMENTO]
            builder.AppendLine("       NOTAS.CD_ITEM,"); //[CD_ITEM]
            builder.AppendLine("       NOTAS.CD_EMPRESA,"); //[CD_EMPRESA]
            builder.AppendLine("       NOTAS.CD_FILIAL,"); //[CD_FILIAL]
            builder.AppendLine("       NOTAS.CD_VEICULO,"); //[CD_VEICULO]
            builder.AppendLine("       NOTAS.CD_MATERIAL,"); //[CD_MATERIAL]
            builder.AppendLine("       NOTAS.DS_SUBGRUPO,"); //[DS_SUBGRUPO]
            builder.AppendLine("       NOTAS.DS_GRUPO,"); //[DS_GRUPO]
            builder.AppendLine("       NOTAS.CD_CME,"); //[CD_CME]
            builder.AppendLine("       NOTAS.CD_FORNECEDOR_MATERIAL,"); //[CD_FORNECEDOR_MATERIAL]
            // The invoice header's entity fills CD_CLIENTE.
            builder.AppendLine("       NOTAS.CD_ENTIDADE,"); //[CD_CLIENTE]
            builder.AppendLine("       NOTAS.CD_VENDEDOR,"); //[CD_VENDEDOR]
            builder.AppendLine("       NOTAS.CD_TRANSPORTADOR,"); //[CD_TRANSPORTADOR]
            builder.AppendLine("       NOTAS.CD_CARTEIRA,"); //[CD_CARTEIRA]
            builder.AppendLine("       NOTAS.CD_FORMA_PAGAMENTO,"); //[CD_FORMA_PAGAMENTO]
            builder.AppendLine("       NOTAS.DS_MATERIAL,"); //[DS_MATERIAL]
            builder.AppendLine("       NOTAS.DS_UNIDADE,"); //[DS_UNIDADE]
            builder.AppendLine("       NOTAS.DS_CFOP,"); //[DS_CFOP]
            builder.AppendLine("       NOTAS.DS_NATUREZA,"); //[DS_NATUREZA_OPERACAO]
            builder.AppendLine("       NOTAS.DT_EMISSAO,"); //[DT_EMISSAO]
            // The invoice's exit date fills both DT_ENTREGA and DT_SAIDA, since NOTAS exposes no
            // separate delivery date.
            builder.AppendLine("       NOTAS.DT_SAIDA,"); //[DT_ENTREGA]
            builder.AppendLine("       NOTAS.DT_SAIDA,"); //[DT_SAIDA]
            builder.AppendLine("       NOTAS.NR_DOCUMENTO,"); //[NR_DOCUMENTO]
            // The document number is repeated into NR_CUPOM_FISCAL.
            builder.AppendLine("       NOTAS.NR_DOCUMENTO,"); //[NR_CUPOM_FISCAL]
            builder.AppendLine("       NOTAS.NR_QUANTIDADE,"); //[NR_QUANTIDADE]
            // Weight is quantity times the material's NR_INDICE, for example 3 units with index
            // 2.5 give 7.5. A NULL index makes the product NULL.
            builder.AppendLine("       NOTAS.NR_QUANTIDADE * NOTAS.NR_INDICE,"); //[NR_QUANTIDADE_PESO]
            builder.AppendLine("       NOTAS.NR_PLACA,"); //[NR_PLACA]
            // Every monetary and rate column uses this pattern. With a note total of 200 and a
            // unit value of 10: (10 * 100) / 200 = 5, then 200 * 5 = 1000, then 1000 / 100 = 10,
            // so the item value comes back subject to decimal precision of the intermediate
            // division. A total of 0 takes the THEN branch to avoid dividing by zero. A NULL total
            // makes the comparison unknown, the ELSE branch yields NULL, and ISNULL falls back to
            // the raw column.
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_UNITARIO ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_UNITARIO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_UNITARIO) AS VL_UNITARIO,"); //[VL_UNITARIO]
            // VL_TOTAL is the item total from the items table, not the header total. The header
            // total is exposed separately as ValorTotalNota.
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_TOTAL ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_TOTAL * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_TOTAL) AS VL_TOTAL,"); //[VL_TOTAL_PRODUTOS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_ULTIMA_COMPRA ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_ULTIMA_COMPRA * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_ULTIMA_COMPRA) AS VL_ULTIMA_COMPRA,"); //[VL_ULTIMA_COMPRA]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_CUSTO_MEDIO ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_CUSTO_MEDIO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_CUSTO_MEDIO) AS VL_CUSTO_MEDIO,"); //[VL_CUSTO_MEDIO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_CUSTO_REPOSICAO ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_CUSTO_REPOSICAO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_CUSTO_REPOSICAO) AS VL_CUSTO_REPOSICAO,"); //[VL_CUSTO_REPOSICAO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_COMISSAO ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_COMISSAO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_COMISSAO) AS VL_COMISSAO,"); //[VL_COMISSAO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.PR_COMISSAO ELSE (NOTAS.ValorTotalNota * ((NOTAS.PR_COMISSAO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.PR_COMISSAO) AS PR_COMISSAO,"); //[PR_COMISSAO]
            // VL_BASE_ICMS here is already the sum of base and adjustment computed inside NOTAS.
            // The same applies to VL_ICMS, VL_ICMS_SUBST and Vl_IPI.
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_BASE_ICMS ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_BASE_ICMS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_BASE_ICMS) AS VL_BASE_ICMS,"); //[VL_BASE_ICMS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_ICMS ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_ICMS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_ICMS) AS VL_ICMS,"); //[VL_ICMS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_ICMS_SUBST ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_ICMS_SUBST * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_ICMS_SUBST) AS VL_ICMS_SUBST,"); //[VL_ICMS_SUBSTITUICAO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_PIS ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_PIS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_PIS) AS VL_PIS,"); //[VL_PIS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_COFINS ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_COFINS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_COFINS) AS VL_COFINS,"); //[VL_COFINS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_FRETE ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_FRETE * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_FRETE) AS VL_FRETE,"); //[VL_FRETE]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_SEGURO ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_SEGURO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_SEGURO) AS VL_SEGURO,"); //[VL_SEGURO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_OUTRAS ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_OUTRAS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_OUTRAS) AS VL_OUTRAS,"); //[VL_OUTRAS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.AL_ICMS ELSE (NOTAS.ValorTotalNota * ((NOTAS.AL_ICMS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.AL_ICMS) AS AL_ICMS,"); //[AL_ICMS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.AL_IPI ELSE (NOTAS.ValorTotalNota * ((NOTAS.AL_IPI * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.AL_IPI) AS AL_IPI,"); //[AL_IPI]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_IPI ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_IPI * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_IPI) AS VL_IPI,"); //[VL_IPI]
            builder.AppendLine("       NOTAS.NR_ORDEM_COMPRA,"); //[NR_ORDEM_COMPRA]
            builder.AppendLine("       NOTAS.NR_ORDEM_CARREGAMENTO,"); //[NR_ORDEM_CARREGAMENTO]
            builder.AppendLine("       NOTAS.DS_OBS,"); //[DS_OBS]
            builder.AppendLine("       NOTAS.DS_MOTIVO_CANCELAMENTO,"); //[DS_MOTIVO_CANCELAMENTO]
            // The apportioned discount from the item row is inserted into the VL_DESCONTO column.
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_DESCONTO_RATEADO ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_DESCONTO_RATEADO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_DESCONTO_RATEADO) AS VL_DESCONTO_RATEADO,"); //[VL_DESCONTO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_DESCONTO_ITEM ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_DESCONTO_ITEM * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_DESCONTO_ITEM) AS VL_DESCONTO_ITEM,"); //[VL_DESCONTO_ITEM]
            // No order discount percentage exists in this source, so a constant 0 keeps the
            // position.
            builder.AppendLine("       0,"); //[PR_DESCONTO_PEDIDO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_FRETE_FOB ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_FRETE_FOB * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_FRETE_FOB) AS VL_FRETE_FOB,"); //[VL_FRETE_FOB]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.PR_LUCRO_CALCULADO ELSE (NOTAS.ValorTotalNota * ((NOTAS.PR_LUCRO_CALCULADO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.PR_LUCRO_CALCULADO) AS PR_LUCRO_CALCULADO,"); //[PR_LUCRO_CALCULADO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_MARGEM_CALCULADA ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_MARGEM_CALCULADA * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_MARGEM_CALCULADA) AS VL_MARGEM_CALCULADA,"); //[VL_MARGEM_CALCULADA]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.PR_MARGEM_CALCULADA ELSE (NOTAS.ValorTotalNota * ((NOTAS.PR_MARGEM_CALCULADA * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.PR_MARGEM_CALCULADA) AS PR_MARGEM_CALCULADA,"); //[PR_MARGEM_CALCULADA],
            // Constant zeros for PR_DESCONTO_FINANCEIRO and, two lines below,
            // VL_DESCONTO_ITEM_PEDIDO, both absent from invoice items.
            builder.AppendLine("       0,"); //[PR_DESCONTO_FINANCEIRO]
            builder.AppendLine("       NOTAS.X_PROMOCAO,"); //[X_PROMOCAO]
            builder.AppendLine("       0,"); //[VL_DESCONTO_ITEM_PEDIDO]
            builder.AppendLine("       NOTAS.CD_NOME_PROMOCAO,"); //[CD_NOME_PROMOCAO]
            builder.AppendLine("       NOTAS.DT_INICIO_PROMOCAO,"); //[DT_INICIO_PROMOCAO]
            builder.AppendLine("       NOTAS.DT_FIM_PROMOCAO,"); //[DT_FIM_PROMOCAO]
            // Literal origin marker stored in DS_ORIGEM for every row produced by this statement.
            builder.AppendLine("       'NFV',"); //[DS_ORIGEM]
            builder.AppendLine("       NOTAS.CD_ORCAMENTO,"); //[CD_ORCAMENTO]
            builder.AppendLine("       NOTAS.CD_ORDEM_SERVICO,"); //[CD_ORDEM_SERVICO]
            builder.AppendLine("       NOTAS.CD_CLASSIFICACAO,"); //[CD_CLASSIFICACAO]
            builder.AppendLine("       NOTAS.CD_ESTADO_ENTIDADE,"); //[CD_ESTADO_ENTIDADE]
            builder.AppendLine("       NOTAS.CD_OBRA,"); //[CD_OBRA]
            // VL_FCP_ST was already coalesced to 0 inside NOTAS, so only the zero-total branch or
            // the proportional branch applies here.
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_FCP_ST ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_FCP_ST * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_FCP_ST) AS VL_FCP_ST,"); //[VL_FCP_ST]
            // Reuses the item CD_ID for CD_ID_ORDEM, the second use of the same source column.
            builder.AppendLine("       NOTAS.CD_ID,"); //[CD_ID_ORDEM]
            // The CBS, IBS and selective-tax rates, values and bases follow the same proportional
            // pattern as the older tax columns.
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.AL_CBS ELSE (NOTAS.ValorTotalNota * ((NOTAS.AL_CBS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.AL_CBS) AS AL_CBS,"); //[AL_CBS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.AL_IBS_MUNICIPAL ELSE (NOTAS.ValorTotalNota * ((NOTAS.AL_IBS_MUNICIPAL * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.AL_IBS_MUNICIPAL) AS AL_IBS_MUNICIPAL,"); //[AL_IBS_MUNICIPAL]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.AL_IBS_ESTADUAL ELSE (NOTAS.ValorTotalNota * ((NOTAS.AL_IBS_ESTADUAL * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.AL_IBS_ESTADUAL) AS AL_IBS_ESTADUAL,"); //[AL_IBS_ESTADUAL]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.AL_EFETIVA_CBS ELSE (NOTAS.ValorTotalNota * ((NOTAS.AL_EFETIVA_CBS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.AL_EFETIVA_CBS) AS AL_EFETIVA_CBS,"); //[AL_EFETIVA_CBS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.AL_EFETIVA_IBS_ESTADUAL ELSE (NOTAS.ValorTotalNota * ((NOTAS.AL_EFETIVA_IBS_ESTADUAL * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.AL_EFETIVA_IBS_ESTADUAL) AS AL_EFETIVA_IBS_ESTADUAL,"); //[AL_EFETIVA_IBS_ESTADUAL]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.AL_EFETIVA_IBS_MUNICIPAL ELSE (NOTAS.ValorTotalNota * ((NOTAS.AL_EFETIVA_IBS_MUNICIPAL * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.AL_EFETIVA_IBS_MUNICIPAL) AS AL_EFETIVA_IBS_MUNICIPAL,"); //[AL_EFETIVA_IBS_MUNICIPAL]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_CBS ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_CBS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_CBS) AS VL_CBS,"); //[VL_CBS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_IBS_ESTADUAL ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_IBS_ESTADUAL * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_IBS_ESTADUAL) AS VL_IBS_ESTADUAL,"); //[VL_IBS_ESTADUAL]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_IBS_MUNICIPAL ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_IBS_MUNICIPAL * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_IBS_MUNICIPAL) AS VL_IBS_MUNICIPAL,"); //[VL_IBS_MUNICIPAL]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.AL_IMPOSTO_SELETIVO ELSE (NOTAS.ValorTotalNota * ((NOTAS.AL_IMPOSTO_SELETIVO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.AL_IMPOSTO_SELETIVO) AS AL_IMPOSTO_SELETIVO,"); //[AL_IMPOSTO_SELETIVO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_IMPOSTO_SELETIVO ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_IMPOSTO_SELETIVO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_IMPOSTO_SELETIVO) AS VL_IMPOSTO_SELETIVO,"); //[VL_IMPOSTO_SELETIVO]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_BASE_IMPOSTO_SELETIVO ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_BASE_IMPOSTO_SELETIVO * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_BASE_IMPOSTO_SELETIVO) AS VL_BASE_IMPOSTO_SELETIVO,"); //[VL_BASE_IMPOSTO_SELETIVO]
            // The value for VL_BASE_CBS. The next two expressions also read NOTAS.VL_BASE_CBS and
            // insert it under the municipal and state IBS base columns.
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_BASE_CBS ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_BASE_CBS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_BASE_CBS) AS VL_BASE_CBS,"); //[VL_BASE_CBS]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_BASE_CBS ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_BASE_CBS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_BASE_CBS) AS VL_BASE_IBS_MUNICIPAL,"); //[VL_BASE_IBS_MUNICIPAL]
            builder.AppendLine("       ISNULL(CASE WHEN NOTAS.ValorTotalNota = 0 THEN NOTAS.VL_BASE_CBS ELSE (NOTAS.ValorTotalNota * ((NOTAS.VL_BASE_CBS * 100) / NOTAS.ValorTotalNota)) / 100 END, NOTAS.VL_BASE_CBS) AS VL_BASE_IBS_ESTADUAL,"); //[VL_BASE_IBS_ESTADUAL]
            // The last two columns are copied as is; no proportional formula is applied to codes.
            builder.AppendLine("       NOTAS.CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS,"); //[CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS]         
            builder.AppendLine("       NOTAS.CD_CST_IBS_CBS"); //[CD_CST_IBS_CBS]                                  
            // Everything from here to the AS NOTAS alias is a derived table. The outer SELECT, the
            // filter and the GROUP BY can only see columns listed in it, so a filter column
            // missing from this list fails at execution.
            builder.AppendLine("FROM");
            builder.AppendLine("  (SELECT TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_ENTIDADE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_CME,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_VENDEDOR,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.DS_MATERIAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.DS_UNIDADE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.DS_SITTRIBUTARIA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.DS_NATUREZA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.DS_CFOP,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_UNITARIO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_TOTAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.Al_ICMS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.Al_ICMS_SUBST,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.AL_MARGEM_SUBST,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.AL_IPI,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.PR_REDUCAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.PR_COMISSAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.PR_DESCONTO,");
            // Base plus its adjustment, for example a base of 100 with an adjustment of -5 gives
            // 95. A NULL on either side makes the sum NULL.
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_BASE_ICMS + TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_BASE_ICMS AS VL_BASE_ICMS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_BASE_ICMS_SUBST + TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_BASE_ICMS_SUBST AS VL_BASE_ICMS_SUBST,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_ICMS + TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_ICMS AS VL_ICMS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_ICMS_SUBST + TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_ICMS_SUBST AS VL_ICMS_SUBST,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.Vl_IPI + TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_IPI AS Vl_IPI,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.Vl_PIS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.Vl_COFINS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_COMISSAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_DESCONTO_ITEM,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_FRETE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_SEGURO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_OUTRAS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_DESCONTO_RATEADO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_EMPRESA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_FILIAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_TRANSPORTADOR,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_CARTEIRA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_FORMA_PAGAMENTO,");
            // Constant 0 exposed under the name CD_FORNECEDOR_MATERIAL, which the outer SELECT
            // inserts as is.
            builder.AppendLine("          0 AS CD_FORNECEDOR_MATERIAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.DT_EMISSAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.DT_SAIDA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.NR_DOCUMENTO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.NR_NSU,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.NR_PLACA,");
            // Cost columns come from the kardex cost row matched to the item further down; the
            // WHERE at the end of the subquery requires that row to exist.
            builder.AppendLine("          TBL_MATERIAIS_KARDEX_CUSTO.VL_CUSTO_MEDIO,");
            builder.AppendLine("          TBL_MATERIAIS_KARDEX_CUSTO.VL_CUSTO_OPERACAO,");
            builder.AppendLine("          TBL_MATERIAIS_KARDEX_CUSTO.CD_ORIGEM,");
            builder.AppendLine("          TBL_MATERIAIS_ESTOQUE.VL_ULTIMA_COMPRA,");
            builder.AppendLine("          TBL_MATERIAIS.VL_CUSTO_REPOSICAO,");
            builder.AppendLine("          TBL_MATERIAIS_SUBGRUPO.DS_SUBGRUPO,");
            builder.AppendLine("          TBL_MATERIAIS_GRUPO.DS_GRUPO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_STATUS,");
            builder.AppendLine("          TBL_MATERIAIS.NR_PERCENTUAL_COMISSAO AS PR_COMISSAO_MATERIAL,");
            // ISNULL turns a missing seller commission into 0, since the seller join is outer.
            builder.AppendLine("          ISNULL(TBL_ENTIDADES_1.PR_COMISSAO, 0) AS PR_COMISSAO_VENDEDOR_OLD,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO AS CD_TIPODOCUMENTO,");
            builder.AppendLine("          TBL_ENTIDADES.CD_REGIAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_VEICULO,");
            builder.AppendLine("          TBL_CME.X_CONTABILIDADE,");
            builder.AppendLine("          TBL_MATERIAIS.CD_SUBGRUPO,");
            builder.AppendLine("          TBL_ENTIDADES.CD_CIDADE,");
            builder.AppendLine("          TBL_ENDERECO_CIDADES.DS_CIDADE,");
            builder.AppendLine("          TBL_MATERIAIS.CD_MARCA,");
            builder.AppendLine("          TBL_MATERIAIS_SUBGRUPO.CD_GRUPO,");
            // The supervisor columns come from TBL_ENTIDADES_2, which is joined through the
            // seller's CD_VENDEDOR_SUPERVISOR.
            builder.AppendLine("          TBL_ENTIDADES_2.DS_ENTIDADE AS DS_VENDEDOR_SUPERVISOR,");
            builder.AppendLine("          TBL_ENTIDADES_1.CD_VENDEDOR_SUPERVISOR,");
            builder.AppendLine("          ISNULL(TBL_ENTIDADES_2.PR_COMISSAO_SUPERVISOR, 0) AS PR_COMISSAO_SUPERVISOR,");
            builder.AppendLine("          TBL_ENTIDADES.CD_GRUPO AS CD_GRUPO_ENTIDADE,");
            builder.AppendLine("          TBL_MATERIAIS.CD_NCM,");
            builder.AppendLine("          TBL_MATERIAIS.CD_EX,");
            builder.AppendLine("          ISNULL(TBL_ENTIDADES_3.PR_COMISSAO, 0) AS PR_COMISSAO_VENDEDOR,");
            builder.AppendLine("          ISNULL(TBL_ENTIDADES_3.PR_COMISSAO_SERV, 0) AS PR_COMISSAO_VENDEDOR_SERVICO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.NR_ORDEM_COMPRA,");
            builder.AppendLine("          TBL_MATERIAIS.CD_IDENTIFICACAO,");
            builder.AppendLine("          TBL_MATERIAIS.NR_INDICE,");
            builder.AppendLine("          TBL_STATUS.DS_STATUS,");
            builder.AppendLine("          TBL_MATERIAIS.CD_LOCALIZACAO_ESTOQUE_CADASTRO,");
            builder.AppendLine("          TBL_MATERIAIS.CD_FORNECEDOR AS CD_FORNECEDOR_PRINCIPAL,");
            builder.AppendLine("          TBL_MATERIAIS.CD_TIPO_ITEM,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.NR_ORDEM_CARREGAMENTO,");
            builder.AppendLine("          TBL_CME.X_EXIBIR_REL_FISCAL,");
            builder.AppendLine("          TBL_CME.X_EXIBIR_REL_FATURAMENTO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.DS_OBS,");
            builder.AppendLine("          TBL_MATERIAIS.CD_TIPO,");
            builder.AppendLine("          TBL_MATERIAIS.VL_CUSTO_GERENCIAL,");
            builder.AppendLine("          TBL_MATERIAIS.NR_PESO_BRUTO,");
            builder.AppendLine("          TBL_MATERIAIS.NR_PESO_LIQUIDO,");
            builder.AppendLine("          TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_TIPO_PAGAMENTO,");
            builder.AppendLine("          TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS NR_SERIE_NF,");
            builder.AppendLine("          TBL_MATERIAIS_KARDEX_CUSTO.VL_CUSTO_FINAL_MEDIO,");
            builder.AppendLine("          TBL_MATERIAIS_KARDEX_CUSTO.VL_CUSTO_FINAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.DS_INFO_ADICIONAL_NFE AS DS_OBS_ITEM,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.DS_MOTIVO_CANCELAMENTO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.VL_FRETE_FOB,");
            builder.AppendLine("          TBL_ENTIDADES.CD_TIPO AS CD_TIPO_ENTIDADE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_LOTE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_TIPO_EMBALAGEM,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_SERIE_NF,");
            builder.AppendLine("          TBL_ENDERECO_CIDADES.CD_ESTADO AS CD_ESTADO_ENTIDADE,");
            builder.AppendLine("          TBL_ENDERECO_CIDADES.DS_UF AS DS_UF_ENTIDADE,");
            builder.AppendLine("          TBL_ENTIDADES.CD_CLASSIFICACAO AS CD_CLASSIFICACAO_ENTIDADE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_TOMADOR_FRETE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_MARGEM_CALCULADA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.PR_MARGEM_CALCULADA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.PR_LUCRO_CALCULADO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_STATUS_NFE_RETORNO,");
            builder.AppendLine("          TBL_NFE_STATUS_RETORNO.DS_STATUS_RETORNO AS DS_STATUS_RETORNO_NFE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_FRETE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_USUARIO_CONFIRMOU_ENTREGA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.DT_CONFIRMOU_ENTREGA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_USUARIO_CONFIRMOU_IMPRESSAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.DT_CONFIRMOU_IMPRESSAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.NR_CHAVE_NFE,");
            builder.AppendLine("          TBL_FINANCEIRO_FORMAS_PAGAMENTO.PR_COMISSAO AS PR_COMISSAO_FORMA_PAGAMENTO,");
            // Constant zeros under the municipal service names. Caller clauses on these names are
            // stripped by FiltrosIgnorar, so they never filter rows.
            builder.AppendLine("          0 AS CD_MUNICIPIO_SERVICO,");
            builder.AppendLine("          0 AS CD_ESTADO_MUNICIPIO_SERVICO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.HR_CONFIRMOU_ENTREGA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.HR_CONFIRMOU_IMPRESSAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.X_PROMOCAO,");
            builder.AppendLine("          TBL_ENTIDADES.PR_COMISSAO_VENDEDOR AS PR_COMISSAO_VENDEDOR_ENTIDADE,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_NOME_PROMOCAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.DT_INICIO_PROMOCAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.DT_FIM_PROMOCAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_ENTIDADE_AUTORIZADA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_ORCAMENTO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.CD_ORDEM_SERVICO,");
            builder.AppendLine("          TBL_MATERIAIS.CD_CLASSIFICACAO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_OBRA,");
            builder.AppendLine("          TBL_CUSTOS_DESDOBRADOS.DT_COMPETENCIA AS DT_COMPETENCIA_DESDOBRAMENTO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.X_SELO_IPI,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.NR_SELOS_IPI,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_RESSARCIMENTO_ICMS_SUBST,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA_ENTRADA_RESSARCIMENTO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM_NOTA_ENTRADA_RESSARCIMENTO,");
            // Coalesced to 0 here, before the outer proportional expression reads it.
            builder.AppendLine("          ISNULL(TBL_NOTAS_EMITIDAS_ITENS.VL_FCP_ST, 0) AS VL_FCP_ST,");
            builder.AppendLine("          TBL_ENTIDADES.PR_COMISSAO_VENDEDOR AS PR_COMISSAO_CLIENTE,");
            builder.AppendLine("          TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_UNIDADE_PRODUTIVA,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_ID,");
            // The invoice header total, renamed ValorTotalNota. Every proportional expression in
            // the outer SELECT tests and divides by this value.
            builder.AppendLine("          TBL_NOTAS_EMITIDAS.VL_TOTAL AS ValorTotalNota,");
            // Comes from a left join on document number, so it is NULL when no billing note shares
            // the invoice's NR_DOCUMENTO.
            builder.AppendLine("          TBL_NOTAS_FATURAMENTO.CD_TABELA_PRECO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.AL_CBS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.AL_IBS_MUNICIPAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.AL_IBS_ESTADUAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.AL_IMPOSTO_SELETIVO,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.AL_EFETIVA_CBS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.AL_EFETIVA_IBS_ESTADUAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.AL_EFETIVA_IBS_MUNICIPAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_CBS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_IBS_ESTADUAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_IBS_MUNICIPAL,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_IMPOSTO_SELETIVO,");                                 
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS,");  
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.CD_CST_IBS_CBS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_BASE_CBS,");
            builder.AppendLine("          TBL_NOTAS_EMITIDAS_ITENS.VL_BASE_IMPOSTO_SELETIVO");
            // WITH (NOLOCK) reads without taking shared locks, so rows from uncommitted
            // transactions can appear in the result.
            builder.AppendLine("   FROM TBL_STATUS WITH (NOLOCK)");
            // Nested join syntax: each ON closes the most recent join still open, like matching
            // parentheses. This right join to TBL_STATUS is closed only by the last ON on the
            // kardex block. That keeps invoice rows even when status, city or entity do not match.
            builder.AppendLine("   RIGHT OUTER JOIN TBL_ENDERECO_CIDADES WITH (NOLOCK)");
            builder.AppendLine("   INNER JOIN TBL_ENTIDADES WITH (NOLOCK) ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            // Joins the item's seller as TBL_ENTIDADES_3. Its ON clause sits at the end of the
            // series line, after the inner joins it wraps.
            builder.AppendLine("   RIGHT OUTER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_3 WITH (NOLOCK)");
            builder.AppendLine("   RIGHT OUTER JOIN TBL_MATERIAIS WITH (NOLOCK)");
            builder.AppendLine("   INNER JOIN TBL_NOTAS_EMITIDAS WITH (NOLOCK)");
            // The first ON links items to their invoice header. The second ON closes the join from
            // materials to that pair, by item material.
            builder.AppendLine("   INNER JOIN TBL_NOTAS_EMITIDAS_ITENS WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            // Subgroup, group, CME, payment form and note series are inner joins, so items lacking
            // any of these lookups are dropped.
            builder.AppendLine("   INNER JOIN TBL_MATERIAIS_SUBGRUPO WITH (NOLOCK) ON TBL_MATERIAIS.CD_SUBGRUPO = TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO");
            builder.AppendLine("   INNER JOIN TBL_MATERIAIS_GRUPO WITH (NOLOCK) ON TBL_MATERIAIS_SUBGRUPO.CD_GRUPO = TBL_MATERIAIS_GRUPO.CD_GRUPO");
            builder.AppendLine("   INNER JOIN TBL_CME WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS_ITENS.CD_CME = TBL_CME.CD_CME");
            builder.AppendLine("   INNER JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS.CD_FORMA_PAGAMENTO = TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO");
            // The trailing ON closes the right join of TBL_ENTIDADES_3 opened above. Invoice items
            // are kept even without a matching seller entity.
            builder.AppendLine("   INNER JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS.CD_SERIE_NF = TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE ON TBL_ENTIDADES_3.CD_ENTIDADE = TBL_NOTAS_EMITIDAS_ITENS.CD_VENDEDOR");
            // Stock joined to kardex cost by company, material and branch forms one block. That
            // block is joined to the items by invoice number and item CD_ID.
            builder.AppendLine("   LEFT OUTER JOIN TBL_MATERIAIS_ESTOQUE WITH (NOLOCK)");
            builder.AppendLine("   RIGHT OUTER JOIN TBL_MATERIAIS_KARDEX_CUSTO WITH (NOLOCK) ON TBL_MATERIAIS_ESTOQUE.CD_EMPRESA = TBL_MATERIAIS_KARDEX_CUSTO.CD_EMPRESA");
            builder.AppendLine("   AND TBL_MATERIAIS_ESTOQUE.CD_MATERIAL = TBL_MATERIAIS_KARDEX_CUSTO.CD_MATERIAL");
            builder.AppendLine("   AND TBL_MATERIAIS_ESTOQUE.CD_FILIAL = TBL_MATERIAIS_KARDEX_CUSTO.CD_FILIAL ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_MATERIAIS_KARDEX_CUSTO.CD_LANCAMENTO");
            // The two trailing ON clauses close the entity join, by the invoice's CD_ENTIDADE, and
            // the status join, by the invoice's CD_STATUS.
            builder.AppendLine("   AND TBL_NOTAS_EMITIDAS_ITENS.CD_ID = TBL_MATERIAIS_KARDEX_CUSTO.CD_ITEM ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE ON TBL_STATUS.CD_STATUS = TBL_NOTAS_EMITIDAS.CD_STATUS");
            // The item seller as TBL_ENTIDADES_1, plus that seller's supervisor as
            // TBL_ENTIDADES_2. Both sides are outer, so missing sellers or supervisors give NULLs,
            // which the ISNULL calls above turn into 0.
            builder.AppendLine("   LEFT OUTER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_2 WITH (NOLOCK)");
            builder.AppendLine("   RIGHT OUTER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_1 WITH (NOLOCK) ON TBL_ENTIDADES_2.CD_ENTIDADE = TBL_ENTIDADES_1.CD_VENDEDOR_SUPERVISOR ON TBL_NOTAS_EMITIDAS_ITENS.CD_VENDEDOR = TBL_ENTIDADES_1.CD_ENTIDADE");
            builder.AppendLine("   LEFT OUTER JOIN TBL_NFE_STATUS_RETORNO WITH (NOLOCK) ON TBL_NOTAS_EMITIDAS.CD_STATUS_NFE_RETORNO = TBL_NFE_STATUS_RETORNO.CD_STATUS_RETORNO");
            // Grain movement is optional and matched by the invoice's CD_CEREAIS.
            builder.AppendLine("   LEFT OUTER JOIN dbo.TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA ON dbo.TBL_NOTAS_EMITIDAS.CD_CEREAIS = dbo.TBL_CEREAIS_MOVIMENTO_ENTRADA_SAIDA.CD_LANCAMENTO"); 
            // The CD_ORIGEM = 2 condition sits in the ON clause, so it only limits which
            // cost-split rows attach. Invoice items without one are kept with NULL competence.
            builder.AppendLine("   LEFT JOIN TBL_CUSTOS_DESDOBRADOS ON TBL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS.CD_NOTA");
            builder.AppendLine("   AND TBL_CUSTOS_DESDOBRADOS.CD_ORIGEM = 2");
            builder.AppendLine("   LEFT JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO = TBL_NOTAS_EMITIDAS.NR_DOCUMENTO");
            // Although the kardex join is outer, this condition requires a kardex cost row with
            // origin 43, so items without one are excluded.
            builder.AppendLine("   WHERE (TBL_MATERIAIS_KARDEX_CUSTO.CD_ORIGEM = 43) ) AS NOTAS");
            // Inner join on the document type, which supplies the TIPO_DOCUMENTO alias used by the
            // appended display clause.
            builder.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS AS TIPO_DOCUMENTO ON NOTAS.CD_TIPODOCUMENTO = TIPO_DOCUMENTO.CD_TIPODOCUMENTO");
            // Payment forms and installments are outer joined and none of their columns are
            // selected. Multiple installments multiply item rows, which the GROUP BY collapses
            // back.
            builder.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO AS FORMAS_PAGAMENTO ON NOTAS.CD_NOTA = FORMAS_PAGAMENTO.CD_LANCAMENTO");
            builder.AppendLine("LEFT JOIN TBL_NOTAS_EMITIDAS_PARCELAS AS PARCELAS ON FORMAS_PAGAMENTO.CD_PAGAMENTO = PARCELAS.CD_PAGAMENTO");
            // The corrected and stripped filter is placed verbatim inside parentheses, so its own
            // AND and OR clauses cannot leak outside it.
            builder.AppendLine($"WHERE ({filtro})");
            // No aggregates are used; grouping on every selected source column acts as a DISTINCT
            // over the joined rows. Any column added to the outer SELECT must also be listed here,
            // or SQL Server rejects the statement.
            builder.AppendLine("GROUP BY NOTAS.CD_ID,");
            builder.AppendLine("         NOTAS.CD_ENTIDADE_AUTORIZADA,");
            builder.AppendLine("         NOTAS.CD_STATUS,");
            builder.AppendLine("         NOTAS.DS_STATUS,");
            builder.AppendLine("         NOTAS.CD_FORNECEDOR_PRINCIPAL,");
            builder.AppendLine("         NOTAS.DS_SITTRIBUTARIA,");
            builder.AppendLine("         NOTAS.CD_NOTA,");
            builder.AppendLine("         NOTAS.CD_ITEM,");
            builder.AppendLine("         NOTAS.CD_EMPRESA,");
            builder.AppendLine("         NOTAS.CD_FILIAL,");
            builder.AppendLine("         NOTAS.CD_VEICULO,");
            builder.AppendLine("         NOTAS.CD_MATERIAL,");
            builder.AppendLine("         NOTAS.DS_SUBGRUPO,");
            builder.AppendLine("         NOTAS.DS_GRUPO,");
            builder.AppendLine("         NOTAS.CD_CME,");
            builder.AppendLine("         NOTAS.CD_FORNECEDOR_MATERIAL,");
            builder.AppendLine("         NOTAS.CD_ENTIDADE,");
            builder.AppendLine("         NOTAS.CD_VENDEDOR,");
            builder.AppendLine("         NOTAS.CD_TRANSPORTADOR,");
            builder.AppendLine("         NOTAS.CD_CARTEIRA,");
            builder.AppendLine("         NOTAS.CD_FORMA_PAGAMENTO,");
            builder.AppendLine("         NOTAS.DS_MATERIAL,");
            builder.AppendLine("         NOTAS.DS_UNIDADE,");
            builder.AppendLine("         NOTAS.DS_CFOP,");
            builder.AppendLine("         NOTAS.DS_NATUREZA,");
            builder.AppendLine("         NOTAS.DT_EMISSAO,");
            builder.AppendLine("         NOTAS.DT_SAIDA,");
            builder.AppendLine("         NOTAS.NR_DOCUMENTO,");
            builder.AppendLine("         NOTAS.NR_QUANTIDADE,");
            builder.AppendLine("         NOTAS.NR_INDICE,");
            builder.AppendLine("         NOTAS.NR_PLACA,");
            builder.AppendLine("         NOTAS.NR_ORDEM_COMPRA,");
            builder.AppendLine("         NOTAS.NR_ORDEM_CARREGAMENTO,");
            builder.AppendLine("         NOTAS.DS_OBS,");
            builder.AppendLine("         NOTAS.DS_MOTIVO_CANCELAMENTO,");
            builder.AppendLine("         NOTAS.X_PROMOCAO,");
            builder.AppendLine("         NOTAS.CD_NOME_PROMOCAO,");
            builder.AppendLine("         NOTAS.DT_INICIO_PROMOCAO,");
            builder.AppendLine("         NOTAS.DT_FIM_PROMOCAO,");
            builder.AppendLine("         NOTAS.CD_ORCAMENTO,");
            builder.AppendLine("         NOTAS.CD_ORDEM_SERVICO,");
            builder.AppendLine("         NOTAS.CD_CLASSIFICACAO,");
            builder.AppendLine("         NOTAS.CD_ESTADO_ENTIDADE,");
            builder.AppendLine("         NOTAS.CD_OBRA,");
            builder.AppendLine("         NOTAS.CD_ID,");
            // ValorTotalNota and the raw value columns are grouped because the proportional CASE
            // expressions reference them.
            builder.AppendLine("         NOTAS.ValorTotalNota,");
            builder.AppendLine("         NOTAS.VL_UNITARIO,");
            builder.AppendLine("         NOTAS.VL_TOTAL,");
            builder.AppendLine("         NOTAS.VL_ULTIMA_COMPRA,");
            builder.AppendLine("         NOTAS.VL_CUSTO_MEDIO,");
            builder.AppendLine("         NOTAS.VL_CUSTO_REPOSICAO,");
            builder.AppendLine("         NOTAS.VL_COMISSAO,");
            builder.AppendLine("         NOTAS.PR_COMISSAO,");
            builder.AppendLine("         NOTAS.VL_BASE_ICMS,");
            builder.AppendLine("         NOTAS.VL_ICMS,");
            builder.AppendLine("         NOTAS.VL_ICMS_SUBST,");
            builder.AppendLine("         NOTAS.VL_PIS,");
            builder.AppendLine("         NOTAS.Vl_COFINS,");
            builder.AppendLine("         NOTAS.VL_FRETE,");
            builder.AppendLine("         NOTAS.VL_SEGURO,");
            builder.AppendLine("         NOTAS.VL_OUTRAS,");
            builder.AppendLine("         NOTAS.AL_ICMS,");
            builder.AppendLine("         NOTAS.AL_IPI,");
            builder.AppendLine("         NOTAS.Vl_IPI,");
            builder.AppendLine("         NOTAS.VL_DESCONTO_RATEADO,");
            builder.AppendLine("         NOTAS.VL_DESCONTO_ITEM,");
            builder.AppendLine("         NOTAS.VL_FRETE_FOB,");
            builder.AppendLine("         NOTAS.PR_LUCRO_CALCULADO,");
            builder.AppendLine("         NOTAS.VL_MARGEM_CALCULADA,");
            builder.AppendLine("         NOTAS.PR_MARGEM_CALCULADA,");
            builder.AppendLine("         NOTAS.VL_FCP_ST,");
            builder.AppendLine("         NOTAS.AL_CBS,");
            builder.AppendLine("         NOTAS.AL_IBS_MUNICIPAL,");
            builder.AppendLine("         NOTAS.AL_IBS_ESTADUAL,");
            builder.AppendLine("         NOTAS.AL_EFETIVA_CBS,");
            builder.AppendLine("         NOTAS.AL_EFETIVA_IBS_ESTADUAL,");
            builder.AppendLine("         NOTAS.AL_EFETIVA_IBS_MUNICIPAL,");
            builder.AppendLine("         NOTAS.VL_CBS,");
            builder.AppendLine("         NOTAS.VL_BASE_CBS,");
            builder.AppendLine("         NOTAS.VL_BASE_IMPOSTO_SELETIVO,");
            builder.AppendLine("         NOTAS.VL_IBS_ESTADUAL,");
            builder.AppendLine("         NOTAS.VL_IBS_MUNICIPAL,");
            builder.AppendLine("         NOTAS.VL_IMPOSTO_SELETIVO,");
            builder.AppendLine("         NOTAS.AL_IMPOSTO_SELETIVO,");
            builder.AppendLine("         NOTAS.CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS,");
            builder.AppendLine("         NOTAS.CD_CST_IBS_CBS");

            // Returns only the statement text; executing it and clearing earlier rows for this
            // user are left to whoever calls this method.
            return builder.ToString();
        }
        #endregion
    }
}
