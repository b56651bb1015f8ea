/*
 * Creates the missing rows of DBO.TBL_MATERIAIS_ESTOQUE_ALMOXARIFADO, one for each almoxarifado
 * and material pair, with the materials optionally narrowed by product, subgroup, group and branch
 * lists. GerarAlmoxarifadoAsync builds an optional WHERE fragment once, then loads the
 * almoxarifado codes and runs one INSERT ... SELECT per code in sequence, reporting progress
 * before each. The materials come from DBO.SEL_GERA_MATERIAIS_ESTOQUES_ALMOXARIFADO, and a NOT
 * EXISTS check means a rerun only adds pairs that are not yet stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;


using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.Negocios.Estoque.Interfaces;
using Mivorio.Empresarial.Negocios.Servicos;
using Mivorio.Empresarial.Utilitarios.Recursos;
namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque
{
    public class EmpresarialRecalculoEstoqueAlmoxarifadoServico : AbstractServico, IEmpresarialRecalculoEstoqueAlmoxarifadoServico, IAutoInjecao
    {
        private readonly IBancoContexto _repositorio;

        public EmpresarialRecalculoEstoqueAlmoxarifadoServico(IBancoContexto bancoContexto)
        {
            _repositorio = bancoContexto;
        }

        public async Task<ServicoResposta> GerarAlmoxarifadoAsync(
            Dtos.FiltrosRecalcularEstoqueEnvioDto filtros,
            IProgress<string> progresso = null)
        {
            // When RecalcularTudoOuEstoque is true the fragment stays null, so the inner SELECT
            // gets no WHERE and every material in the view is considered.
            string filtroEstoque = filtros.RecalcularTudoOuEstoque()
                ? null
                : MontarFiltroEstoqueSql(filtros);

            await InserirEstoqueParaTodosAlmoxarifadosAsync(filtroEstoque, progresso).ConfigureAwait(false);
            return Response();
        }

        private static string MontarFiltroEstoqueSql(Dtos.FiltrosRecalcularEstoqueEnvioDto filtros)
        {
            // The fixed first condition lets every later clause start with AND. For example,
            // products [10, 20] and branch [1] give "(CD_MATERIAL > 0) AND CD_MATERIAL IN (10, 20)
            // AND CD_FILIAL IN (1)". An empty list adds no clause.
            var sb = new StringBuilder("(CD_MATERIAL > 0)");

            if (filtros.ListaCodigoProduto.Any())
                sb.Append($" AND CD_MATERIAL IN ({string.Join(", ", filtros.ListaCodigoProduto)})");

            if (filtros.ListaCodigoSubGrupo.Any())
                sb.Append($" AND CD_SUBGRUPO IN ({string.Join(", ", filtros.ListaCodigoSubGrupo)})");

            if (filtros.ListaCodigoGrupo.Any())
                sb.Append($" AND CD_GRUPO IN ({string.Join(", ", filtros.ListaCodigoGrupo)})");

            if (filtros.ListaCodigoFilial.Any())
                sb.Append($" AND CD_FILIAL IN ({string.Join(", ", filtros.ListaCodigoFilial)})");

            return sb.ToString();
        }

        private async Task<IReadOnlyList<int>> BuscarCodigosAlmoxarifadoAsync()
        {
            // Projects only CodigoAlmoxarifado from MaterialAlmoxarifado. No Distinct is applied,
            // but a repeated code would insert nothing on its second pass because of the NOT
            // EXISTS check.
            var codigos = await _repositorio.BuscarProjecaoAsync<MaterialAlmoxarifado, int>(
                null, x => x.CodigoAlmoxarifado, null).ConfigureAwait(false);

            return codigos.ToList();
        }

        private async Task InserirEstoqueAlmoxarifadoAsync(int codigoAlmoxarifado, string filtroEstoque)
        {
            var sql = new StringBuilder();
            sql.AppendLine("INSERT INTO DBO.TBL_MATERIAIS_ESTOQUE_ALMOXARIFADO");
            sql.AppendLine("(CD_ALMOXARIFADO, CD_MATERIAL)");
            sql.AppendLine($"SELECT {codigoAlmoxarifado}, V.CD_MATERIAL");
            sql.AppendLine("FROM (");
            sql.AppendLine("    SELECT CD_MATERIAL");
            sql.AppendLine("    FROM DBO.SEL_GERA_MATERIAIS_ESTOQUES_ALMOXARIFADO");
            if (!string.IsNullOrEmpty(filtroEstoque))
                sql.AppendLine($"    WHERE {filtroEstoque}");
            // GROUP BY reduces materials that appear in several view rows to one row each, so each
            // material is inserted at most once per almoxarifado.
            sql.AppendLine("    GROUP BY CD_MATERIAL");
            sql.AppendLine(") V");
            // Skips pairs already in the table, which makes the insert repeatable for the same
            // almoxarifado and filter.
            sql.AppendLine("WHERE NOT EXISTS (");
            sql.AppendLine("    SELECT 1 FROM DBO.TBL_MATERIAIS_ESTOQUE_ALMOXARIFADO EA");
            sql.AppendLine($"    WHERE EA.CD_ALMOXARIFADO = {codigoAlmoxarifado}");
            sql.AppendLine("      AND EA.CD_MATERIAL = V.CD_MATERIAL");
            sql.AppendLine(")");

            await _repositorio.ExecutarComandoAsync(sql.ToString()).ConfigureAwait(false);
        }

        private async Task InserirEstoqueParaTodosAlmoxarifadosAsync(string filtroEstoque, IProgress<string> progresso)
        {
            var almoxarifados = await BuscarCodigosAlmoxarifadoAsync().ConfigureAwait(false);
            var total = almoxarifados.Count;

            for (var i = 0; i < total; i++)
            {
                var codigoAlmoxarifado = almoxarifados[i];
                // For i = 0 and total = 4 this reports "1 de 4 (25.0%)". With no almoxarifados the
                // loop body never runs, so the division by total is never reached.
                progresso?.Report($"Gerando estoque por almoxarifado: {i + 1} de {total} ({(i + 1) * 100.0 / total:F1}%)");
                // Each almoxarifado gets its own awaited command, one after another. A thrown
                // error stops the remaining almoxarifados.
                await InserirEstoqueAlmoxarifadoAsync(codigoAlmoxarifado, filtroEstoque).ConfigureAwait(false);
            }
        }
    }
}
