/*
 * Builds SQL text that limits stock recalculation to materials chosen by the product, subgroup and
 * group codes in the filter DTO. Both public builders share MontarCondicoesMaterial for the
 * predicate list and PrecisaJoinSubGrupo for the join decision, so the count query and the EXISTS
 * fragment apply the same conditions. TemFiltroMaterial lets callers check whether any material
 * filter is set before asking for the EXISTS text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Builders
{
    /// <summary>
    /// Monta os trechos SQL de filtro de material usados no recalculo do estoque:
    /// a contagem de materiais e o EXISTS sobre a coluna de material informada.
    /// Os filtros de material, subgrupo e grupo sao combinados com AND.
    /// </summary>
    public static class FiltroMaterialSqlBuilder
    {
        /// <summary>
        /// Counts the materials that match the filters. When all three lists are empty, no WHERE
        /// clause is emitted and every row of the materials table is counted.
        /// </summary>
        public static string MontarContagemMateriais(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT COUNT_BIG(1)");
            sql.AppendLine("FROM DBO.TBL_MATERIAIS M");

            if (PrecisaJoinSubGrupo(filtros))
            {
                sql.AppendLine("INNER JOIN DBO.TBL_MATERIAIS_SUBGRUPO S ON S.CD_SUBGRUPO = M.CD_SUBGRUPO");
            }

            var condicoes = MontarCondicoesMaterial(filtros);
            // The first condition opens the WHERE clause and each later one is prefixed with AND.
            // For products [10, 20] and group [3], this yields WHERE M.CD_MATERIAL IN (10, 20) and
            // then AND S.CD_GRUPO IN (3), placed after the subgroup join.
            for (int i = 0; i < condicoes.Count; i++)
            {
                sql.AppendLine((i == 0 ? "WHERE" : "  AND") + " " + condicoes[i]);
            }

            return sql.ToString();
        }

        public static string MontarExistsMaterial(FiltrosRecalcularEstoqueEnvioDto filtros, string colunaMaterialExterna)
        {
            // Returns null rather than an empty string when no material filter is set, so callers
            // must check the result before embedding it.
            if (!TemFiltroMaterial(filtros))
            {
                return null;
            }

            var sql = new StringBuilder();
            sql.AppendLine("EXISTS (");
            sql.AppendLine("    SELECT 1");
            sql.AppendLine("    FROM DBO.TBL_MATERIAIS M");

            if (PrecisaJoinSubGrupo(filtros))
            {
                sql.AppendLine("    INNER JOIN DBO.TBL_MATERIAIS_SUBGRUPO S ON S.CD_SUBGRUPO = M.CD_SUBGRUPO");
            }

            // The outer column text is inserted verbatim to tie the subquery to the caller's row,
            // so it must name a valid column of the enclosing query.
            sql.AppendLine("    WHERE M.CD_MATERIAL = " + colunaMaterialExterna);

            foreach (var condicao in MontarCondicoesMaterial(filtros))
            {
                sql.AppendLine("      AND " + condicao);
            }

            sql.Append(")");
            return sql.ToString();
        }

        public static bool TemFiltroMaterial(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            return filtros.ListaCodigoProduto.Any()
                || filtros.ListaCodigoSubGrupo.Any()
                || filtros.ListaCodigoGrupo.Any();
        }

        private static List<string> MontarCondicoesMaterial(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            var condicoes = new List<string>();

            if (filtros.ListaCodigoProduto.Any())
            {
                condicoes.Add("M.CD_MATERIAL IN (" + string.Join(", ", filtros.ListaCodigoProduto) + ")");
            }

            if (filtros.ListaCodigoSubGrupo.Any())
            {
                condicoes.Add("M.CD_SUBGRUPO IN (" + string.Join(", ", filtros.ListaCodigoSubGrupo) + ")");
            }

            // Força que o material pertença ao grupo,
            // mesmo quando o material foi informado explicitamente.
            if (filtros.ListaCodigoGrupo.Any())
            {
                condicoes.Add("S.CD_GRUPO IN (" + string.Join(", ", filtros.ListaCodigoGrupo) + ")");
            }

            return condicoes;
        }

        /// <summary>
        /// Only the group condition refers to alias S, so the join is added exactly when a group
        /// filter exists.
        /// </summary>
        private static bool PrecisaJoinSubGrupo(FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            return filtros.ListaCodigoGrupo.Any();
        }
    }
}
