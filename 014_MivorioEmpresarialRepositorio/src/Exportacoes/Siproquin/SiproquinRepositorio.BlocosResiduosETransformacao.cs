/*
 * Builds SQL for three Siproquin export blocks and runs each through
 * _repositoriBase.BuscarTodosPorQuery, which maps columns by their aliases onto the block
 * entities. RC lists controlled classification-2 materials that are not themselves produced from a
 * ficha tecnica. RS lists the products whose ficha tecnica consumes such materials, and each one
 * carries its RB component rows from an earlier query. UZ lists the outputs of finished production
 * orders, flagged as transformation, for one company and branch. The RS method runs two queries in
 * order, and the second query's IN list is built from the first query's results.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.DemonstrativoGeral;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoTransformacao;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        /// <summary>
        /// Método para pegar os valores referente ao Bloco RC.
        /// </summary>
        /// <param name="parametros">Parametros necessarios para o bloco</param>
        /// <returns>Valores correspondentes ao bloco.</returns>
        public IEnumerable<ResiduoControladoRC> ObterBlocoResiduoControladoRC(ParametrosExportacao parametros)
        {
            // Selects materials with controlled flag 1 and Siproquin classification 2. The TPN
            // join is a left join, so a material without a TPN still appears, with Ncm as an empty
            // string.
            var sqlQuery = new StringBuilder();
            sqlQuery.AppendLine("SELECT ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, '') AS Ncm,");
            sqlQuery.AppendLine("	TBL_MATERIAIS.DS_MATERIAL_NF AS NomeComercialProduto,");
            sqlQuery.AppendLine("	NR_CONCENTRACAO AS Concentracao,");
            sqlQuery.AppendLine("	NR_DENSIDADE AS Densidade");
            sqlQuery.AppendLine("FROM TBL_MATERIAIS");
            sqlQuery.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sqlQuery.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS_NCM.NR_NCM = TBL_MATERIAIS.CD_NCM");
            sqlQuery.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            sqlQuery.AppendLine("	WHERE X_CONTROLADO = 1");
            sqlQuery.AppendLine("    AND NR_SELECAO_CLASSIFICACAO_SIPROQUIM = 2");
            // Together with the left join on CD_MATERIAL, this keeps only materials that have no
            // ficha tecnica rows as a produced material.
            sqlQuery.AppendLine("	AND TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL");
            return _repositoriBase.BuscarTodosPorQuery<ResiduoControladoRC>(sqlQuery.ToString());
        }

        /// <summary>
        /// Método para pegar os valores referente ao Bloco RS.
        /// </summary>
        /// <param name="parametros">Parametros necessarios para o bloco</param>
        /// <returns>Valores correspondentes ao bloco.</returns>
        public IEnumerable<ResiduoControladoRS> ObterBlocoResiduoControladoRS(ParametrosExportacao parametros)
        {
            // The first query returns one row per ficha tecnica entry whose component
            // (CD_MATERIAL_FICHA_TECNICA) is a controlled classification-2 material. TBL_MATERIAIS
            // is joined on the component, so Ncm and Concentracao describe the component, while
            // CodigoProdutoProduzido is the material made from it.
            var sqlQuery = new StringBuilder();
            sqlQuery.AppendLine("SELECT ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, '') AS Ncm,");
            sqlQuery.AppendLine("	TBL_MATERIAIS.NR_CONCENTRACAO AS Concentracao,");
            sqlQuery.AppendLine("	TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA AS CodigoProduto,");
            sqlQuery.AppendLine("	TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL AS CodigoProdutoProduzido");
            sqlQuery.AppendLine("FROM TBL_MATERIAIS_FICHA_TECNICA");
            sqlQuery.AppendLine("JOIN TBL_MATERIAIS");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA");
            sqlQuery.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
            sqlQuery.AppendLine("    ON TBL_MATERIAIS_NCM.NR_NCM = TBL_MATERIAIS.CD_NCM");
            sqlQuery.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            sqlQuery.AppendLine("    ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            sqlQuery.AppendLine("WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            sqlQuery.AppendLine("      AND TBL_MATERIAIS.NR_SELECAO_CLASSIFICACAO_SIPROQUIM = 2");

            var blocosResiduos = _repositoriBase.BuscarTodosPorQuery<ResiduoControladoRB>(sqlQuery.ToString());
            // Returning here also keeps the IN list below from being empty, which would be invalid
            // SQL.
            if (!blocosResiduos.Any()) return new List<ResiduoControladoRS>();

            // The same builder is reused, so Clear drops the first query's text before the second
            // query is appended.
            sqlQuery.Clear();
            sqlQuery.AppendLine("SELECT ISNULL(TBL_MATERIAIS.CD_NCM, '') AS NcmComercialProduto,");
            sqlQuery.AppendLine("	TBL_MATERIAIS.DS_MATERIAL_NF AS NomeComercialProduto,");
            sqlQuery.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sqlQuery.AppendLine("	TBL_MATERIAIS.CD_MATERIAL AS CodigoProduto");
            sqlQuery.AppendLine("FROM TBL_MATERIAIS");
            sqlQuery.AppendLine("JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            // Distinct component codes are joined into a literal list; for example, components 5,
            // 5 and 7 give IN (5, 7). This selects the produced materials whose ficha tecnica uses
            // any of those components.
            sqlQuery.AppendLine("WHERE TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IN (" + string.Join(", ", blocosResiduos.Select(x => x.CodigoProduto).Distinct()) + ")");
            // Grouping collapses a material that uses several matched components into a single
            // row, since the join yields one row per ficha tecnica entry.
            sqlQuery.AppendLine("GROUP BY TBL_MATERIAIS.CD_NCM, TBL_MATERIAIS.DS_MATERIAL_NF, TBL_MATERIAIS.NR_DENSIDADE, TBL_MATERIAIS.CD_MATERIAL");

            var residuosControladosRS = _repositoriBase.BuscarTodosPorQuery<ResiduoControladoRS>(sqlQuery.ToString());
            if (!residuosControladosRS.Any()) return residuosControladosRS;

            // Links each produced material to the RB rows whose CodigoProdutoProduzido equals its
            // CodigoProduto. Where is deferred, so the filter over blocosResiduos runs only when
            // ResiduosControladosRB is enumerated.
            residuosControladosRS.ToList().ForEach(x => x.ResiduosControladosRB = blocosResiduos.Where(y => y.CodigoProdutoProduzido == x.CodigoProduto));

            return residuosControladosRS;
        }

        /// <summary>
        /// Returns the produced lines of orders with status 2 for the company and branch in
        /// parametros. Only controlled classification-1 materials that have a ficha tecnica are
        /// included, and only lines flagged as transformation.
        /// </summary>
        public IEnumerable<ProdutoFinalProduzidoTransformacaoUZ> ObterBlocoProdutoFinalProduzidoTransformacaoUZ(ParametrosExportacao parametros)
        {
            var sqlQuery = new StringBuilder();
            sqlQuery.AppendLine("SELECT ");
            sqlQuery.AppendLine("    CASE");
            // Ncm is the material's CD_NCM when a ficha tecnica component exists. Otherwise it is
            // 'PR' followed by the TPN code, or just 'PR' when the material has no TPN.
            sqlQuery.AppendLine("		WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NULL THEN");
            sqlQuery.AppendLine("			CONCAT('PR', ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, ''))");
            sqlQuery.AppendLine("		ELSE");
            sqlQuery.AppendLine("			ISNULL(TBL_MATERIAIS.CD_NCM, '')");
            sqlQuery.AppendLine("	END AS Ncm,");
            sqlQuery.AppendLine("	CASE");
            sqlQuery.AppendLine("	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            // The inner cast drops the fraction before the value becomes text, because SQL Server
            // truncates when converting to INTEGER; for example, 98.7 becomes '98'.
            sqlQuery.AppendLine("	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            sqlQuery.AppendLine("	    ELSE");
            sqlQuery.AppendLine("	        ' '");
            sqlQuery.AppendLine("	END AS Concentracao,");
            sqlQuery.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sqlQuery.AppendLine("	TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.NR_QUANTIDADE_PRODUZIDA AS Quantidade,");
            sqlQuery.AppendLine("    CASE");
            // Maps the Siproquin unit code: 1 becomes 'L', 2 becomes 'K', and any other value or a
            // missing code gives an empty string.
            sqlQuery.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            sqlQuery.AppendLine("    	WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            sqlQuery.AppendLine("    	ELSE ''");
            sqlQuery.AppendLine("    END AS UnidadeMedida,");
            sqlQuery.AppendLine("	TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.DS_MATERIAL AS DescricaoProducao,");
            sqlQuery.AppendLine("	TBL_ORDEM_PRODUCAO.DT_FINALIZACAO AS DataProducao,");
            // An order line without an observation yields an empty string instead of NULL.
            sqlQuery.AppendLine("	ISNULL(TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.DS_OBS, '') AS ReacaoQuimica");
            sqlQuery.AppendLine("FROM TBL_ORDEM_PRODUCAO");
            sqlQuery.AppendLine("JOIN TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO");
            sqlQuery.AppendLine("	ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            sqlQuery.AppendLine("JOIN TBL_MATERIAIS");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL");
            sqlQuery.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            // This is an inner join, so a material whose CD_UNIDADE has no row in
            // TBL_MATERIAIS_UNIDADE is left out of the block.
            sqlQuery.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sqlQuery.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS_NCM.CD_NCM = TBL_MATERIAIS.CD_NCM");
            sqlQuery.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            sqlQuery.AppendLine("	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            sqlQuery.AppendLine($"WHERE TBL_ORDEM_PRODUCAO.CD_EMPRESA = {parametros.CodigoEmpresa}");
            sqlQuery.AppendLine($"    AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {parametros.CodigoFilial}");
            sqlQuery.AppendLine("    AND TBL_ORDEM_PRODUCAO.CD_STATUS = 2");
            // This condition requires a matching ficha tecnica row, so the earlier left join
            // behaves like an inner join here.
            sqlQuery.AppendLine("	AND TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NOT NULL");
            sqlQuery.AppendLine("    AND TBL_MATERIAIS.X_CONTROLADO = 1");
            sqlQuery.AppendLine("    AND TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.X_TRANSFORMACAO = 1");
            sqlQuery.AppendLine("    AND TBL_MATERIAIS.NR_SELECAO_CLASSIFICACAO_SIPROQUIM = 1");
            // The date condition on DT_FINALIZACAO is built by FiltroDataBlocosSiproquim from
            // DataInicio and is appended after AND as raw SQL text.
            sqlQuery.AppendLine("    AND " + FiltroDataBlocosSiproquim("TBL_ORDEM_PRODUCAO.DT_FINALIZACAO", parametros.DataInicio));
            return _repositoriBase.BuscarTodosPorQuery<ProdutoFinalProduzidoTransformacaoUZ>(sqlQuery.ToString());
        }
    }
}
