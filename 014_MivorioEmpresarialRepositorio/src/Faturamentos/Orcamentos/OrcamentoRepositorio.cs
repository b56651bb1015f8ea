/*
 * Reads and updates budgets and their item lines by building SQL text and handing it to the
 * injected base repository, which runs the queries and commands. Two read methods take the budget
 * code as text, parse it to a long first, and return an empty result or zero when it is not an
 * integer. The margin and profit update reads per-company, per-branch SQL expression rules and
 * rewrites their @ placeholders into aliased columns. It then evaluates them against one item line
 * joined to its material, branch stock and subgroup rows, and writes the results back to that line
 * with a single UPDATE.
 */
using Mivorio.Empresarial.DBO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.Orcamentos
{
    public class OrcamentoRepositorio
    {
        private readonly IRepositorioBase _repositorioBase;

        /// <summary>
        /// Uses the shared instance from RepositorioBaseEmpresarial.ObterInstancia; the other
        /// constructor lets callers supply their own IRepositorioBase.
        /// </summary>
        public OrcamentoRepositorio()
        {
            _repositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
        }

        public OrcamentoRepositorio(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
        }

        public IEnumerable<string> ObterItensEmPromocao(string codigoLancamento)
        {
            long codigo;
            // Only a value that parses as an integer under the invariant culture is concatenated
            // into the SQL, so text such as "12a" or "" gives an empty sequence and runs no query.
            if (!long.TryParse(codigoLancamento, NumberStyles.Integer, CultureInfo.InvariantCulture, out codigo))
                return Enumerable.Empty<string>();

            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_MATERIAIS_PROMOCAO.CD_MATERIAL CodigoMaterial");
            sql.AppendLine("FROM TBL_MATERIAIS_PROMOCAO");
            // There is no DISTINCT, so a promoted material appears once for each item line of the
            // budget that carries it.
            sql.AppendLine("JOIN TBL_ORCAMENTOS_ITENS ON TBL_ORCAMENTOS_ITENS.CD_MATERIAL = TBL_MATERIAIS_PROMOCAO.CD_MATERIAL");
            sql.AppendLine("WHERE TBL_ORCAMENTOS_ITENS.CD_ORCAMENTO = " + codigo.ToString(CultureInfo.InvariantCulture));
            sql.AppendLine("AND X_PROMOCAO = 1");

            return _repositorioBase.BuscarTodosPorQuery<string>(sql.ToString());
        }

        public decimal ObterValorTotalSemDesconto(string codigoLancamento)
        {
            long codigo;
            // A code that is not an integer returns 0m without touching the database.
            if (!long.TryParse(codigoLancamento, NumberStyles.Integer, CultureInfo.InvariantCulture, out codigo))
                return 0m;

            var sql = new StringBuilder();

            // Header total with discounts taken off, minus the sums of cancelled item lines and of
            // cancelled service lines, each summed in its own subquery so neither is multiplied.
            sql.AppendLine("SELECT (T.VL_MATERIAIS + T.VL_SERVICOS + T.VL_IPI + T.VL_ICMS_SUBST + T.VL_FCP_ST + T.VL_FRETE + T.VL_OUTRAS - T.VL_DESCONTO_ITENS - T.VL_DESCONTO_SERVICOS) -");
            // After the LEFT JOINs, a budget with no cancelled items has a null I.X_CANCELADO, so
            // the CASE yields 0 rather than null. For example, a header total of 1000 with 120 of
            // cancelled items and 30 of cancelled services gives 850.
            sql.AppendLine("       (SUM(CASE WHEN I.X_CANCELADO = 1 THEN I.VL_TOTAL ELSE 0 END) +");
            sql.AppendLine("       SUM(CASE WHEN S.X_CANCELADO = 1 THEN S.VL_TOTAL ELSE 0 END)) AS DIFERENCA");
            sql.AppendLine("FROM TBL_ORCAMENTOS T");
            sql.AppendLine("LEFT JOIN (SELECT CD_ORCAMENTO, 1 AS X_CANCELADO, SUM(VL_TOTAL) AS VL_TOTAL FROM DBO.TBL_ORCAMENTOS_ITENS WHERE X_CANCELADO = 1 GROUP BY CD_ORCAMENTO) I ON T.CD_ORCAMENTO = I.CD_ORCAMENTO");
            sql.AppendLine("LEFT JOIN (SELECT CD_ORCAMENTO, 1 AS X_CANCELADO, SUM(VL_TOTAL) AS VL_TOTAL FROM DBO.TBL_ORCAMENTOS_SERVICOS WHERE X_CANCELADO = 1 GROUP BY CD_ORCAMENTO) S ON T.CD_ORCAMENTO = S.CD_ORCAMENTO");
            sql.AppendLine("WHERE T.CD_ORCAMENTO = " + codigo.ToString(CultureInfo.InvariantCulture));
            // The header columns are grouped because they are mixed with SUM in the select list;
            // each subquery yields at most one row per budget, so the group holds one row.
            sql.AppendLine("GROUP BY T.VL_MATERIAIS, T.VL_SERVICOS, T.VL_IPI, T.VL_ICMS_SUBST, T.VL_FCP_ST, T.VL_FRETE, T.VL_OUTRAS, T.VL_DESCONTO_ITENS, T.VL_DESCONTO_SERVICOS;");

            return _repositorioBase.BuscarPorQuery<decimal>(sql.ToString());
        }

        public void AtualizarMargemLucro(int codigoItem, int codigoMaterial, int codigoEmpresa, int codigoFilial, int codigoOrcamento)
        {
            try
            {
                double valorPrLucroCalculado = 0;
                double valorPrMargemCalculada = 0;
                double valorMargemValculada = 0;

                // When no configuration row exists, the null-conditional reads below give null,
                // both rules count as empty, and the method ends without a query or update.
                var configuracaoOrcamento = _repositorioBase.BuscarPorQuery<dynamic>(string.Format(@"SELECT * FROM DBO.TBL_CONFIGURACOES_ORCAMENTOS WITH (NOLOCK) WHERE CD_EMPRESA = {0} And CD_FILIAL = {1}", codigoEmpresa, codigoFilial));

                if (string.IsNullOrEmpty(configuracaoOrcamento?.DS_REGRA_LUCRO) == false)
                {
                    // The rule text is an SQL expression; after placeholder rewriting it is
                    // evaluated as "Select expression As RETORNO FROM ..." against the single item
                    // line.
                    valorPrLucroCalculado = _repositorioBase.BuscarPorQuery<double>(
                                                    string.Format(@"Select {0} As RETORNO {1}", 
                                                    RetornarCamposSqlFormatado(configuracaoOrcamento?.DS_REGRA_LUCRO),
                                                    RetornarTabelasRelacionamento(codigoItem, codigoMaterial, codigoOrcamento, codigoFilial)));
                }

                if (string.IsNullOrEmpty(configuracaoOrcamento?.DS_REGRA_MARGEM) == false)
                {
                    valorPrMargemCalculada = _repositorioBase.BuscarPorQuery<double>(
                                                    string.Format(@"Select {0} As RETORNO {1}", 
                                                    RetornarCamposSqlFormatado(configuracaoOrcamento?.DS_REGRA_MARGEM),
                                                    RetornarTabelasRelacionamento(codigoItem, codigoMaterial, codigoOrcamento, codigoFilial)));

                    // Retornar o valor da Magem Calculada.
                    valorMargemValculada = _repositorioBase.BuscarPorQuery<double>(string.Format(@"SELECT (TBL_ORCAMENTOS_ITENS.VL_TOTAL * ({0}/100)) As RETORNO FROM TBL_ORCAMENTOS_ITENS WHERE CD_ORCAMENTO = {1} AND CD_ITEM = {2} AND CD_MATERIAL = {3}", valorPrMargemCalculada.ToString("F2", CultureInfo.InvariantCulture), codigoOrcamento, codigoItem, codigoMaterial));
                }

                // The flags tell the builder which columns to set, so a missing rule leaves its
                // column untouched instead of writing the 0 it was initialised with.
                if (string.IsNullOrEmpty(configuracaoOrcamento?.DS_REGRA_LUCRO) == false || string.IsNullOrEmpty(configuracaoOrcamento?.DS_REGRA_MARGEM) == false)
                {
                    _repositorioBase.ExecutarComando(SqlAtualizarValoresMargemLucro(valorPrLucroCalculado, valorPrMargemCalculada, valorMargemValculada, !string.IsNullOrEmpty(configuracaoOrcamento?.DS_REGRA_LUCRO), !string.IsNullOrEmpty(configuracaoOrcamento?.DS_REGRA_MARGEM), codigoItem, codigoMaterial, codigoOrcamento));
                }
            }
            catch (Exception)
            {
            }
        }

        private string RetornarCamposSqlFormatado(string textoFormatado)
        {
            return textoFormatado
                              .Replace("@CD_ORCAMENTO", "ORCITENS.CD_ORCAMENTO")
                              .Replace("@CD_ITEM", "ORCITENS.CD_ITEM")
                              .Replace("@CD_MATERIAL", "ORCITENS.CD_MATERIAL")
                              .Replace("@NR_QUANTIDADE", "ORCITENS.NR_QUANTIDADE")
                              .Replace("@VL_UNITARIO", "ORCITENS.VL_UNITARIO")
                              .Replace("@VL_TOTAL", "ORCITENS.VL_TOTAL")
                              .Replace("@AL_IPI", "ORCITENS.AL_IPI")
                              .Replace("@AL_ICMS", "ORCITENS.AL_ICMS")
                              .Replace("@VL_IPI", "ORCITENS.VL_IPI")
                              .Replace("@VL_ICMS", "ORCITENS.VL_ICMS")
                              .Replace("@VL_DESCONTO", "ORCITENS.VL_DESCONTO")
                              .Replace("@PR_DESCONTO", "ORCITENS.PR_DESCONTO")
                              .Replace("@VL_DESCONTO_RATEADO", "ORCITENS.VL_DESCONTO_RATEADO")
                              .Replace("@VL_OUTRAS", "ORCITENS.VL_OUTRAS")
                              .Replace("@VL_FRETE", "ORCITENS.VL_FRETE")
                              .Replace("@AL_ICMS_SUBST", "ORCITENS.Al_ICMS_SUBST")
                              .Replace("@AL_MARGEM_SUBST", "ORCITENS.AL_MARGEM_SUBST")
                              .Replace("@AL_PIS", "ORCITENS.AL_PIS")
                              .Replace("@AL_COFINS", "ORCITENS.AL_COFINS")
                              .Replace("@VL_BASE_ICMS", "ORCITENS.VL_BASE_ICMS")
                              .Replace("@VL_BASE_ICMS_SUBST", "ORCITENS.VL_BASE_ICMS_SUBST")
                              .Replace("@VL_ICMS_SUBST", "ORCITENS.VL_ICMS_SUBST")
                              .Replace("@VL_BASE_IPI", "ORCITENS.VL_BASE_IPI")
                              .Replace("@VL_PIS", "ORCITENS.Vl_PIS")
                              .Replace("@VL_COFINS", "ORCITENS.Vl_COFINS")
                              .Replace("@VL_BASE_PIS", "ORCITENS.VL_BASE_PIS")
                              .Replace("@VL_BASE_COFINS", "ORCITENS.VL_BASE_COFINS")
                              .Replace("@VL_SEGURO", "ORCITENS.VL_SEGURO")
                              .Replace("@PR_REDUCAO", "ORCITENS.PR_REDUCAO")
                              .Replace("@PR_REDUCAO_ST", "ORCITENS.PR_REDUCAO_ST")
                              .Replace("@PR_COMISSAO", "ORCITENS.PR_COMISSAO")
                              .Replace("@VL_COMISSAO", "ORCITENS.VL_COMISSAO")
                              .Replace("@VL_FRETE_FOB", "ORCITENS.VL_FRETE_FOB")
                              .Replace("@VL_CUSTO_MEDIO", "MATEST.VL_CUSTO_MEDIO")
                              .Replace("@VL_CUSTO_FINAL", "MAT.VL_CUSTO_FINAL")
                              .Replace("@VL_CUSTO_REPOSICAO", "MAT.VL_CUSTO_REPOSICAO")
                              .Replace("@VL_CUSTO_GERENCIAL", "MAT.VL_CUSTO_GERENCIAL")
                              .Replace("@VL_VENDA", "MAT.VL_VENDA")
                              .Replace("@VL_VENDA_DOIS", "MAT.VL_VENDA_DOIS")
                              .Replace("@VL_MINIMO_VENDA", "MAT.VL_MINIMO_VENDA")
                              .Replace("@NR_LUCRO_ESTIMADO_SUBGRUPO", "MATSUB.NR_LUCRO_ESTIMADO")
                              .Replace("@NR_LUCRO_MINIMO_ESTIMADO_SUBGRUPO", "MATSUB.NR_LUCRO_MINIMO_ESTIMADO")
                              .Replace("@NR_LUCRO_ESTIMADO", "MAT.NR_LUCRO_ESTIMADO")
                              .Replace("@NR_LUCRO_MINIMO_ESTIMADO", "MAT.NR_LUCRO_MINIMO_ESTIMADO")
                              .Replace("@PR_CUSTO_ALOCADO_MARKUP", "MAT.PR_CUSTO_ALOCADO_MARKUP")
                              .Replace("@PR_DESPESA_ALOCADA_MARKUP", "MAT.PR_DESPESA_ALOCADA_MARKUP");
        }

        /// <summary>
        /// Returns a clause starting at FROM, fitted to follow the selected expression. Because all
        /// joins are INNER, an item whose material lacks a stock row for the branch, a material row
        /// or a subgroup row yields no row.
        /// </summary>
        private string RetornarTabelasRelacionamento(int codigoItem, int codigoMaterial, int codigoOrcamento, int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("FROM TBL_ORCAMENTOS_ITENS ORCITENS ");
            sql.AppendLine(string.Format("INNER JOIN TBL_MATERIAIS_ESTOQUE MATEST ON ORCITENS.CD_MATERIAL = MATEST.CD_MATERIAL AND MATEST.CD_FILIAL =  {0}", codigoFilial));
            sql.AppendLine("INNER JOIN TBL_MATERIAIS MAT ON ORCITENS.CD_MATERIAL = MAT.CD_MATERIAL ");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_SUBGRUPO MATSUB ON MATSUB.CD_SUBGRUPO = MAT.CD_SUBGRUPO ");
            sql.Append(string.Format("WHERE ORCITENS.CD_ORCAMENTO = {0} And ORCITENS.CD_ITEM = {1}	And ORCITENS.CD_MATERIAL = {2} ", codigoOrcamento, codigoItem, codigoMaterial));

            return sql.ToString();
        }

        /// <summary>
        /// Callers must pass at least one true flag, since with neither the SET list would be
        /// empty.
        /// </summary>
        private string SqlAtualizarValoresMargemLucro(double valorPrLucroCalculado, double valorPrMargemCalculada, double valorMargemValculada, bool temRegraLucro, bool temRegraMargem, int codigoItem, int codigoMaterial, int codigoOrcamento)
        {
            var sql = new StringBuilder();

            sql.AppendLine("UPDATE TBL_ORCAMENTOS_ITENS SET ");

            if (temRegraLucro)
                sql.AppendLine("	PR_LUCRO_CALCULADO = " + valorPrLucroCalculado.ToString(CultureInfo.InvariantCulture)); // Porcentagem de lucro do material.

            // The leading comma is written only when the profit clause already precedes it.
            // VL_MARGEM_CALCULADA always follows a margin percentage, so it always takes a comma.
            // With profit only, the text is "SET PR_LUCRO_CALCULADO = 15.5 WHERE ...".
            if (temRegraMargem)
            {
                if (temRegraLucro)
                    sql.AppendLine("	,PR_MARGEM_CALCULADA = " + valorPrMargemCalculada.ToString(CultureInfo.InvariantCulture) + " "); // Porcentagem de magem do material.
                else
                    sql.AppendLine("	PR_MARGEM_CALCULADA = " + valorPrMargemCalculada.ToString(CultureInfo.InvariantCulture) + " "); // Porcentagem de magem do material.

                sql.AppendLine("	,VL_MARGEM_CALCULADA = " + valorMargemValculada.ToString(CultureInfo.InvariantCulture) + " "); // Valor de magem do material.
            }

            // The WHERE clause narrows the update to the single line identified by budget, item
            // and material, the same keys used to evaluate the rules.
            sql.AppendLine("WHERE ");
            sql.AppendLine(string.Format("CD_ORCAMENTO = {0} AND ", codigoOrcamento));
            sql.AppendLine(string.Format("CD_ITEM = {0} AND", codigoItem));
            sql.AppendLine(string.Format("CD_MATERIAL = {0} ", codigoMaterial));

            return sql.ToString();
        }
    }
}
