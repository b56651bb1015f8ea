/*
 * Builds SQL Server query text for several blocks of an export and returns each query as a string.
 * Each method appends its statement line by line into a StringBuilder and reads company, branch
 * and start date from the parameters object, or takes a list of integer codes. It places those
 * values straight into the text rather than binding them as parameters. The date condition comes
 * from FiltroDataBlocosSiproquim. The methods share no state, so they can be called in any order.
 */
using Dapper;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        #region SQL Blocos
        
        /// <summary>
        /// Returns consumption rows from two sources joined by UNION ALL: finished production
        /// orders and issued notes that carry a consumption purpose. UNION ALL matches columns by
        /// position, so both SELECT lists must keep the same count and order. The aliases of the
        /// first branch name the result columns.
        /// </summary>
        private string ObterSQLBlocoUC(ParametrosExportacao parametros)
        {
            StringBuilder sql = new StringBuilder(2327);

            sql.AppendLine("SELECT");
            sql.AppendLine("	ISNULL(TBL_MATERIAIS.CD_NCM, '') AS Ncm,");
            // With no technical-sheet row for the material, the concentration is cast to integer
            // and then to text, so the decimal part is dropped (98.7 becomes "98"). With a sheet
            // row, the value is a single space, not an empty string.
            sql.AppendLine("	CASE");
            sql.AppendLine("	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            sql.AppendLine("	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ' '");
            sql.AppendLine("	END AS Concentracao,");
            sql.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            // Maps the unit code to a letter: 1 gives 'L', 2 gives 'K', and any other value or
            // NULL gives ''.
            sql.AppendLine("	CASE");
            sql.AppendLine("		WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            sql.AppendLine("		WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            sql.AppendLine("		ELSE ''");
            sql.AppendLine("	END AS UnidadeMedida,");
            // Production-order rows always get the literal '4' as their consumption code. Rows in
            // the second branch take the code from the note's own column.
            sql.AppendLine("	'4' AS CodigoConsumo,");
            sql.AppendLine("	TBL_ORDEM_PRODUCAO.DS_OBS AS ObservacaoConsumo,");
            sql.AppendLine("	TBL_ORDEM_PRODUCAO_CONSUMO.NR_QUANTIDADE_APONTADA AS Quantidade,");
            sql.AppendLine("	TBL_ORDEM_PRODUCAO.DT_FINALIZACAO AS DataTransformacao");
            sql.AppendLine("FROM TBL_ORDEM_PRODUCAO");
            sql.AppendLine("JOIN TBL_ORDEM_PRODUCAO_CONSUMO");
            sql.AppendLine("	ON TBL_ORDEM_PRODUCAO_CONSUMO.CD_ENTRADA = TBL_ORDEM_PRODUCAO.CD_ENTRADA");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_TIPO_ITEM");
            sql.AppendLine("	ON TBL_MATERIAIS_TIPO_ITEM.CD_TIPOITEM = TBL_MATERIAIS.CD_TIPO_ITEM");
            sql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            // Uses LEFT JOIN so materials without a technical sheet are kept, and their NULL match
            // drives the CASE expressions above. If a material has several sheet rows, its
            // consumption row repeats once for each match.
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sql.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_ORDEM_PRODUCAO_CONSUMO.CD_MATERIAL");
            // Keeps only orders with status 2 whose material has item type '07' and the controlled
            // flag set to 1.
            sql.AppendLine("WHERE TBL_ORDEM_PRODUCAO.CD_STATUS = 2");
            sql.AppendLine("	AND TBL_MATERIAIS_TIPO_ITEM.CD_TIPOITEM = '07'");
            sql.AppendLine("	AND TBL_MATERIAIS.X_CONTROLADO = 1");
            // The text returned for the finalisation column follows AND directly, so it must be a
            // complete boolean condition on its own.
            sql.AppendLine("    AND " + FiltroDataBlocosSiproquim("TBL_ORDEM_PRODUCAO.DT_FINALIZACAO", parametros.DataInicio));
            // Company and branch codes are written into the SQL as literal values. Together they
            // limit the rows to a single company branch.
            sql.AppendLine($"    AND TBL_ORDEM_PRODUCAO.CD_EMPRESA = {parametros.CodigoEmpresa}");
            sql.AppendLine($"    AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {parametros.CodigoFilial}");
            sql.AppendLine("");
            // UNION ALL appends the note rows without removing duplicates, so one row per matching
            // note item is returned.
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");
            sql.AppendLine("SELECT");
            // With no technical sheet, the NCM becomes 'PR' followed by the TPN code (TPN 123
            // gives 'PR123'). It becomes plain 'PR' when there is no TPN row, because the LEFT
            // JOIN and ISNULL yield ''. With a sheet, the material's NCM is used, or '' when it is
            // NULL.
            sql.AppendLine("	CASE");
            sql.AppendLine("		WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NULL THEN");
            sql.AppendLine("			CONCAT('PR', ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, ''))");
            sql.AppendLine("        ELSE");
            sql.AppendLine("            ISNULL(TBL_MATERIAIS.CD_NCM, '')");
            sql.AppendLine("	END AS Ncm,");
            sql.AppendLine("	CASE");
            sql.AppendLine("	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            sql.AppendLine("	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ' '");
            sql.AppendLine("	END AS Concentracao,");
            sql.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sql.AppendLine("	CASE");
            sql.AppendLine("		WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            sql.AppendLine("		WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            sql.AppendLine("		ELSE ''");
            sql.AppendLine("	END AS UnidadeMedida,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.NR_FINALIDADE_CONSUMO AS CodigoConsumo,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DS_OBS AS ObservacaoConsumo,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE AS Quantidade,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DT_EMISSAO AS DataTransformacao");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("	ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sql.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_TIPO_ITEM");
            sql.AppendLine("	ON TBL_MATERIAIS_TIPO_ITEM.CD_TIPOITEM = TBL_MATERIAIS.CD_TIPO_ITEM");
            // Uses LEFT JOIN so materials with no TPN entry still produce a row. This branch
            // relies on that fallback when it builds the Ncm column.
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            sql.AppendLine("	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            sql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_STATUS = 2");
            // Requires a consumption purpose greater than zero. A NULL purpose also fails this
            // test, because comparing NULL is never true.
            sql.AppendLine("	AND NR_FINALIDADE_CONSUMO > 0");
            sql.AppendLine("    AND TBL_MATERIAIS.X_CONTROLADO = 1");
            sql.AppendLine("    AND " + FiltroDataBlocosSiproquim("TBL_NOTAS_EMITIDAS.DT_EMISSAO", parametros.DataInicio));
            sql.AppendLine($"    AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {parametros.CodigoEmpresa}");
            sql.AppendLine($"    AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {parametros.CodigoFilial}");

            return sql.ToString();
        }
        
        /// <summary>
        /// Returns code, CPF/CNPJ and name for the listed entities. The codes are joined with ", ",
        /// so [5, 12] becomes "IN (5, 12)". The list needs at least one code, otherwise the IN list
        /// is left empty.
        /// </summary>
        public string ObterBlocoResponsavelPeloTransporteTRA(ParametrosExportacao parametros, IEnumerable<int> codigosEntidades)
        {
            StringBuilder sql = new StringBuilder(104);

            sql.AppendLine("SELECT CD_ENTIDADE AS CodigoTransportador,");
            sql.AppendLine("    NR_CPFCNPJ AS CpfCnpj,");
            sql.AppendLine("	DS_ENTIDADE AS RazaoSocial");
            sql.AppendLine("FROM TBL_ENTIDADES");
            sql.AppendLine("WHERE CD_ENTIDADE IN (" + string.Join(", ", codigosEntidades) + ")");

            return sql.ToString();
        }

        /// <summary>
        /// Same lookup as the TRA query but without the CpfCnpj column. It has the same rule that
        /// the code list must not be empty.
        /// </summary>
        public string ObterBlocoResponsavelPeloTransporteTRI(ParametrosExportacao parametros, IEnumerable<int> codigosEntidades)
        {
            StringBuilder sql = new StringBuilder(104);

            sql.AppendLine("SELECT CD_ENTIDADE AS CodigoTransportador,");
            sql.AppendLine("    DS_ENTIDADE AS RazaoSocial");
            sql.AppendLine("FROM TBL_ENTIDADES");
            sql.AppendLine("WHERE CD_ENTIDADE IN (" + string.Join(", ", codigosEntidades) +")");

            return sql.ToString();
        }

        /// <summary>
        /// Returns one row per issued billing note with status 2, inside the date filter and the
        /// company branch. The note must also have an export record and at least one item whose
        /// material is controlled and whose CME has transaction 2 with movement 9 or 10.
        /// </summary>
        private string ObterSQLBlocoMvi(ParametrosExportacao parametros)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            // ISNULL turns a missing carrier, storage kind or storage address into 0. Consumers
            // therefore see 0 instead of NULL for these columns.
            sql.AppendLine("    ISNULL(TBL_NOTAS_FATURAMENTO.CD_TRANSPORTADOR, 0) AS CodigoTransportador,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoArmazenamento,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_FATURAMENTO.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoEnderecoEntrega,");
            // A scalar subquery in a SELECT list may return at most one row, so TOP 1 reduces the
            // note's items to one value. For transaction 1, movement 8 gives 'I' and 9 gives 'C'.
            // For any other transaction, 9 gives 'E' and 10 gives 'C'. Unmatched movements give
            // '', and the result is NULL when no item joins to a CME row.
            sql.AppendLine("	(SELECT TOP 1");
            sql.AppendLine("		CASE");
            sql.AppendLine("		WHEN TBL_CME.CD_TRANSACAO = 1 THEN -- 'ENTRADA'");
            sql.AppendLine("			CASE");
            sql.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 8 THEN 'I'");
            sql.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 9 THEN 'C'");
            sql.AppendLine("				ELSE ''");
            sql.AppendLine("			END");
            sql.AppendLine("		ELSE");
            sql.AppendLine("			CASE");
            sql.AppendLine("				");
            sql.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 9 THEN 'E'");
            sql.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 10 THEN 'C'");
            sql.AppendLine("				ELSE ''");
            sql.AppendLine("			END");
            sql.AppendLine("		END");
            sql.AppendLine("	 FROM TBL_MATERIAIS");
            sql.AppendLine("	 JOIN TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine("	 	ON TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine("		AND TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("	 JOIN TBL_CME");
            sql.AppendLine("	 	ON TBL_CME.CD_CME = TBL_NOTAS_FATURAMENTO_ITENS.CD_CME");
            sql.AppendLine("	 WHERE TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO) AS Operacao,");
            // A country with no federal-police code comes out as 0.
            sql.AppendLine("	ISNULL(TBL_ENDERECO_PAIS.CD_PAIS_POLICIA_FEDERAL, 0) AS IdPaisAdquirente,");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO_EXPORTACAO.NR_REGISTRO_EXPORTACAO AS NumeroLI,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO_EXPORTACAO.DT_REGISTRO_EXPORTACAO AS DataRestricaoEmbarque,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO_EXPORTACAO.DT_CONHECIMENTO_EMBARQUE AS DataConhecimentoEmbarque,");
            // The same declaration number feeds one of two columns by document type. Types 1 or 2
            // fill NumeroDUE, and type 0 fills NumeroDI. For example, type 1 gives NumeroDUE = the
            // declaration and NumeroDI = ''. Any other type leaves both empty.
            sql.AppendLine("    CASE");
            sql.AppendLine("        WHEN TBL_NOTAS_FATURAMENTO_EXPORTACAO.NR_TIPO_DOCUMENTO = 1 OR TBL_NOTAS_FATURAMENTO_EXPORTACAO.NR_TIPO_DOCUMENTO = 2 THEN");
            sql.AppendLine("	        TBL_NOTAS_FATURAMENTO_EXPORTACAO.NR_DECLARACAO");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ''");
            sql.AppendLine("	END AS NumeroDUE,");
            sql.AppendLine("    CASE");
            sql.AppendLine("        WHEN TBL_NOTAS_FATURAMENTO_EXPORTACAO.NR_TIPO_DOCUMENTO = 0 THEN");
            sql.AppendLine("	        TBL_NOTAS_FATURAMENTO_EXPORTACAO.NR_DECLARACAO");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ''");
            sql.AppendLine("	END  AS NumeroDI,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO_EXPORTACAO.DT_CADASTRO AS DataDI,");
            // Transport code 3 maps to 'T' and 6 to 'A'. Every other value, including NULL, gives
            // ''.
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN TBL_NOTAS_FATURAMENTO.NR_TRANSPORTE_SIPROQUIM = 3 THEN 'T'");
            sql.AppendLine("		WHEN TBL_NOTAS_FATURAMENTO.NR_TRANSPORTE_SIPROQUIM = 6 THEN 'A'");
            sql.AppendLine("		ELSE ''");
            sql.AppendLine("	END AS ResponsavelTransporte,");
            // Storage code 2 maps to 'E' and 3 to 'T'. These are the same two codes that the
            // storage-address query below handles in its two branches.
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM = 2 THEN 'E'");
            sql.AppendLine("		WHEN TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM = 3 THEN 'T'");
            sql.AppendLine("		ELSE ''");
            sql.AppendLine("	END AS ResponsavelArmazenagem,");
            // The column is a constant single space for every row.
            sql.AppendLine("	' ' AS LocalTransporte");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            // The chain from branch to entity to city, state and country uses inner joins, so a
            // note is dropped if any link is missing. RazaoSocial and the country therefore
            // describe the issuing branch's own entity. The inner join to the export table also
            // drops notes without an export record.
            sql.AppendLine("JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL");
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sql.AppendLine("JOIN TBL_NOTAS_FATURAMENTO_EXPORTACAO");
            sql.AppendLine("	ON TBL_NOTAS_FATURAMENTO_EXPORTACAO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sql.AppendLine("	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            sql.AppendLine("JOIN TBL_ENDERECO_PAIS");
            sql.AppendLine("	ON TBL_ENDERECO_PAIS.CD_PAIS = TBL_ENDERECO_ESTADOS.CD_PAIS");
            sql.AppendLine("WHERE TBL_NOTAS_FATURAMENTO.CD_STATUS = 2");
            sql.AppendLine("      AND " + FiltroDataBlocosSiproquim("TBL_NOTAS_FATURAMENTO.DT_EMISSAO", parametros.DataInicio));
            sql.AppendLine($"      AND TBL_NOTAS_FATURAMENTO.CD_EMPRESA = {parametros.CodigoEmpresa}");
            sql.AppendLine($"      AND TBL_NOTAS_FATURAMENTO.CD_FILIAL = {parametros.CodigoFilial}");
            // The IN list holds the launch codes that have at least one qualifying item. That
            // keeps only notes with controlled exit items on movements 9 or 10.
            sql.AppendLine("      AND TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO IN (SELECT CD_LANCAMENTO ");
            sql.AppendLine("			   FROM TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine("			   JOIN TBL_MATERIAIS");
            sql.AppendLine("					   ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            sql.AppendLine("				JOIN TBL_CME");
            sql.AppendLine("					ON TBL_CME.CD_CME = TBL_NOTAS_FATURAMENTO_ITENS.CD_CME");
            sql.AppendLine("				WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            sql.AppendLine("					AND TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO");
            sql.AppendLine("					AND TBL_MATERIAIS.X_CONTROLADO = 1");
            sql.AppendLine("					AND TBL_CME.CD_TRANSACAO = 2 -- 1 - ENTRADA / 2 - SAÍDA");
            sql.AppendLine("					AND TBL_CME.NR_MOVIMENTACAO IN (9, 10) -- 9 - EXPORTAÇÃO / 10 - CONTA E ORDEM");
            sql.AppendLine(")");

            return sql.ToString();
        }

        /// <summary>
        /// Returns storage-address rows for the given note codes, with one branch per storage kind.
        /// A note can match only the branch whose storage code it has, 2 or 3, and notes with any
        /// other code return no row. The code list is joined twice, once per branch, and it must
        /// not be empty.
        /// </summary>
        private string ObterSQLBlocoAMZNotasVenda(IEnumerable<int> codigosNotas)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoArmazenamento,");
            sql.AppendLine("	ISNULL(TBL_NOTAS_FATURAMENTO.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoEnderecoEntrega,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            // The choice rests on DS_ENDERECO_ENTREGA alone. When it is non-empty, every address
            // field comes from the delivery columns, even if those are NULL. Otherwise each field
            // comes from the main address, with NULL turned into ''.
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sql.AppendLine("			TBL_ENTIDADES.DS_ENDERECO_ENTREGA");
            sql.AppendLine("		ELSE");
            sql.AppendLine("			 ISNULL(TBL_ENTIDADES.DS_ENDERECO, '')");
            sql.AppendLine("	END AS Endereco,");
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sql.AppendLine("			TBL_ENTIDADES.NR_CEP_ENTREGA");
            sql.AppendLine("		ELSE");
            sql.AppendLine("			 ISNULL(TBL_ENTIDADES.NR_CEP, '')");
            sql.AppendLine("	END AS Cep,");
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sql.AppendLine("			TBL_ENTIDADES.NR_NUMERO_ENTREGA");
            sql.AppendLine("		ELSE");
            sql.AppendLine("			 ISNULL(TBL_ENTIDADES.NR_NUMERO, '')");
            sql.AppendLine("	END AS Numero,");
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sql.AppendLine("			TBL_ENTIDADES.DS_COMPLEMENTO_ENTREGA");
            sql.AppendLine("		ELSE");
            sql.AppendLine("			 ISNULL(TBL_ENTIDADES.DS_COMPLEMENTO, '')");
            sql.AppendLine("	END AS Complemento,");
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sql.AppendLine("			TBL_ENTIDADES.DS_BAIRRO_ENTREGA");
            sql.AppendLine("		ELSE");
            sql.AppendLine("			 ISNULL(TBL_ENTIDADES.DS_BAIRRO, '')");
            sql.AppendLine("	END AS Bairro,");
            // Uf and Municipio come from the city and state linked to the entity's main city,
            // whichever address was chosen above. Municipio is that city's CD_RAIS code.
            sql.AppendLine("		TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            sql.AppendLine("		TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("JOIN TBL_ENTIDADES");
            // For storage kind 2, the storage-address column is read as an entity code, and that
            // entity supplies the name, document and address.
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            sql.AppendLine("	AND TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM IN (2) -- 2 - (E)ProprioExportador");
            sql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sql.AppendLine("	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            sql.AppendLine("WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO IN (" + string.Join(", ", codigosNotas) + ")");
            sql.AppendLine("");
            // UNION ALL is enough here because the two branches require different storage codes,
            // so they never return the same note.
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");
            sql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoArmazenamento,");
            sql.AppendLine("	ISNULL(TBL_NOTAS_FATURAMENTO.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoEnderecoEntrega,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_ENDERECO_ENTREGA AS Endereco,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_CEP_ENTREGA AS Cep,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_NUMERO_ENTREGA AS Numero,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_COMPLEMENTO_ENTREGA AS Complemento,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_BAIRRO_ENTREGA AS Bairro,");
            sql.AppendLine("	TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            // For storage kind 3, the same storage-address column is read as the id of a
            // delivery-address row. The entity that owns that row supplies the name and CPF/CNPJ.
            sql.AppendLine("JOIN TBL_ENTIDADES_ENDERECO_ENTREGA");
            sql.AppendLine("	ON TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ID = TBL_NOTAS_FATURAMENTO.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            sql.AppendLine("	AND TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM IN (3) -- 3 - (T) Terceirizada Nacional");
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ENTIDADE");
            // City and state are joined through the owning entity's main city, not through the
            // delivery-address row.
            sql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sql.AppendLine("	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            sql.AppendLine("WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO IN (" + string.Join(", ", codigosNotas) + ")");

            return sql.ToString();
        }

        #endregion
    }
}
