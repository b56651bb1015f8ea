/*
 * Builds SQL text for an accounting export and runs it through the inherited
 * bcd.BuscarTodosPorQuery, returning typed rows for three kinds of record: accounts, third parties
 * and main entry data. The two registry methods read a set of OrigemLancamentoContabil flags and
 * join one group of subqueries per set flag into an IN list. As a result, only accounts or
 * entities that appear in entries of the chosen origins, company, branch and period come back.
 * Each main-entry method covers a single origin and returns per entry the debit and credit codes,
 * value, history text and document number. Every method formats its filter values directly into
 * the SQL string, and the class keeps no fields of its own between calls.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Belvevik.Enums;
using Mivorio.Empresarial.Entities.Exportacoes.Belvevik.Registros;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Belvevik
{
    /// <summary>
    /// Each public method builds a fresh StringBuilder on every call and shares nothing with the
    /// others, so callers may invoke them in any order and any number of times. The only
    /// collaborator is the inherited bcd member, which receives the finished SQL text and produces
    /// the result sequence. Company and branch are ints and render as plain digits in the text. The
    /// dates lose their time of day before they reach the SQL, which fixes the period boundaries
    /// described where the first date filter is built.
    /// </summary>
    public class BelvevikRepositorio : RepositorioBasico
    {
        /// <summary>
        /// Hands the repository dependency to RepositorioBasico unchanged; the bcd member that
        /// every query method below calls is not declared in this class, so it comes from that
        /// base.
        /// </summary>
        public BelvevikRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
        }

        /// <summary>
        /// Returns one row per chart-of-accounts entry of the company whose CD_CONTA is used, on
        /// the debit or credit side, by at least one entry of the selected origins in the given
        /// branch and period. The outer query filters only by company, so branch and dates restrict
        /// the result only through the subqueries inside IN. Each set flag appends its SELECTs to
        /// stringQueryAux, and the whole buffer is placed between the IN( below and the closing
        /// parenthesis at the end. At least one handled flag must be set; otherwise the parentheses
        /// enclose no subquery at all.
        /// </summary>
        public IEnumerable<DadosCadastraisConta> ObterBlocoDadosCadastraisConta(OrigemLancamentoContabil origemLancamento, int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            // stringQuery holds the fixed outer SELECT. stringQueryAux collects only the
            // subqueries, so whether it is empty tells each later flag block if a UNION separator
            // is needed. Building the subqueries in the same buffer as the outer SELECT would
            // break that test, because the buffer would never be empty.
            StringBuilder stringQuery = new StringBuilder();
            StringBuilder stringQueryAux = new StringBuilder();

            // ROW_NUMBER over ORDER BY (SELECT NULL) numbers the rows 1, 2, 3 and so on in
            // whatever order the server happens to produce them. The outer query has no ORDER BY,
            // so neither the numbering nor the row order is tied to the account code, and SQL
            // gives no guarantee that they repeat between runs.
            stringQuery.AppendLine("SELECT ROW_NUMBER() OVER (ORDER BY (SELECT NULL)) AS Ordem,");
            // The exported code prefers the linked account when one exists. For example, an
            // account with CD_CONTA 1050 and CD_CONTA_VINCULADA 7 is exported as 7, while CD_CONTA
            // 1050 with a NULL link stays 1050. The IN filter further down still matches on
            // CD_CONTA, not on this exported value, so membership is decided by the account's own
            // code.
            stringQuery.AppendLine("    CASE");
            stringQuery.AppendLine("	WHEN CD_CONTA_VINCULADA IS NULL THEN");
            stringQuery.AppendLine("		CD_CONTA");
            stringQuery.AppendLine("	ELSE");
            stringQuery.AppendLine("		CD_CONTA_VINCULADA");
            stringQuery.AppendLine("	END AS Conta,");
            stringQuery.AppendLine("	DS_CONTA AS NomeConta,");
            stringQuery.AppendLine("	DS_CLASSIFICACAO AS Classificador");
            stringQuery.AppendLine("FROM dbo.SEL_CONTABIL_PLANO_CONTAS");
            // Only the company narrows the outer query, and its int value is written straight into
            // the text. A negative code keeps its minus sign. The branch never appears on the
            // outer query and applies only inside the subqueries.
            stringQuery.AppendLine($"WHERE CD_EMPRESA = {codigoEmpresa}");
            // Opens the list that stringQueryAux fills. The list is closed by the Append(")")
            // after the last flag block, so any new origin block has to be added between here and
            // that line or its SQL lands outside the parentheses.
            stringQuery.AppendLine("    AND CD_CONTA IN(");

            // Enum.HasFlag is true when every bit of the argument is also set in origemLancamento.
            // A combined value such as Transferencias | ContasAPagar therefore runs both blocks,
            // and the blocks always run in source order whatever order the caller combined the
            // flags in. This block comes first, so it never needs a leading UNION. It links
            // TBL_CONTABIL_LANCAMENTOS_CTB to the transfer table through CD_LANCAMENTO =
            // CD_TRANSFERENCIA, taking company from the transfer row and branch from the
            // accounting row.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.Transferencias)) // 2
            {
                stringQueryAux.AppendLine("       SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("       FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("       INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_TRANSFERENCIA");
                stringQueryAux.AppendLine("        WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_EMPRESA ={codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                // Both dates are cut to yyyy-MM-dd and converted with style 102, so each bound is
                // midnight of its day. BETWEEN includes both ends. A dataInicio carrying 10:00
                // still opens the range at 00:00 of that day. A row stamped 15:00 on the dataFinal
                // day lies after the upper bound, while one stamped exactly 00:00 that day is
                // inside. The same conversion is used by every date filter in this class.
                stringQueryAux.AppendLine("            AND (TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");

                // UNION removes duplicate rows, so an account used by many transfers, or on both
                // the debit and credit side, appears once in the list. The IN test would also
                // ignore repeats, so the de-duplication only affects how much work the subquery
                // does, not the result.
                stringQueryAux.AppendLine("            UNION");
                stringQueryAux.AppendLine("            SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("       FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("       INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_TRANSFERENCIA");
                stringQueryAux.AppendLine("        WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_EMPRESA ={codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");

            }

            // Reads the LANCAMENTOS_DIARIOS_SAIDAS export view, whose account columns are
            // CD_CONTA_CTB_CREDITO and CD_CONTA_CTB_DEBITO, and filters by DT_CONTABIL rather than
            // DT_LANCAMENTO. With both Transferencias and this flag set, the text becomes the
            // transfer SELECTs, then UNION, then these. With this flag alone, the list starts
            // directly with the SELECT below.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.LancamentosDiariosSaidas)) // 8
            {
                // The emptiness of the built text is the only record of whether an earlier block
                // ran. If the guard were removed while this block came first, the list would start
                // with a bare UNION and the SQL would fail. If the UNION line were dropped, two
                // SELECTs would run together with nothing between them. Each later block repeats
                // this check for the same reason.
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CTB_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CTB_DEBITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
            }

            // Pulls credit and debit accounts from four views: CONTAS_APAGAR and its _BAIXAS,
            // _BAIXAS_JUROS and _BAIXAS_DESCONTOS variants. That makes eight SELECTs, all with the
            // same company, branch and DT_CONTABIL filters. They are chained with their own UNION
            // lines inside the block, so only the block's first SELECT depends on the separator
            // guard above it.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.ContasAPagar))// 32
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS_JUROS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS_JUROS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS_DESCONTOS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS_DESCONTOS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
            }
            // Same pattern over five views: CONTAS_ARECEBER and its _BAIXAS, _BAIXAS_JUROS,
            // _BAIXAS_JUROS_TITULOS_AGRUPADOS and _BAIXAS_DESCONTOS variants, ten SELECTs in all.
            // Every pair takes the credit column first and then the debit column. The last pair is
            // indented differently from the others, which changes only the layout of the generated
            // text, not its meaning.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.ContasAReceber)) // 128
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("        SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS_JUROS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS_JUROS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS_JUROS_TITULOS_AGRUPADOS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS_JUROS_TITULOS_AGRUPADOS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("        UNION");
                stringQueryAux.AppendLine("        SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("        FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS_DESCONTOS");
                stringQueryAux.AppendLine("        WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"            AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"            AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("            AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS_DESCONTOS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
            }

            // Mirrors the saídas block over the LANCAMENTOS_DIARIOS_ENTRADAS view, again reading
            // CD_CONTA_CTB_CREDITO and CD_CONTA_CTB_DEBITO and filtering by DT_CONTABIL. Only this
            // block's first SELECT depends on the separator guard; the debit SELECT is joined by
            // its own UNION.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.LancamentosDiariosEntradas)) // 512
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_CONTA_CTB_CREDITO AS CONTA");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_CONTA_CTB_DEBITO AS CONTA");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
            }

            // Same two-SELECT shape on the CHEQUES_RECEBIDOS_MOVIMENTACAO view. The block ends
            // without a blank line. That is harmless, because each AppendLine already ends its
            // line, and any following block opens with its own UNION on a fresh line.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.ChequesRecebidosMovimentacao)) // 2048
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_CONTA_CTB_CREDITO AS CONTA");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_CONTA_CTB_DEBITO AS CONTA");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
            }
            // Reads the accounting table directly, joined to TBL_NOTAS_FATURAMENTO on
            // CD_LANCAMENTO, and keeps only invoices with CD_STATUS = 2. Dates are taken from
            // DT_LANCAMENTO instead of a view's DT_CONTABIL. Entries whose account code on the
            // selected side is NULL are left out of each SELECT through the IS NOT NULL
            // conditions.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.NotasVendas)) // 8192
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO ");
                stringQueryAux.AppendLine("   WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine("   AND (TBL_NOTAS_FATURAMENTO.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"   AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"   AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("   AND DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");
                stringQueryAux.AppendLine("   AND CD_ORIGEM = 3");
                stringQueryAux.AppendLine("   AND CD_CONTA_CREDITO IS NOT NULL");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION ");
                stringQueryAux.AppendLine("SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
                stringQueryAux.AppendLine("   WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine("   AND (TBL_NOTAS_FATURAMENTO.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"   AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"   AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("   AND DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");
                stringQueryAux.AppendLine("   AND CD_CONTA_DEBITO IS NOT NULL");
            }
            // Joins the accounting table to TBL_COMPRAS_NOTAFISCAL_ENTRADA through CD_LANCAMENTO =
            // CD_ENTRADA. It keeps notes with CD_STATUS = 2 and adds each entry's credit and debit
            // accounts, leaving out NULL codes. Company and branch come from the accounting row,
            // not from the note.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.NotasCompras)) // 32768
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
                stringQueryAux.AppendLine("    WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine("    AND (TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");
                stringQueryAux.AppendLine("    AND CD_CONTA_CREDITO IS NOT NULL");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION ");
                stringQueryAux.AppendLine("SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
                stringQueryAux.AppendLine("    WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine("    AND (TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");
                stringQueryAux.AppendLine("    AND CD_CONTA_DEBITO IS NOT NULL");
            }
            // Joins the accounting table to TBL_NOTAS_EMITIDAS through CD_LANCAMENTO = CD_NOTA,
            // with status 2. Here the date column is qualified with the accounting table name,
            // while the NotasVendas and NotasCompras blocks leave DT_LANCAMENTO unqualified.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.OutrasNotas)) // 131072
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS.CD_NOTA");
                stringQueryAux.AppendLine("    WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine("    AND (TBL_NOTAS_EMITIDAS.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");
                stringQueryAux.AppendLine("    AND CD_CONTA_CREDITO IS NOT NULL");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION ");
                stringQueryAux.AppendLine("SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS.CD_NOTA");
                stringQueryAux.AppendLine("    WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine("    AND (TBL_NOTAS_EMITIDAS.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");
                stringQueryAux.AppendLine("    AND CD_CONTA_DEBITO IS NOT NULL");
            }
            // Reads TBL_REQUISICAO_CONTABILIZACAO joined to TBL_REQUISICAO. Company and branch
            // come from the requisition, and the date comes from DT_CADASTRO of the accounting
            // row. In this block the debit SELECT is written first and the credit SELECT second,
            // with a blank line on each side of the UNION; the order makes no difference inside an
            // IN list.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.RequisicoesPecas)) // 524288
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_CONTA_DEBITO AS CONTA");
                stringQueryAux.AppendLine("FROM TBL_REQUISICAO_CONTABILIZACAO");
                stringQueryAux.AppendLine("INNER JOIN TBL_REQUISICAO ON TBL_REQUISICAO_CONTABILIZACAO.CD_REQUISICAO = TBL_REQUISICAO.CD_REQUISICAO");
                stringQueryAux.AppendLine("WHERE (TBL_REQUISICAO_CONTABILIZACAO.CD_REQUISICAO > 0)");
                stringQueryAux.AppendLine($"AND (TBL_REQUISICAO.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"AND (TBL_REQUISICAO.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("AND (TBL_REQUISICAO_CONTABILIZACAO.DT_CADASTRO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("AND CD_CONTA_DEBITO IS NOT NULL");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION ");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("SELECT CD_CONTA_CREDITO AS CONTA");
                stringQueryAux.AppendLine("FROM TBL_REQUISICAO_CONTABILIZACAO");
                stringQueryAux.AppendLine("INNER JOIN TBL_REQUISICAO ON TBL_REQUISICAO_CONTABILIZACAO.CD_REQUISICAO = TBL_REQUISICAO.CD_REQUISICAO");
                stringQueryAux.AppendLine("WHERE (TBL_REQUISICAO_CONTABILIZACAO.CD_REQUISICAO > 0)");
                stringQueryAux.AppendLine($"AND (TBL_REQUISICAO.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"AND (TBL_REQUISICAO.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("AND (TBL_REQUISICAO_CONTABILIZACAO.DT_CADASTRO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("AND CD_CONTA_DEBITO IS NOT NULL");
            }

            // Closes the IN( opened on stringQuery. Every block ends its last line with
            // AppendLine, so the parenthesis always starts a new line and never attaches to the
            // end of a filter.
            stringQueryAux.Append(")");
            stringQuery.AppendLine(stringQueryAux.ToString());
            // Runs the assembled text through the inherited bcd and returns its result for
            // DadosCadastraisConta as is. Nothing in this method filters, sorts or de-duplicates
            // the rows further.
            return bcd.BuscarTodosPorQuery<DadosCadastraisConta>(stringQuery.ToString());
        }

        /// <summary>
        /// Returns registry data for each TBL_ENTIDADES row whose CD_ENTIDADE occurs in entries of
        /// the selected origins, company, branch and period. The IN list is built the same
        /// flag-driven way as in the account method, but every subquery yields CD_ENTIDADE, and
        /// each origin contributes one SELECT per source rather than a credit/debit pair.
        /// TBL_ENTIDADES itself is not filtered by company. The same precondition holds: with no
        /// handled flag set, the IN list is empty.
        /// </summary>
        public IEnumerable<DadosCadastraisTerceiro> ObterDadosCadastraisTerceiro(OrigemLancamentoContabil origemLancamento, int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            // As in the account method, the separate stringQueryAux buffer lets each flag block
            // test for emptiness to decide on a leading UNION.
            StringBuilder stringQuery = new StringBuilder();
            StringBuilder stringQueryAux = new StringBuilder();
            // Numbering works as in the account method: rows are numbered 1, 2, 3 and so on in
            // server order with no ORDER BY, so the Ordem value is not tied to any entity
            // attribute.
            stringQuery.AppendLine("SELECT ROW_NUMBER() OVER (ORDER BY (SELECT NULL)) AS Ordem,");
            stringQuery.AppendLine("	CASE ");
            // The type is decided only by the length of the stored document number. An
            // 11-character value gives 'F' and any other length gives 'J'. A NULL number also
            // gives 'J', because LEN(NULL) is NULL and the WHEN test fails. A number stored with
            // punctuation, say 14 characters for an 11-digit value, is therefore classed 'J'.
            stringQuery.AppendLine("		WHEN LEN(TBL_ENTIDADES.NR_CPFCNPJ) = 11 THEN 'F'");
            stringQuery.AppendLine("		ELSE 'J'");
            stringQuery.AppendLine("	END AS TipoTerceiro,");
            stringQuery.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CnpjCpf,");
            stringQuery.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            stringQuery.AppendLine("	TBL_ENTIDADES.DS_FANTASIA AS Apelido,");
            stringQuery.AppendLine("	TBL_ENTIDADES.DS_ENDERECO AS NomeLogradouro,");
            stringQuery.AppendLine("	TBL_ENTIDADES.NR_NUMERO AS EnderecoNumero,");
            stringQuery.AppendLine("	TBL_ENTIDADES.NR_CEP AS Cep,");
            stringQuery.AppendLine("	TBL_ENTIDADES.DS_BAIRRO AS Bairro,");
            stringQuery.AppendLine("	TBL_ENDERECO_CIDADES.DS_CIDADE AS Municipio,");
            stringQuery.AppendLine("	TBL_ENDERECO_CIDADES.DS_UF AS Uf,");
            // The birth-date output is filled from the entity's DT_CADASTRO column. Any caller
            // expecting a separate birth-date column gets this registration timestamp instead.
            stringQuery.AppendLine("	TBL_ENTIDADES.DT_CADASTRO AS DataNascimento,");
            stringQuery.AppendLine("	TBL_ENTIDADES.NR_DDD AS TelefoneDDD,");
            stringQuery.AppendLine("	TBL_ENTIDADES.NR_TELEFONE AS TelefoneNumero,");
            stringQuery.AppendLine("	TBL_ENTIDADES.DS_EMAIL AS Email,");
            stringQuery.AppendLine("	TBL_ENTIDADES.DS_HOME_PAGE AS HomePage,");
            stringQuery.AppendLine("	TBL_ENTIDADES.NR_IE AS InscricaoEstadual,");
            stringQuery.AppendLine("	TBL_ENTIDADES.NR_INSCMUNICIPAL AS InscricaoMunicipal,");
            // ISNULL turns a missing activity, which leaves the LEFT JOIN with no NR_CNAE, into an
            // empty string. Every other column passes NULL through unchanged.
            stringQuery.AppendLine("	ISNULL(TBL_ATIVIDADE_FEDERAL.NR_CNAE, '') AS CodigoAtividadeEconomica,");
            stringQuery.AppendLine("	TBL_ENTIDADES.NR_RG AS Rg,");
            stringQuery.AppendLine("	TBL_ENTIDADES.DS_RG_ORGAO_EMISSOR AS OrgaoEmissorRg,");
            stringQuery.AppendLine("	TBL_ENTIDADES.DS_UF_RG AS EstadoEmissorRg,");
            stringQuery.AppendLine("	TBL_ENTIDADES.DT_EMISSAO_RG AS DataEmissaoRg");
            stringQuery.AppendLine("FROM TBL_ENTIDADES");
            // LEFT JOINs keep entities that have no city or no federal activity. In that case
            // Municipio and Uf are NULL and the CNAE is empty, but the entity itself is still
            // exported.
            stringQuery.AppendLine("LEFT JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            stringQuery.AppendLine("LEFT JOIN TBL_ATIVIDADE_FEDERAL ON TBL_ATIVIDADE_FEDERAL.CD_ATIVIDADE_FEDERAL = TBL_ENTIDADES.CD_ATIVIDADE_FEDERAL");
            // Opens the entity list that the flag blocks fill. It is closed by the Append(")")
            // after the RequisicoesPecas block.
            stringQuery.AppendLine("WHERE TBL_ENTIDADES.CD_ENTIDADE IN(");
            // First block, so it needs no UNION guard. Unlike the account method, which joins the
            // transfer table directly, this reads CD_ENTIDADE from the SEL_..._TRANSFERENCIAS view
            // and filters by its DT_CONTABIL.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.Transferencias)) // 2
            {
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_TRANSFERENCIAS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
            }
            // A single SELECT of CD_ENTIDADE from the LANCAMENTOS_DIARIOS_SAIDAS view, with the
            // guard adding UNION only when an earlier block already wrote text.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.LancamentosDiariosSaidas)) // 8
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
            }
            // Four SELECTs, one each for the CONTAS_APAGAR view and its _BAIXAS, _BAIXAS_JUROS and
            // _BAIXAS_DESCONTOS variants. They are chained by their own UNION lines, so only the
            // first of them depends on the guard.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.ContasAPagar))// 32
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS_JUROS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_APAGAR_BAIXAS_DESCONTOS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
            }
            // Five SELECTs over CONTAS_ARECEBER and its _BAIXAS, _BAIXAS_JUROS,
            // _BAIXAS_JUROS_TITULOS_AGRUPADOS and _BAIXAS_DESCONTOS variants. The doubled blank
            // line before the last UNION only adds whitespace to the SQL.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.ContasAReceber)) // 128
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS_JUROS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS_JUROS_TITULOS_AGRUPADOS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("");
                stringQueryAux.AppendLine("UNION");
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CONTAS_ARECEBER_BAIXAS_DESCONTOS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
            }

            // A single SELECT from the LANCAMENTOS_DIARIOS_ENTRADAS view, filtered the same way as
            // the saídas block.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.LancamentosDiariosEntradas)) // 512
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
            }

            // A single SELECT from the CHEQUES_RECEBIDOS_MOVIMENTACAO view. The entity must appear
            // there within the DT_CONTABIL range to be exported for this origin.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.ChequesRecebidosMovimentacao)) // 2048
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }
                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO");
                stringQueryAux.AppendLine("WHERE (CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine($"    AND (CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"    AND (CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("    AND (DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
                stringQueryAux.AppendLine("");
            }
            // Takes CD_ENTIDADE from entries joined to invoices with CD_STATUS = 2. Only entries
            // with a non-NULL credit account contribute, so an entry that has just a debit account
            // adds no entity here.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.NotasVendas)) // 8192
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
                stringQueryAux.AppendLine("   WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine("   AND (TBL_NOTAS_FATURAMENTO.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"   AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"   AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("   AND DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");
                stringQueryAux.AppendLine("   AND CD_CONTA_CREDITO IS NOT NULL");
            }
            // Same shape for purchase notes, joined through CD_LANCAMENTO = CD_ENTRADA with status
            // 2. Again, only entries whose credit account is set count.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.NotasCompras)) // 32768
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
                stringQueryAux.AppendLine("WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine("AND (TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("AND DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");
                stringQueryAux.AppendLine("AND CD_CONTA_CREDITO IS NOT NULL");
            }
            // CD_ENTIDADE is qualified with the accounting table name, so the entity comes from
            // the accounting entry rather than from the issued note. The join is on CD_LANCAMENTO
            // = CD_NOTA with status 2, and the credit account must be set.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.OutrasNotas)) // 131072
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT TBL_CONTABIL_LANCAMENTOS_CTB.CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
                stringQueryAux.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS.CD_NOTA");
                stringQueryAux.AppendLine("WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
                stringQueryAux.AppendLine("AND (TBL_NOTAS_EMITIDAS.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("AND TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");
                stringQueryAux.AppendLine("AND CD_CONTA_CREDITO IS NOT NULL");
            }

            // The entity comes from TBL_REQUISICAO, with requisition status 2 and the date taken
            // from DT_CADASTRO. The inner joins mean a requisition contributes only when both its
            // credit and debit accounts exist in the chart and its history row exists. The join to
            // TBL_CONTABIL_PLANO_CONTAS on company alone repeats each row once per account of the
            // company, which does not change IN membership.
            if (origemLancamento.HasFlag(OrigemLancamentoContabil.RequisicoesPecas)) // 524288
            {
                if (stringQueryAux.ToString() != "")
                {
                    stringQueryAux.AppendLine("        UNION");
                }

                stringQueryAux.AppendLine("SELECT ");
                stringQueryAux.AppendLine("	TBL_REQUISICAO.CD_ENTIDADE AS CodigoEntidade");
                stringQueryAux.AppendLine("FROM TBL_REQUISICAO_CONTABILIZACAO");
                stringQueryAux.AppendLine("INNER JOIN TBL_REQUISICAO ON TBL_REQUISICAO_CONTABILIZACAO.CD_REQUISICAO = TBL_REQUISICAO.CD_REQUISICAO");
                stringQueryAux.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_CREDITO ON TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA = TBL_REQUISICAO_CONTABILIZACAO.CD_CONTA_CREDITO");
                stringQueryAux.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_DEBITO ON TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA = TBL_REQUISICAO_CONTABILIZACAO.CD_CONTA_DEBITO");
                stringQueryAux.AppendLine("INNER JOIN TBL_CONTABIL_PLANO_CONTAS ON TBL_REQUISICAO.CD_EMPRESA = TBL_CONTABIL_PLANO_CONTAS.CD_EMPRESA");
                stringQueryAux.AppendLine("INNER JOIN TBL_CONTABIL_HISTORICO ON TBL_REQUISICAO_CONTABILIZACAO.CD_HISTORICO = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
                stringQueryAux.AppendLine("WHERE (TBL_REQUISICAO_CONTABILIZACAO.CD_REQUISICAO > 0)");
                stringQueryAux.AppendLine("AND (TBL_REQUISICAO.CD_STATUS = 2)");
                stringQueryAux.AppendLine($"AND (TBL_REQUISICAO.CD_EMPRESA = {codigoEmpresa})");
                stringQueryAux.AppendLine($"AND (TBL_REQUISICAO.CD_FILIAL = {codigoFilial})");
                stringQueryAux.AppendLine("AND TBL_REQUISICAO_CONTABILIZACAO.DT_CADASTRO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102)");

            }

            // Closes the IN( opened above. If no block ran, this parenthesis directly follows the
            // opening one.
            stringQueryAux.Append(")");
            stringQuery.AppendLine(stringQueryAux.ToString());
            // The result type is DadosCadastraisTerceiro. The rows go back exactly as bcd returns
            // them.
            return bcd.BuscarTodosPorQuery<DadosCadastraisTerceiro>(stringQuery.ToString());
        }

        /// <summary>
        /// Returns one row per transfer of the company and branch whose accounting entry falls in
        /// the period. The filters on CD_TRANSFERENCIA &gt; 0, company and branch apply to the
        /// transfer row, and the date filter applies to the accounting row. Rows are dropped by the
        /// inner joins when any joined row is missing. There are no third-party columns for this
        /// origin.
        /// </summary>
        public IEnumerable<DadosPrincipaisLancamento> ObterBlocoDadosPrincipaisLancamentoTransferencias(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            StringBuilder stringQuery = new StringBuilder();

            // The reported escrituração date is DT_ATUALIZACAO of the accounting row, while the
            // period filter uses DT_LANCAMENTO. The two columns are read independently, so the
            // date written out is not constrained by the range.
            stringQuery.AppendLine("SELECT TBL_CONTABIL_LANCAMENTOS_CTB.DT_ATUALIZACAO AS DataEscrituracao,");
            // A transfer without a document number yields an empty string rather than NULL.
            stringQuery.AppendLine("	ISNULL(TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.NR_DOCUMENTO, '') AS NumeroDocumento,");
            stringQuery.AppendLine("	TBL_CONTABIL_HISTORICO.DS_HISTORICO AS Historico,");
            // Each side exports the linked account when the chart row has one, otherwise the
            // entry's own account. For example, a debit account 1050 linked to 7 is exported as 7,
            // and an unlinked 1050 stays 1050. The same substitution is applied in the other
            // methods that join the chart.
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO) AS CodigoAcessoDebito,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO) AS CodigoAcessoCredito,");
            stringQuery.AppendLine("	VL_TRANSFERENCIA AS ValorLancamento");
            stringQuery.AppendLine("FROM TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS");
            // The inner join on CD_CONTA_CORRENTE_ENTRADA keeps only transfers whose entry bank
            // account exists. No column from that table is selected, so its only effect is this
            // filtering.
            stringQuery.AppendLine(" INNER JOIN TBL_FINANCEIRO_CONTA_CORRENTE  ON  dbo.TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_CONTA_CORRENTE_ENTRADA = TBL_FINANCEIRO_CONTA_CORRENTE.CD_CONTA_CORRENTE");
            stringQuery.AppendLine(" INNER JOIN TBL_CONTABIL_LANCAMENTOS_CTB ON TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_TRANSFERENCIA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO ");
            // Chart rows are matched on both account code and the transfer's company, because the
            // same CD_CONTA may exist under several companies; without the company condition one
            // entry could match several chart rows and be duplicated.
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS As TBL_CONTABIL_PLANO_CONTAS_CREDITO ON TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_EMPRESA = TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_EMPRESA");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_DEBITO ON TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_EMPRESA = TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_EMPRESA");
            // The history text comes from the CD_HISTORICO on the transfer row, not the one on the
            // accounting entry.
            stringQuery.AppendLine("JOIN TBL_CONTABIL_HISTORICO ON TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_HISTORICO  = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
            stringQuery.AppendLine("WHERE (TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_TRANSFERENCIA > 0)");
            stringQuery.AppendLine($"    AND (TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"    AND (TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("    AND (TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
            stringQuery.AppendLine("");

            return bcd.BuscarTodosPorQuery<DadosPrincipaisLancamento>(stringQuery.ToString());
        }

        /// <summary>
        /// Returns one row per entry of the LANCAMENTOS_DIARIOS_SAIDAS view in the company, branch
        /// and DT_CONTABIL range. The value is VL_SAIDA, and each side carries the document number
        /// (NR_CPFCNPJ) of its chart account as the third party.
        /// </summary>
        public IEnumerable<DadosPrincipaisLancamento> ObterBlocoDadosPrincipaisLancamentoLancamentosDiariosSaidas(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            StringBuilder stringQuery = new StringBuilder();

            stringQuery.AppendLine("SELECT SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.DT_CONTABIL AS DataEscrituracao,");
            stringQuery.AppendLine("	ISNULL(SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.NR_DOCUMENTO, '') AS NumeroDocumento,");
            stringQuery.AppendLine("	TBL_CONTABIL_HISTORICO.DS_HISTORICO AS Historico,");
            // The chart rows are joined on the view's CD_CONTA_CTB_* columns, but the fallback
            // when no link exists is the accounting table's CD_CONTA_DEBITO or CD_CONTA_CREDITO,
            // reached through the CD_LANCAMENTO join below.
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO) AS CodigoAcessoDebito,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO) AS CodigoAcessoCredito,");
            stringQuery.AppendLine("	VL_SAIDA AS ValorLancamento,");
            // Third-party document numbers come from the chart accounts, not from TBL_ENTIDADES.
            // An account without NR_CPFCNPJ gives NULL here, because no ISNULL wraps these
            // columns.
            stringQuery.AppendLine("	TBL_CONTABIL_PLANO_CONTAS_DEBITO.NR_CPFCNPJ AS TerceiroDebito,");
            stringQuery.AppendLine("	TBL_CONTABIL_PLANO_CONTAS_CREDITO.NR_CPFCNPJ AS TerceiroCredito");
            stringQuery.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_CREDITO ON TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA = SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.CD_CONTA_CTB_CREDITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_EMPRESA = SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.CD_EMPRESA");
            // The accounting table is reached through the view's CD_LANCAMENTO. A view row with no
            // matching accounting entry is dropped by this inner join.
            stringQuery.AppendLine("INNER JOIN TBL_CONTABIL_LANCAMENTOS_CTB ON SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.CD_LANCAMENTO = TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO ");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_DEBITO ON TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA = SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.CD_CONTA_CTB_DEBITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_EMPRESA = SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.CD_EMPRESA");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_HISTORICO ON SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.CD_HISTORICO  = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
            stringQuery.AppendLine("WHERE (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.CD_LANCAMENTO > 0)");
            stringQuery.AppendLine($"    AND (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"    AND (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("    AND (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_SAIDAS.DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
            stringQuery.AppendLine("");

            return bcd.BuscarTodosPorQuery<DadosPrincipaisLancamento>(stringQuery.ToString());
        }
        /// <summary>
        /// Reads payables directly from the accounting table, keeping CD_ORIGEM 5 or 8, with chart
        /// rows matched per company on both sides. An extra unaliased CD_HISTORICO column is
        /// selected next to the aliased ones; it comes back under its own column name.
        /// </summary>
        public IEnumerable<DadosPrincipaisLancamento> ObterBlocoDadosPrincipaisLancamentoContasAPagar(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            StringBuilder stringQuery = new StringBuilder();

            // Here the escrituração date is DT_LANCAMENTO, the same column the period filter uses.
            stringQuery.AppendLine("SELECT TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO AS DataEscrituracao, TBL_CONTABIL_LANCAMENTOS_CTB.CD_HISTORICO,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_LANCAMENTOS_CTB.NR_DOCUMENTO, '') AS NumeroDocumento,");
            stringQuery.AppendLine("	TBL_CONTABIL_HISTORICO.DS_HISTORICO AS Historico,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO) AS CodigoAcessoDebito,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO) AS CodigoAcessoCredito,");
            stringQuery.AppendLine("	VL_LANCAMENTO AS ValorLancamento,");
            stringQuery.AppendLine("	TBL_CONTABIL_PLANO_CONTAS_DEBITO.NR_CPFCNPJ AS TerceiroDebito,");
            stringQuery.AppendLine("	TBL_CONTABIL_PLANO_CONTAS_CREDITO.NR_CPFCNPJ AS TerceiroCredito");
            stringQuery.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_CREDITO ON TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_DEBITO ON TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_HISTORICO ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_HISTORICO  = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
            stringQuery.AppendLine("WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("    AND (TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
            // The parentheses keep the OR between the two origin codes from escaping the preceding
            // ANDs, so company, branch, date and lançamento filters apply to both codes.
            stringQuery.AppendLine("	AND  (CD_ORIGEM = 5  OR CD_ORIGEM = 8)");

            return bcd.BuscarTodosPorQuery<DadosPrincipaisLancamento>(stringQuery.ToString());
        }

        /// <summary>
        /// Same structure as the payables method, restricted to CD_ORIGEM 6 or 7 and with the
        /// history joined before the chart accounts; join order does not change the rows returned.
        /// </summary>
        public IEnumerable<DadosPrincipaisLancamento> ObterBlocoDadosPrincipaisLancamentoContasAReceber(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            StringBuilder stringQuery = new StringBuilder();

            // The leading empty line only adds whitespace before the SELECT.
            stringQuery.AppendLine("");
            // Contas a Receber
            stringQuery.AppendLine("	SELECT");
            stringQuery.AppendLine("	TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO AS DataEscrituracao,");
            stringQuery.AppendLine("	TBL_CONTABIL_HISTORICO.DS_HISTORICO AS Historico,");
            stringQuery.AppendLine("    ISNULL(TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO) AS CodigoAcessoDebito,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO) AS CodigoAcessoCredito,");
            stringQuery.AppendLine("	TBL_CONTABIL_LANCAMENTOS_CTB.VL_LANCAMENTO AS ValorLancamento,");
            stringQuery.AppendLine("    TBL_CONTABIL_PLANO_CONTAS_DEBITO.NR_CPFCNPJ AS TerceiroDebito,");
            stringQuery.AppendLine("	TBL_CONTABIL_PLANO_CONTAS_CREDITO.NR_CPFCNPJ AS TerceiroCredito,");
            // Unlike the other methods, a missing document number becomes 0 rather than an empty
            // string.
            stringQuery.AppendLine("    ISNULL(TBL_CONTABIL_LANCAMENTOS_CTB.NR_DOCUMENTO, 0 ) AS NumeroDocumento ");
            stringQuery.AppendLine("	FROM TBL_CONTABIL_LANCAMENTOS_CTB ");
            stringQuery.AppendLine("    JOIN TBL_CONTABIL_HISTORICO ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_HISTORICO  = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
            stringQuery.AppendLine("	JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_CREDITO ON TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA");
            stringQuery.AppendLine("    JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_DEBITO ON TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA");
            stringQuery.AppendLine("	WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("    AND (TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
            // Parenthesised like the payables filter, so both origin codes are bound by all the
            // other conditions.
            stringQuery.AppendLine("	AND (CD_ORIGEM = 6  OR CD_ORIGEM = 7)");

            return bcd.BuscarTodosPorQuery<DadosPrincipaisLancamento>(stringQuery.ToString());
        }

        /// <summary>
        /// Returns one row per entry of the LANCAMENTOS_DIARIOS_ENTRADAS view in range, with
        /// VL_ENTRADA as the value and the chart accounts' NR_CPFCNPJ as third parties, built the
        /// same way as the saídas method.
        /// </summary>
        public IEnumerable<DadosPrincipaisLancamento> ObterBlocoDadosPrincipaisLancamentoLancamentosDiariosEntradas(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            StringBuilder stringQuery = new StringBuilder();

            stringQuery.AppendLine("SELECT SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.DT_CONTABIL AS DataEscrituracao,");
            stringQuery.AppendLine("	ISNULL(SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.NR_DOCUMENTO, '') AS NumeroDocumento,");
            stringQuery.AppendLine("	TBL_CONTABIL_HISTORICO.DS_HISTORICO AS Historico,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO) AS CodigoAcessoDebito,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO) AS CodigoAcessoCredito,");
            stringQuery.AppendLine("	VL_ENTRADA AS ValorLancamento,");
            stringQuery.AppendLine("    TBL_CONTABIL_PLANO_CONTAS_DEBITO.NR_CPFCNPJ AS TerceiroDebito,");
            stringQuery.AppendLine("	TBL_CONTABIL_PLANO_CONTAS_CREDITO.NR_CPFCNPJ AS TerceiroCredito");
            stringQuery.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_CREDITO ON TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA = SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.CD_CONTA_CTB_CREDITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_EMPRESA = SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.CD_EMPRESA");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_DEBITO ON TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA = SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.CD_CONTA_CTB_DEBITO");
            stringQuery.AppendLine("	AND TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_EMPRESA = SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.CD_EMPRESA");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_HISTORICO ON SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.CD_HISTORICO  = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
            // The accounting table is joined after the chart and history joins. Its
            // CD_CONTA_DEBITO and CD_CONTA_CREDITO supply the fallback codes when a chart account
            // has no link.
            stringQuery.AppendLine("INNER JOIN TBL_CONTABIL_LANCAMENTOS_CTB ON SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.CD_LANCAMENTO = TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO");
            stringQuery.AppendLine("WHERE (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.CD_LANCAMENTO > 0)");
            stringQuery.AppendLine($"    AND (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"    AND (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("    AND (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_LANCAMENTOS_DIARIOS_ENTRADAS.DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
            stringQuery.AppendLine("");

            return bcd.BuscarTodosPorQuery<DadosPrincipaisLancamento>(stringQuery.ToString());
        }

        /// <summary>
        /// Returns cheque movements from the CHEQUES_RECEBIDOS_MOVIMENTACAO view without joining
        /// the chart of accounts. Account codes are therefore the view's own CD_CONTA_CTB_* values,
        /// with no linked-account substitution, and no third-party columns are produced.
        /// </summary>
        public IEnumerable<DadosPrincipaisLancamento> ObterBlocoDadosPrincipaisLancamentoChequesRecebidosMovimentacao(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            StringBuilder stringQuery = new StringBuilder();

            stringQuery.AppendLine("SELECT SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.DT_CONTABIL AS DataEscrituracao,");
            stringQuery.AppendLine("	ISNULL(SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.NR_DOCUMENTO, '') AS NumeroDocumento,");
            stringQuery.AppendLine("	TBL_CONTABIL_HISTORICO.DS_HISTORICO AS Historico,");
            // A NULL account code becomes 0. For example, a movement with only a credit account
            // exports CodigoAcessoDebito 0.
            stringQuery.AppendLine("	ISNULL(SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.CD_CONTA_CTB_DEBITO, 0) AS CodigoAcessoDebito,");
            stringQuery.AppendLine("	ISNULL(SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.CD_CONTA_CTB_CREDITO, 0) AS CodigoAcessoCredito,");
            stringQuery.AppendLine("	SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.VL_LANCAMENTO AS ValorLancamento");
            stringQuery.AppendLine("FROM SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_HISTORICO ON SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.CD_HISTORICO  = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
            stringQuery.AppendLine("WHERE (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.CD_LANCAMENTO > 0)");
            stringQuery.AppendLine($"    AND (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"    AND (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("    AND (SEL_EXPORTAR_MIVORIO_CONTABILIDADE_CHEQUES_RECEBIDOS_MOVIMENTACAO.DT_CONTABIL BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");

            return bcd.BuscarTodosPorQuery<DadosPrincipaisLancamento>(stringQuery.ToString());
        }
        /// <summary>
        /// Returns entries tied to invoices with CD_STATUS = 2. Several columns, such as
        /// DT_LANCAMENTO, DS_HISTORICO and VL_LANCAMENTO, are unqualified and resolve to whichever
        /// joined table holds that name.
        /// </summary>
        public IEnumerable<DadosPrincipaisLancamento> ObterBlocoDadosPrincipaisLancamentoNotasVendas(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            StringBuilder stringQuery = new StringBuilder();

            stringQuery.AppendLine("SELECT ");
            stringQuery.AppendLine("	DT_LANCAMENTO AS DataEscrituracao,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_LANCAMENTOS_CTB.NR_DOCUMENTO, '') AS NumeroDocumento,");
            stringQuery.AppendLine("	DS_HISTORICO AS Historico,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO) AS CodigoAcessoDebito,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO) AS CodigoAcessoCredito,");
            stringQuery.AppendLine("	VL_LANCAMENTO AS ValorLancamento,");
            stringQuery.AppendLine("	TBL_CONTABIL_PLANO_CONTAS_DEBITO.NR_CPFCNPJ AS TerceiroDebito,");
            stringQuery.AppendLine("    TBL_CONTABIL_PLANO_CONTAS_CREDITO.NR_CPFCNPJ AS TerceiroCredito");
            stringQuery.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB");
            // The invoice must match on both CD_LANCAMENTO and NR_DOCUMENTO. An entry whose
            // document number differs from the invoice's, or is NULL on either side, is dropped,
            // since NULL never equals NULL in a join condition.
            stringQuery.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            stringQuery.AppendLine("AND TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO =  TBL_CONTABIL_LANCAMENTOS_CTB.NR_DOCUMENTO");
            stringQuery.AppendLine("INNER JOIN TBL_CONTABIL_HISTORICO ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_HISTORICO = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_CREDITO ON TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO");
            stringQuery.AppendLine("AND TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_DEBITO ON TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO");
            stringQuery.AppendLine("AND TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA");
            stringQuery.AppendLine("WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
            stringQuery.AppendLine("    AND (TBL_NOTAS_FATURAMENTO.CD_STATUS = 2)");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("    AND (DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");

            return bcd.BuscarTodosPorQuery<DadosPrincipaisLancamento>(stringQuery.ToString());
        }

        /// <summary>
        /// Returns entries tied to purchase notes with CD_STATUS = 2. The integracaoContabil
        /// argument decides where the account codes are read from; third-party numbers fall back to
        /// empty strings, and no linked-account substitution is applied.
        /// </summary>
        public IEnumerable<DadosPrincipaisLancamento> ObterBlocoDadosPrincipaisLancamentoNotasCompra(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal, bool integracaoContabil)
        {
            StringBuilder stringQuery = new StringBuilder();

            stringQuery.AppendLine("SELECT ");
            // Third-party numbers come from the chart accounts joined below. A NULL number becomes
            // an empty string, unlike the NotasVendas method, which passes NULL through.
            stringQuery.AppendLine("ISNULL(contaDebito.NR_CPFCNPJ, '') as TerceiroDebito,");
            stringQuery.AppendLine("ISNULL(contaCredito.NR_CPFCNPJ, '') as TerceiroCredito,");
            stringQuery.AppendLine("	DT_LANCAMENTO AS DataEscrituracao,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_LANCAMENTOS_CTB.NR_DOCUMENTO, '') AS NumeroDocumento,");
            stringQuery.AppendLine("	DS_HISTORICO AS Historico,");
            // Convert.ToInt32 turns the bool into 0 or 1, which is embedded in the text. With
            // integracaoContabil false the test reads iif(0 = 0, …) and takes the entry's own
            // CD_CONTA_CREDITO; with true it reads iif(0 = 1, …) and takes contaCredito.CD_CONTA.
            // In both cases a NULL becomes 0. The debit line below works the same way.
            stringQuery.AppendLine($"    iif(0 = {Convert.ToInt32(integracaoContabil)}, ISNULL(TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO, 0), ISNULL(contaCredito.CD_CONTA, 0)) AS CodigoAcessoCredito,");
            stringQuery.AppendLine($"    iif(0 = {Convert.ToInt32(integracaoContabil)}, ISNULL(TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO, 0), ISNULL(contaDebito.CD_CONTA, 0)) AS CodigoAcessoDebito,");
            stringQuery.AppendLine("	VL_LANCAMENTO AS ValorLancamento");
            stringQuery.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB");
            // The note must match on both CD_ENTRADA and NR_DOCUMENTO, so entries with a different
            // or NULL document number are left out.
            stringQuery.AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
            stringQuery.AppendLine("AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_DOCUMENTO = TBL_CONTABIL_LANCAMENTOS_CTB.NR_DOCUMENTO");
            stringQuery.AppendLine("INNER JOIN TBL_CONTABIL_HISTORICO ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_HISTORICO = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
            // Both chart joins are inner joins on company and code. An entry whose credit or debit
            // account is missing from the company's chart is not returned at all.
            stringQuery.AppendLine("INNER JOIN TBL_CONTABIL_PLANO_CONTAS contaCredito ON contaCredito.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA AND contaCredito.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO");
            stringQuery.AppendLine("INNER JOIN TBL_CONTABIL_PLANO_CONTAS contaDebito ON contaDebito.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA AND contaDebito.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO");
            stringQuery.AppendLine("WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
            stringQuery.AppendLine("     AND (TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS = 2)");
            stringQuery.AppendLine($"     AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"     AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("     AND (DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");

            return bcd.BuscarTodosPorQuery<DadosPrincipaisLancamento>(stringQuery.ToString());
        }

        /// <summary>
        /// Returns entries tied to issued notes with CD_STATUS = 2, with linked-account
        /// substitution and third parties from the chart accounts, as in the NotasVendas method.
        /// </summary>
        public IEnumerable<DadosPrincipaisLancamento> ObterBlocoDadosPrincipaisLancamentoOutrasNotas(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            StringBuilder stringQuery = new StringBuilder();

            stringQuery.AppendLine("	SELECT ");
            stringQuery.AppendLine("	TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO AS DataEscrituracao,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_LANCAMENTOS_CTB.NR_DOCUMENTO, '') AS NumeroDocumento,");
            stringQuery.AppendLine("	DS_HISTORICO AS Historico,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO) AS CodigoAcessoDebito,");
            stringQuery.AppendLine("	ISNULL(TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA_VINCULADA,TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO) AS CodigoAcessoCredito,");
            stringQuery.AppendLine("	VL_LANCAMENTO AS ValorLancamento,");
            stringQuery.AppendLine("	TBL_CONTABIL_PLANO_CONTAS_DEBITO.NR_CPFCNPJ AS TerceiroDebito,");
            stringQuery.AppendLine("	TBL_CONTABIL_PLANO_CONTAS_CREDITO.NR_CPFCNPJ AS TerceiroCredito");
            stringQuery.AppendLine("FROM TBL_CONTABIL_LANCAMENTOS_CTB");
            // The note is matched on CD_NOTA and also on the same branch and company as the
            // accounting entry, so a note number reused in another branch or company does not
            // join.
            stringQuery.AppendLine("JOIN TBL_NOTAS_EMITIDAS ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS.CD_NOTA");
            stringQuery.AppendLine("AND  TBL_NOTAS_EMITIDAS.CD_FILIAL = TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL");
            stringQuery.AppendLine("AND  TBL_NOTAS_EMITIDAS.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA");
            stringQuery.AppendLine("INNER JOIN TBL_CONTABIL_HISTORICO ON TBL_CONTABIL_LANCAMENTOS_CTB.CD_HISTORICO = TBL_CONTABIL_HISTORICO.CD_HISTORICO");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_CREDITO ON TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_CREDITO");
            stringQuery.AppendLine("AND TBL_CONTABIL_PLANO_CONTAS_CREDITO.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA");
            stringQuery.AppendLine("JOIN TBL_CONTABIL_PLANO_CONTAS TBL_CONTABIL_PLANO_CONTAS_DEBITO ON TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_CONTA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_CONTA_DEBITO");
            stringQuery.AppendLine("AND TBL_CONTABIL_PLANO_CONTAS_DEBITO.CD_EMPRESA = TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA");
            stringQuery.AppendLine("WHERE (TBL_CONTABIL_LANCAMENTOS_CTB.CD_LANCAMENTO > 0)");
            stringQuery.AppendLine("    AND (TBL_NOTAS_EMITIDAS.CD_STATUS = 2)");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("    AND (TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");
            stringQuery.AppendLine("	AND CD_ORIGEM =  31 OR CD_ORIGEM = 32");
            stringQuery.AppendLine("    AND (TBL_NOTAS_EMITIDAS.CD_STATUS = 2)");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_EMPRESA = {codigoEmpresa})");
            stringQuery.AppendLine($"    AND (TBL_CONTABIL_LANCAMENTOS_CTB.CD_FILIAL = {codigoFilial})");
            stringQuery.AppendLine("    AND (TBL_CONTABIL_LANCAMENTOS_CTB.DT_LANCAMENTO BETWEEN CONVERT(DATETIME, '" + dataInicio.ToString("yyyy-MM-dd") + "', 102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "', 102))");

            return bcd.BuscarTodosPorQuery<DadosPrincipaisLancamento>(stringQuery.ToString());
        }

    }
}
