/*
 * Builds one T-SQL INSERT ... SELECT statement that copies received cheques still to be collected
 * into TMP_FINANCEIRO_FLUXO_CAIXA_PREVISTO_REALIZADO as 'PREVISTO' rows of origin 'CHQ'. Each
 * cheque is spread over its rows in SEL_CUSTOS_DESDOBRADOS by percentage. Two derived tables
 * supply the rounding gap and the largest percentage, so the split shares add back up to the
 * cheque value. The caller's filter is qualified with table names and appended as the WHERE
 * clause, and tipoData picks which date becomes the movement date. The method returns the text
 * without running it.
 */
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Financeiro
{
    public partial class FinanceiroRelatoriosRepositorio
    {
        /// <summary>
        /// Returns the statement as a string. filtro is raw SQL placed after WHERE. A tipoData of 0
        /// selects the due date as DT_MOVIMENTO, and any other value selects the issue date. A null
        /// filtro throws NullReferenceException at the first Replace.
        /// </summary>
        private string RetornarSqlInsercaoRelatorioProjecoesChequesReceberCHQ(string filtro, int tipoData)
        {
            // String.Replace is plain-text and case-sensitive, so every occurrence of these names
            // in filtro gets the prefix, even inside a longer identifier. The filter is expected
            // to name the columns bare: an already qualified name would be prefixed twice. A bare
            // CD_LANCAMENTO would be ambiguous, because the breakdown and both derived tables also
            // carry that column.
            filtro = filtro.Replace("CD_LANCAMENTO", "SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO");
            filtro = filtro.Replace("X_BOLETO_AGRUPADO", "SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.X_BOLETO_AGRUPADO");
            filtro = filtro.Replace("DT_VENCIMENTO", "SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.DT_VENCIMENTO");
            filtro = filtro.Replace("DT_EMISSAO", "SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.DT_EMISSAO");
            filtro = filtro.Replace("CD_EMPRESA", "SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_EMPRESA");
            filtro = filtro.Replace("CD_FILIAL", "SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_FILIAL");
            // Cost center exists only on the breakdown rows. A comparison on it in the filter
            // drops cheques without breakdown rows, because their joined values are NULL.
            filtro = filtro.Replace("CD_CENTRO_CUSTO", "SEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO");

            var query = new StringBuilder();

            // Columns are filled by position, so this list and the SELECT list below must keep the
            // same order and count. The first SELECT item, aliased TIPO, lands in DS_TIPO.
            query.AppendLine("INSERT INTO TMP_FINANCEIRO_FLUXO_CAIXA_PREVISTO_REALIZADO(" +
                " DS_TIPO," +
                " CD_USUARIO," +
                " CD_LANCAMENTO," +
                " CD_EMPRESA," +
                " CD_FILIAL," +
                " CD_ENTIDADE," +
                " CD_CARTEIRA," +
                " DT_EMISSAO," +
                " DT_VENCIMENTO," +
                " DS_CARTEIRA," +
                " DS_REFERENTE," +
                " DS_ENTIDADE," +
                " DS_ORIGEM," +
                " NR_DOCUMENTO," +
                " NR_PARCELA," +
                " NR_PARCELAS," +
                " VL_PARCELA," +
                " CD_CARTEIRA_PARCELA," +
                " VL_SALDO," +
                " VL_ARECEBER," +
                " VL_APAGAR," +
                " VL_ARECEBER_PROJECOES," +
                " VL_APAGAR_PROJECOES," +
                " X_VISUALIZA_FLUXO," +
                " NR_DIAS_ADICIONADOS," +
                " NR_DIAS_ADICIONADOS_CARTEIRA," +
                " DT_POSICAO," +
                " VL_RECEBIMENTO," +
                " VL_PAGAMENTO," +
                " DT_PAGAMENTO," +
                " VL_OUTROS_ACRESCIMOS_CR," +
                " VL_OUTRAS_DEDUCOES_CR," +
                " VL_OUTROS_ACRESCIMOS_CP," +
                " VL_OUTRAS_DEDUCOES_CP," +
                " VL_JURO," +
                " VL_MULTA," +
                " VL_DESCONTO," +
                " DT_MOVIMENTO," +
                " VL_CUSTO," +
                " NR_PERCENTUAL," +
                " CD_CENTRO_CUSTO," +
                " DT_COMPETENCIA," +
                " DS_CENTRO_CUSTO," +
                " CD_CONTA_GERENCIAL," +
                " DS_CONTA_GERENCIAL)");

            query.AppendLine("SELECT ");
            query.AppendLine("\t'PREVISTO' AS TIPO,");
            // Interpolated as a literal, this tags every inserted row with the value of
            // _codigoUsuario at the time the text is built.
            query.AppendLine($"\t{_codigoUsuario} AS CD_USUARIO,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_EMPRESA,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_FILIAL,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_CLIENTE AS CD_ENTIDADE,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_CARTEIRA,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.DT_EMISSAO,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.DT_VENCIMENTO,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.DS_CARTEIRA,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.DS_REFERENTE,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.DS_CLIENTE AS DS_ENTIDADE,");
            query.AppendLine("\t'CHQ' AS DS_ORIGEM,");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.NR_DOCUMENTO,");
            // A cheque is stored as a single installment, so both the installment number and the
            // installment count are fixed at 1.
            query.AppendLine("\t1 AS NR_PARCELA,");
            query.AppendLine("\t1 AS NR_PARCELAS,");
            // Allocation per breakdown row works as follows. A cheque with no breakdown row has a
            // NULL percentage and keeps its full VL_PARCELA. Otherwise the share is VL_PARCELA *
            // NR_PERCENTUAL / 100, truncated to two decimals because ROUND's third argument is
            // nonzero.
            query.AppendLine("\tCASE");
            query.AppendLine("\t\tWHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            query.AppendLine("\t\tTHEN");
            query.AppendLine("\t\t\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA ");
            // The rounding gap goes to one row only: the row with the highest percentage. Among
            // ties, ROW_NUMBER picks the first by percentage descending, then cost center, then
            // management account. Example: VL_PARCELA 100.00 split 33.333/33.333/33.334 truncates
            // to 33.33 each, which sums to 99.99 and gives DIFERENCAENCONTRADA -0.01. The 33.334
            // row then gets 33.33 - (-0.01) = 33.34, and the total is back to 100.00.
            query.AppendLine("\t\tWHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA <> 0 AND ROW_NUMBER() OVER (PARTITION BY SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO ORDER BY SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL DESC, SEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO, SEL_CUSTOS_DESDOBRADOS.CD_CONTA_GERENCIAL) = 1\t\t");
            query.AppendLine("\t\tTHEN ");
            query.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA\t\t\t");
            query.AppendLine("\t\tELSE");
            query.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            query.AppendLine("\tEND AS VL_PARCELA,");
            query.AppendLine("\tNULL AS CD_CARTEIRA_PARCELA,");
            // This is the same CASE as VL_PARCELA, so the balance equals the allocated share. Any
            // change to the formula must be repeated here and in VL_ARECEBER.
            query.AppendLine("\tCASE");
            query.AppendLine("\t\tWHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            query.AppendLine("\t\tTHEN");
            query.AppendLine("\t\t\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA ");
            query.AppendLine("\t\tWHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA <> 0 AND ROW_NUMBER() OVER (PARTITION BY SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO ORDER BY SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL DESC, SEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO, SEL_CUSTOS_DESDOBRADOS.CD_CONTA_GERENCIAL) = 1\t\t");
            query.AppendLine("\t\tTHEN ");
            query.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA\t\t\t");
            query.AppendLine("\t\tELSE");
            query.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            query.AppendLine("\tEND AS VL_SALDO,");
            query.AppendLine("\tCASE");
            query.AppendLine("\t\tWHEN SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL IS NULL");
            query.AppendLine("\t\tTHEN");
            query.AppendLine("\t\t\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA ");
            query.AppendLine("\t\tWHEN MAIORLANCAMENTO.PERCENTUALMAIOR = SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL AND SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA <> 0 AND ROW_NUMBER() OVER (PARTITION BY SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO ORDER BY SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL DESC, SEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO, SEL_CUSTOS_DESDOBRADOS.CD_CONTA_GERENCIAL) = 1\t\t");
            query.AppendLine("\t\tTHEN ");
            query.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) - SOMATOTAL_VL_PARCELA.DIFERENCAENCONTRADA\t\t\t");
            query.AppendLine("\t\tELSE");
            query.AppendLine("\t\t\tROUND(SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2)");
            query.AppendLine("\tEND AS VL_ARECEBER,\t");
            // Only the receivable side is filled. Payable, projection, payment, interest, fine,
            // discount and adjustment amounts are zero, and their dates are NULL.
            query.AppendLine("\t0 AS VL_APAGAR,");
            query.AppendLine("\t0 AS VL_ARECEBER_PROJECOES,");
            query.AppendLine("\t0 AS VL_APAGAR_PROJECOES,");
            query.AppendLine("\t0 AS X_VISUALIZA_FLUXO,");
            query.AppendLine("\t0 AS NR_DIAS_ADICIONADOS,");
            query.AppendLine("\t0 AS NR_DIAS_ADICIONADOS_CARTEIRA,");
            query.AppendLine("\tNULL AS DT_POSICAO,");
            query.AppendLine("\t0 AS VL_RECEBIMENTO,");
            query.AppendLine("\t0 AS VL_PAGAMENTO,");
            query.AppendLine("\tNULL AS DT_PAGAMENTO,");
            query.AppendLine("\t0 AS VL_OUTROS_ACRESCIMOS_CR,");
            query.AppendLine("\t0 AS VL_OUTRAS_DEDUCOES_CR,");
            query.AppendLine("\t0 AS VL_OUTROS_ACRESCIMOS_CP,");
            query.AppendLine("\t0 AS VL_OUTRAS_DEDUCOES_CP,");
            query.AppendLine("\t0 AS VL_JURO,");
            query.AppendLine("\t0 AS VL_MULTA,");
            query.AppendLine("\t0 AS VL_DESCONTO,");
            // The choice is made in C#, so the generated SQL holds only one of the two date
            // columns.
            query.AppendLine("\t" + (tipoData == 0 ? "SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.DT_VENCIMENTO" : "SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.DT_EMISSAO") + " AS DT_MOVIMENTO,");
            // Without a breakdown row, cost and percentage are stored as 0 instead of NULL. The
            // cost center, competence and account fields stay NULL.
            query.AppendLine("\tISNULL(SEL_CUSTOS_DESDOBRADOS.VL_CUSTO,0) AS VL_CUSTO,");
            query.AppendLine("\tISNULL(SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL,0) AS NR_PERCENTUAL,");
            query.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.CD_CENTRO_CUSTO,");
            query.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.DT_COMPETENCIA,");
            query.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.DS_CENTRO_CUSTO,");
            query.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.CD_CONTA_GERENCIAL,");
            query.AppendLine("\tSEL_CUSTOS_DESDOBRADOS.DS_CONTA_GERENCIAL");
            query.AppendLine("FROM ");
            query.AppendLine("\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER");
            // The DS_ORIGEM condition sits in the ON clause, so breakdown rows of other origins
            // are ignored without turning the LEFT JOIN into an inner join. A cheque with several
            // matching rows appears once per row.
            query.AppendLine("\tLEFT JOIN SEL_CUSTOS_DESDOBRADOS ON SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO");
            query.AppendLine("\tAND SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM = 'CHQ'");
            query.AppendLine("\tLEFT JOIN (SELECT ");
            // Gives the sum of the truncated shares minus the cheque value, per cheque and origin.
            // When the percentages total 100 it is zero or negative, since truncation can only
            // drop cents.
            query.AppendLine("\t\t\t\tSUM(ROUND(SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA * (SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL/100),2,2) ) - SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA AS DIFERENCAENCONTRADA,");
            query.AppendLine("\t\t\t\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO,");
            query.AppendLine("\t\t\t\tSEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            query.AppendLine("\t\t\tFROM ");
            query.AppendLine("\t\t\t\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER");
            // This inner join has no origin filter. The outer ON clause ties each group's
            // DS_ORIGEM to the 'CHQ' breakdown row, so only the 'CHQ' sum reaches the result.
            query.AppendLine("\t\t\t\tINNER JOIN SEL_CUSTOS_DESDOBRADOS on SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO = SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO\t\t\t\t\t");
            query.AppendLine("\t\t\tGROUP BY");
            query.AppendLine("\t\t\t\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.VL_PARCELA,");
            query.AppendLine("\t\t\t\tSRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO,");
            query.AppendLine("\t\t\t\tSEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS SOMATOTAL_VL_PARCELA ON SOMATOTAL_VL_PARCELA.CD_LANCAMENTO = SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO AND SOMATOTAL_VL_PARCELA.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            query.AppendLine("\tLEFT JOIN (SELECT ");
            // Finds the largest percentage per cheque and origin. Each row's percentage is
            // compared with it to find the row that absorbs the rounding gap.
            query.AppendLine("\t\t\t\tMAX(SEL_CUSTOS_DESDOBRADOS.NR_PERCENTUAL) AS PERCENTUALMAIOR, SEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO, SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            query.AppendLine("\t\t\tFROM\t");
            query.AppendLine("\t\t\t\tSEL_CUSTOS_DESDOBRADOS\t\t\t\t");
            query.AppendLine("\t\t\tGROUP BY");
            query.AppendLine("\t\t\t\tSEL_CUSTOS_DESDOBRADOS.CD_LANCAMENTO,");
            query.AppendLine("\t\t\t\tSEL_CUSTOS_DESDOBRADOS.DS_ORIGEM) AS MAIORLANCAMENTO ON MAIORLANCAMENTO.CD_LANCAMENTO = SRE_FINANCEIRO_CHEQUES_RECEBIDOS_ARECEBER.CD_LANCAMENTO AND MAIORLANCAMENTO.DS_ORIGEM = SEL_CUSTOS_DESDOBRADOS.DS_ORIGEM");
            // WHERE is always emitted, so filtro must be a complete condition. An empty filter
            // leaves the statement ending at WHERE.
            query.AppendLine("WHERE");
            query.AppendLine($"\t{filtro}");

            return query.ToString();
        }
    }
}
