/*
 * Builds and runs the SQL for the production blocks of the Siproquin export: consumption in
 * production (UP) and in transformation (UT), fabrication (FB), controlled products without a
 * formula (PR), and composite products (PC) with their controlled substances (SC). Each public
 * method gets a query string, from a private builder or built inline, and passes it to
 * _repositoriBase.BuscarTodosPorQuery, which maps the rows onto the entity in its return type.
 * Order queries are limited to the company and branch in the parameters, to status 2 and to the
 * period from FiltroDataBlocosSiproquim. The PR, SC and PC queries read material data only and
 * take nothing from the parameters. ObterBlocoProdutoCompostoPC is the only method that chains two
 * queries, feeding the codes from the first into the second.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.DemonstrativoGeral;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Fabricacao;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoProducao;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoTransformacao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        /// <summary>
        /// Builds the UP query as two SELECTs joined by UNION ALL. The first lists materials
        /// consumed by finished production orders. The second lists outputs of finished
        /// fractionation records. Both keep only controlled materials and share one column list, so
        /// the rows map onto UtilizacaoProducaoUP the same way.
        /// </summary>
        private string ObterSQLBlocoUP(ParametrosExportacao parametros)
        {
            StringBuilder sql = new StringBuilder();
                sql.AppendLine("SELECT ");
                // A consumed material with no formula row is reported by its TPN code with a 'PR'
                // prefix; if it has no TPN code, the value is just 'PR'. A material that has a
                // formula reports its own NCM, or an empty string when that is null.
                sql.AppendLine("    CASE");
                sql.AppendLine("		WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NULL THEN");
                sql.AppendLine("			CONCAT('PR', ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, ''))");
                sql.AppendLine("		ELSE");
                sql.AppendLine("			ISNULL(TBL_MATERIAIS.CD_NCM, '')");
                sql.AppendLine("	END AS Ncm,");
                sql.AppendLine("	CASE");
                // The concentration is sent only for materials without a formula. Casting to
                // INTEGER drops the fraction, so 98.7 becomes '98'. Materials with a formula get a
                // single space instead.
                sql.AppendLine("	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
                sql.AppendLine("	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
                sql.AppendLine("	    ELSE");
                sql.AppendLine("	        ' '");
                sql.AppendLine("	END AS Concentracao,");
                sql.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
                sql.AppendLine("	TBL_ORDEM_PRODUCAO_CONSUMO.NR_QUANTIDADE_APONTADA AS Quantidade,");
                sql.AppendLine("    CASE");
                // Only unit codes 1 and 2 have a letter. Any other code, including null, yields an
                // empty string, so a material whose unit lacks the Siproquim mapping still
                // produces a row.
                sql.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
                sql.AppendLine("    	WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
                sql.AppendLine("    	ELSE ''");
                sql.AppendLine("    END AS UnidadeMedida");
                sql.AppendLine("FROM TBL_ORDEM_PRODUCAO");
                // This join is only here so the X_PRODUCAO flag on the produced product can filter
                // the orders. Its columns are not selected.
                sql.AppendLine("JOIN TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO");
                sql.AppendLine("	ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
                sql.AppendLine("JOIN TBL_ORDEM_PRODUCAO_CONSUMO");
                sql.AppendLine("	ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
                sql.AppendLine("JOIN TBL_MATERIAIS");
                sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL");
                // The left join takes a single formula row per consumed material, so each
                // consumption row is reported once.
                sql.AppendLine("LEFT JOIN (SELECT CD_MATERIAL, MIN(CD_MATERIAL_FICHA_TECNICA) AS CD_MATERIAL_FICHA_TECNICA");
                sql.AppendLine("	FROM TBL_MATERIAIS_FICHA_TECNICA GROUP BY CD_MATERIAL) AS TBL_MATERIAIS_FICHA_TECNICA");
                sql.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
                sql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
                sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
                sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
                sql.AppendLine("	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
                // Company and branch are written into the SQL text as literals, and the
                // interpolated {2} renders as the literal 2, so the status filter is fixed.
                sql.AppendLine($"WHERE TBL_ORDEM_PRODUCAO.CD_EMPRESA = {parametros.CodigoEmpresa}");
                sql.AppendLine($"    AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {parametros.CodigoFilial}");
                sql.AppendLine($"    AND TBL_ORDEM_PRODUCAO.CD_STATUS = {2}");
                sql.AppendLine("	AND TBL_MATERIAIS.X_CONTROLADO = 1");
                sql.AppendLine("	AND TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.X_PRODUCAO = 1");
                // FiltroDataBlocosSiproquim returns the SQL condition that ties the given column
                // to the period of DataInicio. Here it is applied to the order's finalization
                // date.
                sql.AppendLine("    AND " + FiltroDataBlocosSiproquim("TBL_ORDEM_PRODUCAO.DT_FINALIZACAO", parametros.DataInicio));
                sql.AppendLine("");
                // UNION ALL keeps repeated rows from both branches. Each branch must list the same
                // five columns in the same order and with compatible types.
                sql.AppendLine("UNION ALL");
                sql.AppendLine("");
                // Fractionation outputs always use the 'PR' + TPN form and the truncated integer
                // concentration, with no formula check, unlike the first branch.
                sql.AppendLine("SELECT ");
                sql.AppendLine("	CONCAT('PR', ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, '')) AS Ncm,");
                sql.AppendLine("	CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR) AS Concentracao,");
                sql.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
                sql.AppendLine("	TBL_FRACIONAMENTO_PRODUCAO_SAIDA.NR_QUANTIDADE AS Quantidade,");
                sql.AppendLine("    CASE");
                sql.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
                sql.AppendLine("    	WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
                sql.AppendLine("    	ELSE ''");
                sql.AppendLine("    END AS UnidadeMedida");
                sql.AppendLine("FROM TBL_FRACIONAMENTO_PRODUCAO");
                sql.AppendLine("JOIN TBL_FRACIONAMENTO_PRODUCAO_SAIDA");
                sql.AppendLine("	ON TBL_FRACIONAMENTO_PRODUCAO_SAIDA.CD_FRACIONAMENTO = TBL_FRACIONAMENTO_PRODUCAO.CD_FRACIONAMENTO");
                sql.AppendLine("JOIN TBL_MATERIAIS");
                sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_FRACIONAMENTO_PRODUCAO_SAIDA.CD_MATERIAL");
                sql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
                sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
                sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
                sql.AppendLine("	ON TBL_MATERIAIS_NCM.NR_NCM = TBL_MATERIAIS.CD_NCM");
                sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
                sql.AppendLine("	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
                sql.AppendLine($"WHERE TBL_FRACIONAMENTO_PRODUCAO.CD_EMPRESA = {parametros.CodigoEmpresa}");
                sql.AppendLine($"      AND TBL_FRACIONAMENTO_PRODUCAO.CD_FILIAL = {parametros.CodigoFilial}");
                sql.AppendLine($"      AND TBL_FRACIONAMENTO_PRODUCAO.CD_STATUS = {2}");
                sql.AppendLine("      AND TBL_MATERIAIS.X_CONTROLADO = 1");
                // This branch filters its period on the fractionation record's update date, not on
                // a finalization date.
                sql.AppendLine("      AND " + FiltroDataBlocosSiproquim("TBL_FRACIONAMENTO_PRODUCAO.DT_ATUALIZACAO", parametros.DataInicio));

            return sql.ToString();
        }

        /// <summary>
        /// Builds the FB query: products produced by finished orders flagged X_FABRICACAO, limited
        /// to controlled materials with classification 1 that have a formula. Each row also carries
        /// the product description and the order's finalization date.
        /// </summary>
        private string ObterSQLBlocoFB(ParametrosExportacao parametros)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("	ISNULL(TBL_MATERIAIS.CD_NCM, '') AS Ncm	,");
            sql.AppendLine("	CASE");
            // The WHERE clause below requires a formula row, and its CD_MATERIAL is the join key.
            // That means this CASE always takes the ELSE branch, so Concentracao is a single space
            // in every FB row.
            sql.AppendLine("	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            sql.AppendLine("	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ' '");
            sql.AppendLine("	END AS Concentracao,");
            sql.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sql.AppendLine("	TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.NR_QUANTIDADE_PRODUZIDA AS Quantidade,");
            sql.AppendLine("    CASE");
            sql.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            sql.AppendLine("    	WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            sql.AppendLine("    	ELSE ''");
            sql.AppendLine("    END AS UnidadeMedida,");
            sql.AppendLine("	TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.DS_MATERIAL AS DescricaoProducao,");
            sql.AppendLine("	TBL_ORDEM_PRODUCAO.DT_FINALIZACAO AS DataProducao");
            sql.AppendLine("FROM TBL_ORDEM_PRODUCAO");
            sql.AppendLine("JOIN TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO");
            sql.AppendLine("	ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_MATERIAL");
            sql.AppendLine("LEFT JOIN (SELECT CD_MATERIAL, MIN(CD_MATERIAL_FICHA_TECNICA) AS CD_MATERIAL_FICHA_TECNICA");
            sql.AppendLine("	FROM TBL_MATERIAIS_FICHA_TECNICA GROUP BY CD_MATERIAL) AS TBL_MATERIAIS_FICHA_TECNICA");
            sql.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine($"WHERE TBL_ORDEM_PRODUCAO.CD_EMPRESA = {parametros.CodigoEmpresa}");
            sql.AppendLine($"    AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {parametros.CodigoFilial}");
            sql.AppendLine($"    AND TBL_ORDEM_PRODUCAO.CD_STATUS = {2}");
            // Turns the LEFT JOIN into a filter on materials that have at least one formula row.
            // Grouping in the subquery keeps it at one row per material.
            sql.AppendLine("	AND TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NOT NULL");
            sql.AppendLine("    AND TBL_MATERIAIS.X_CONTROLADO = 1");
            sql.AppendLine($"    AND TBL_MATERIAIS.NR_SELECAO_CLASSIFICACAO_SIPROQUIM = {1}");
            sql.AppendLine("    AND TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.X_FABRICACAO = 1");
            sql.AppendLine("    AND " + FiltroDataBlocosSiproquim("TBL_ORDEM_PRODUCAO.DT_FINALIZACAO", parametros.DataInicio));

            return sql.ToString();
        }

        /// <summary>
        /// Runs the query returned by ObterSQLBlocoUF and maps its rows onto
        /// ProdutoFinalProduzidoUF.
        /// </summary>
        public IEnumerable<ProdutoFinalProduzidoUF> ObterBlocoProdutoFinalProduzidoUF(ParametrosExportacao parametros)
        {
            return _repositoriBase.BuscarTodosPorQuery<ProdutoFinalProduzidoUF>(ObterSQLBlocoUF(parametros));
        }

        public IEnumerable<UtilizacaoProducaoUP> ObterBlocoUtilizacaoProducaoUP(ParametrosExportacao parametros)
        {
            return _repositoriBase.BuscarTodosPorQuery<UtilizacaoProducaoUP>(ObterSQLBlocoUP(parametros));
        }

        public IEnumerable<FabricacaoFB> ObterBlocoFabricacaoFB(ParametrosExportacao parametros)
        {
            return _repositoriBase.BuscarTodosPorQuery<FabricacaoFB>(ObterSQLBlocoFB(parametros));
        }

        /// <summary>
        /// Lists every formula row whose component is a controlled material with classification 1,
        /// with no company, branch or date filter. CodigoProduto is the component's code and
        /// CodigoProdutoProduzido is the product that uses it.
        /// </summary>
        private string ObterSQLBlocoSC()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, '') AS Ncm,");
            sql.AppendLine("	TBL_MATERIAIS.NR_CONCENTRACAO AS Concentracao,");
            sql.AppendLine("	TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA AS CodigoProduto,");
            sql.AppendLine("	TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL AS CodigoProdutoProduzido");
            sql.AppendLine("FROM TBL_MATERIAIS_FICHA_TECNICA");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            // The join uses the formula's component column, so NCM, TPN and concentration come
            // from the component, not from the product being made. The concentration is returned
            // as stored, without the integer cast used in UP and UT.
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
            sql.AppendLine("    ON TBL_MATERIAIS_NCM.NR_NCM = TBL_MATERIAIS.CD_NCM");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            sql.AppendLine("    ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            sql.AppendLine("WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            sql.AppendLine($"     AND TBL_MATERIAIS.NR_SELECAO_CLASSIFICACAO_SIPROQUIM = {1}");

            return sql.ToString();
        }

        /// <summary>
        /// Builds the PC query: the distinct materials whose formula includes at least one of the
        /// given component codes, with the material's NCM, name on invoices and density.
        /// </summary>
        private string ObterSQLBlocoPC(IEnumerable<int> codigosMateraisFichaTecnica)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ISNULL(TBL_MATERIAIS.CD_NCM, '') AS NcmComercialProduto,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL_NF AS NomeComercialProduto,");
            sql.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sql.AppendLine("	TBL_MATERIAIS.CD_MATERIAL AS CodigoProduto");
            sql.AppendLine("FROM TBL_MATERIAIS");
            sql.AppendLine("JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sql.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
            sql.AppendLine("    ON TBL_MATERIAIS_NCM.NR_NCM = TBL_MATERIAIS.CD_NCM");
            // The codes are joined as literal values into the IN list. The list must not be empty,
            // because IN () is not valid SQL; ObterBlocoProdutoCompostoPC returns before this
            // point when there are no substances.
            sql.AppendLine($"WHERE TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IN ({String.Join(", ", codigosMateraisFichaTecnica)})");
            // A product with several matching formula rows would appear once per row after the
            // join; grouping on every selected column collapses these into one row per product.
            sql.AppendLine("GROUP BY TBL_MATERIAIS.CD_NCM, TBL_MATERIAIS.DS_MATERIAL_NF, TBL_MATERIAIS.NR_DENSIDADE, TBL_MATERIAIS.CD_MATERIAL");

            return sql.ToString();
        }

        /// <summary>
        /// Runs the SC query first, then the PC query for the components it found, and attaches to
        /// each product the SC rows it is made from.
        /// </summary>
        public IEnumerable<ProdutoCompostoPC> ObterBlocoProdutoCompostoPC(ParametrosExportacao parametros)
        {
            IEnumerable<SubstanciaControladaSC> substanciasControladas = _repositoriBase.BuscarTodosPorQuery<SubstanciaControladaSC>(ObterSQLBlocoSC());

            // With no controlled substances, there are no codes for the IN list, so an empty list
            // is returned without running the second query.
            if (!substanciasControladas.Any())
                return new List<ProdutoCompostoPC>();

            // Distinct removes components that appear in the formulas of several products, so each
            // code enters the IN list once.
            var produtosCompostos = _repositoriBase.BuscarTodosPorQuery<ProdutoCompostoPC>(
                ObterSQLBlocoPC(substanciasControladas.Select(x => x.CodigoProduto).Distinct()));

            if (!produtosCompostos.Any())
                return produtosCompostos;

            // Each product gets the SC rows whose CodigoProdutoProduzido equals its code. Every
            // product returned by PC was matched through such a formula row, so each one gets at
            // least one substance. The Where is deferred and is only evaluated when
            // SubstanciasControladasSC is enumerated.
            produtosCompostos.ToList().ForEach(x =>
            {
                x.SubstanciasControladasSC = substanciasControladas.Where(y => y.CodigoProdutoProduzido == x.CodigoProduto);
            });

            return produtosCompostos;
        }

        /// <summary>
        /// Lists controlled materials with classification 1 that have no formula, reporting the raw
        /// TPN code without the 'PR' prefix and the stored concentration and density.
        /// </summary>
        public IEnumerable<ProdutoControladoPR> ObterBlocoProdutoControladoPR(ParametrosExportacao parametros)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, '') AS Ncm,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL_NF AS NomeComercialProduto,");
            sql.AppendLine("	NR_CONCENTRACAO AS Concentracao,");
            sql.AppendLine("	NR_DENSIDADE AS Densidade");
            sql.AppendLine("FROM TBL_MATERIAIS");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sql.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
            sql.AppendLine("	ON TBL_MATERIAIS_NCM.NR_NCM = TBL_MATERIAIS.CD_NCM");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            sql.AppendLine("	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            sql.AppendLine("	WHERE X_CONTROLADO = 1");
            sql.AppendLine($"    AND NR_SELECAO_CLASSIFICACAO_SIPROQUIM = {1}");
            // Testing the left-joined formula column for NULL keeps only materials that have no
            // formula row at all.
            sql.AppendLine("	AND TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL");

            return _repositoriBase.BuscarTodosPorQuery<ProdutoControladoPR>(sql.ToString());
        }

        /// <summary>
        /// Builds and runs the UT query. It is the same as the first UP branch, but it selects
        /// orders whose produced product is flagged X_TRANSFORMACAO, and it has no fractionation
        /// part.
        /// </summary>
        public IEnumerable<UtilizacaoTransformacaoUT> ObterBlocoUtilizacaoTransformacaoUT(ParametrosExportacao parametros)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ");
            sql.AppendLine("    CASE");
            sql.AppendLine("		WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NULL THEN");
            sql.AppendLine("			CONCAT('PR', ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, ''))");
            sql.AppendLine("		ELSE");
            sql.AppendLine("			ISNULL(TBL_MATERIAIS.CD_NCM, '')");
            sql.AppendLine("	END AS Ncm,");
            sql.AppendLine("	CASE");
            sql.AppendLine("	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            sql.AppendLine("	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ' '");
            sql.AppendLine("	END AS Concentracao,");
            sql.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sql.AppendLine("	TBL_ORDEM_PRODUCAO_CONSUMO.NR_QUANTIDADE_APONTADA AS Quantidade,");
            sql.AppendLine("    CASE");
            sql.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            sql.AppendLine("    	WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            sql.AppendLine("    	ELSE ''");
            sql.AppendLine("    END AS UnidadeMedida");
            sql.AppendLine("FROM TBL_ORDEM_PRODUCAO");
            sql.AppendLine("JOIN TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO");
            sql.AppendLine("	ON TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            sql.AppendLine("JOIN TBL_ORDEM_PRODUCAO_CONSUMO");
            sql.AppendLine("	ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL");
            sql.AppendLine("LEFT JOIN (SELECT CD_MATERIAL, MIN(CD_MATERIAL_FICHA_TECNICA) AS CD_MATERIAL_FICHA_TECNICA");
            sql.AppendLine("	FROM TBL_MATERIAIS_FICHA_TECNICA GROUP BY CD_MATERIAL) AS TBL_MATERIAIS_FICHA_TECNICA");
            sql.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            sql.AppendLine("	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            sql.AppendLine($"WHERE TBL_ORDEM_PRODUCAO.CD_EMPRESA = {parametros.CodigoEmpresa}");
            sql.AppendLine($"    AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {parametros.CodigoFilial}");
            sql.AppendLine($"    AND TBL_ORDEM_PRODUCAO.CD_STATUS = {2}");
            sql.AppendLine("	AND TBL_MATERIAIS.X_CONTROLADO = 1");
            // This flag is the only filter that separates UT rows from the production branch of
            // UP; an order flagged for both would show its consumption in both blocks.
            sql.AppendLine("	AND TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO.X_TRANSFORMACAO = 1");
            sql.AppendLine("    AND " + FiltroDataBlocosSiproquim("TBL_ORDEM_PRODUCAO.DT_FINALIZACAO", parametros.DataInicio));

            return _repositoriBase.BuscarTodosPorQuery<UtilizacaoTransformacaoUT>(sql.ToString());
        }
    }
}
