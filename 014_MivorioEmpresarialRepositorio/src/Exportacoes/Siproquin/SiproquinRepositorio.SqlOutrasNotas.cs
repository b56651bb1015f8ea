/*
 * Builds T-SQL text for several record blocks of an export over issued notes (TBL_NOTAS_EMITIDAS);
 * each method returns a query string and runs nothing itself. Four methods take a sequence of note
 * codes and splice it into an IN list, so they read only those notes. The MVI method instead picks
 * its own notes from export parameters: status, issue date, company, branch and a controlled entry
 * item. Every query returns the note code as CodigoLancamento so its rows can be matched to their
 * note. The methods read no fields and depend only on their arguments and, for MVI, on
 * FiltroDataBlocosSiproquim.
 */
using Dapper;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        #region Blocos AMZ

        /// <summary>
        /// Returns two SELECTs joined by UNION ALL that give the storage address of each listed
        /// note, chosen by NR_ARMAZENAMENTO_SIPROQUIM. Value 2 reads the address from TBL_ENTIDADES
        /// and value 3 from TBL_ENTIDADES_ENDERECO_ENTREGA. A note with any other value, or whose
        /// joins find no row, yields no row. Both branches must keep the same column count, order
        /// and compatible types, or UNION ALL fails.
        /// </summary>
        private string ObterSQLBlocoAMZOutrasNotas(IEnumerable<int> codigosNotas)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoArmazenamento,");
            sql.AppendLine("	ISNULL(TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoEnderecoEntrega,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            // The five address columns share one test: when DS_ENDERECO_ENTREGA holds text, all
            // five come from the delivery fields; otherwise all five come from the main fields,
            // with NULL turned into ''. Example: DS_ENDERECO_ENTREGA 'Rua A' gives Endereco 'Rua
            // A' and Cep from NR_CEP_ENTREGA, while NULL or '' gives DS_ENDERECO and NR_CEP. The
            // delivery side has no ISNULL, so its CEP, number, complement or district can come
            // back NULL.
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
            // Uf and Municipio come through the entity's CD_CIDADE whichever side the address test
            // picked; Municipio is the city's CD_RAIS code.
            sql.AppendLine("		TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            sql.AppendLine("		TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            // In this branch CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM holds an entity code. The extra
            // join condition keeps only notes whose storage kind is 2, and because the join is
            // inner it acts as a filter rather than an optional match.
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            sql.AppendLine("	AND TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM IN (2) -- 2 - (E)ProprioExportador");
            // Inner joins to city and state drop the note when the entity has no city or the city
            // has no state.
            sql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sql.AppendLine("	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            // The note codes are written into the text as literals; codes 15 and 27 give IN (15,
            // 27). An empty sequence produces IN (), which SQL Server does not accept, so at least
            // one code is needed.
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_NOTA IN (" + string.Join(", ", codigosNotas) + ")");
            sql.AppendLine("");
            // UNION ALL keeps every row without removing duplicates. A note cannot match both
            // branches, because one requires storage kind 2 and the other kind 3.
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");
            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoArmazenamento,");
            sql.AppendLine("	ISNULL(TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoEnderecoEntrega,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            // Here the address always comes from the delivery-address row, with no fallback to the
            // entity's main address and no ISNULL.
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_ENDERECO_ENTREGA AS Endereco,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_CEP_ENTREGA AS Cep,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_NUMERO_ENTREGA AS Numero,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_COMPLEMENTO_ENTREGA AS Complemento,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_BAIRRO_ENTREGA AS Bairro,");
            sql.AppendLine("	TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("JOIN TBL_ENTIDADES_ENDERECO_ENTREGA");
            // In this branch CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM is matched against CD_ID of a
            // delivery-address row. The same note column therefore holds a different kind of key
            // depending on the storage kind: an entity code for 2, a delivery-address id for 3.
            sql.AppendLine("	ON TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ID = TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            sql.AppendLine("	AND TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM IN (3) -- 3 - (T) Terceirizada Nacional");
            // The owning entity supplies CpfCnpj and RazaoSocial, and its CD_CIDADE supplies Uf
            // and Municipio; the delivery-address row supplies neither.
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ENTIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sql.AppendLine("	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            // codigosNotas is joined a second time here, so a lazily built sequence is enumerated
            // twice and must yield the same codes both times.
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_NOTA IN (" + string.Join(", ", codigosNotas) + ")");

            return sql.ToString();
        }

        #endregion

        #region Blocos NF

        /// <summary>
        /// Returns one row per listed note with its document number, issue date and a one-letter
        /// Operacao. The IN list must not be empty, for the same reason as in the AMZ query.
        /// </summary>
        private string ObterSQLBlocoNotaFiscalNFOutrasNotasSaida(IEnumerable<int> codigosNotas)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            // Operacao is 'E' when the CME of the chosen item has CD_TRANSACAO 1 and 'S' for any
            // other value. TOP 1 has no ORDER BY, so when items carry different CMEs the deciding
            // item is not fixed. A note with no matching item, material and CME gets NULL.
            sql.AppendLine("    (SELECT TOP 1 ");
            sql.AppendLine("        CASE ");
            sql.AppendLine("            WHEN TBL_CME.CD_TRANSACAO = 1 THEN 'E'");
            sql.AppendLine("            ELSE 'S'");
            sql.AppendLine("        END");
            sql.AppendLine("    FROM TBL_MATERIAIS");
            sql.AppendLine("    JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("         ON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine("         AND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("    JOIN TBL_CME");
            sql.AppendLine("         ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            sql.AppendLine("    WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA) AS Operacao,");
            sql.AppendLine("    TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            sql.AppendLine("    TBL_NOTAS_EMITIDAS.NR_DOCUMENTO AS NumeroNf,");
            sql.AppendLine("    TBL_NOTAS_EMITIDAS.DT_EMISSAO AS DataNF");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_NOTA IN (" + string.Join(", ", codigosNotas) + ")");

            return sql.ToString();
        }

        /// <summary>
        /// Returns one row per item of the listed notes whose material has X_CONTROLADO = 1, with
        /// NCM, concentration, density, quantity and a unit letter. Items of other materials are
        /// left out.
        /// </summary>
        private string ObterSQLItensNotaFiscalNFOutrasNotasSaida(IEnumerable<int> codigosNotas)
        {
            // 939 is only the builder's starting capacity; it grows if the text runs longer.
            StringBuilder sql = new StringBuilder(939);

            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA AS CodigoLancamento,");
            // A material without an NCM gives '' rather than NULL.
            sql.AppendLine("	ISNULL(TBL_MATERIAIS.CD_NCM, '') AS Ncm	,");
            sql.AppendLine("");
            // When the LEFT JOIN finds no technical-sheet row, concentration is NR_CONCENTRACAO
            // cast to INTEGER, which drops the fraction, and then to text: 98.6 becomes '98'. When
            // a sheet row exists, concentration is a single space.
            sql.AppendLine("	CASE");
            sql.AppendLine("	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            sql.AppendLine("	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ' '");
            sql.AppendLine("	END AS Concentracao,");
            sql.AppendLine("");
            sql.AppendLine("	TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE AS Quantidade,");
            // Unit code 1 maps to 'L' and 2 to 'K'; any other value, including NULL, gives ''.
            sql.AppendLine("    CASE");
            sql.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            sql.AppendLine("    	WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            sql.AppendLine("    	ELSE ''");
            sql.AppendLine("    END AS UnidadeMedida");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            // The LEFT JOIN keeps items whose material has no technical sheet and only decides the
            // Concentracao case. A material with more than one sheet row repeats its items once
            // per row.
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sql.AppendLine("	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            // This is an inner join, so an item whose material has no row in TBL_MATERIAIS_UNIDADE
            // is dropped.
            sql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA IN (" + string.Join(", ", codigosNotas) + ")");
            sql.AppendLine("      AND TBL_MATERIAIS.X_CONTROLADO = 1");

            return sql.ToString();
        }

        #endregion

        #region Blocos MVI

        /// <summary>
        /// Selects the notes for the MVI block by itself, without a code list, and returns one row
        /// per note with transport, storage, buyer-country and customs-document fields. A note is
        /// kept when its CD_STATUS is 2 and it passes the date filter built from DataInicio. It
        /// must also belong to the given company and branch, have an export row, and have a
        /// controlled-material item whose CME is transaction 1 with movement 8 or 9.
        /// </summary>
        private string ObterSQLBlocoMviOutrasNotasEntrada(ParametrosExportacao parametros)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            // Missing transporter, storage-kind or storage-address codes come back as 0, not NULL.
            sql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.CD_TRANSPORTADOR, 0) AS CodigoTransportador,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoArmazenamento,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoEnderecoEntrega,");
            // For CD_TRANSACAO 1, movement 8 gives 'I' and movement 9 gives 'C'. For any other
            // transaction, 9 gives 'E' and 10 gives 'C'; anything else gives ''. Example:
            // transaction 2 with movement 10 gives 'C'. TOP 1 without ORDER BY lets any matching
            // item decide, so it need not be the item that made the note pass the final filter.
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
            sql.AppendLine("	 JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("	 	ON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine("		AND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("	 JOIN TBL_CME");
            sql.AppendLine("	 	ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            sql.AppendLine("	 WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA) AS Operacao,");
            // The country comes from the issuing branch's entity through city, state and country;
            // a country without CD_PAIS_POLICIA_FEDERAL gives 0. RazaoSocial is also that branch
            // entity's name.
            sql.AppendLine("	ISNULL(TBL_ENDERECO_PAIS.CD_PAIS_POLICIA_FEDERAL, 0) AS IdPaisAdquirente,");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_REGISTRO_EXPORTACAO AS NumeroLI,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_EXPORTACAO.DT_REGISTRO_EXPORTACAO AS DataRestricaoEmbarque,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_EXPORTACAO.DT_CONHECIMENTO_EMBARQUE AS DataConhecimentoEmbarque,");
            // NR_TIPO_DOCUMENTO splits NR_DECLARACAO between two columns: 1 or 2 put it in
            // NumeroDUE, 0 puts it in NumeroDI, and the other column gets ''. Example: type 0 with
            // declaration 123 gives NumeroDI 123 and NumeroDUE ''; type 3 gives '' in both.
            sql.AppendLine("    CASE");
            sql.AppendLine("        WHEN TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_TIPO_DOCUMENTO = 1 OR TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_TIPO_DOCUMENTO = 2 THEN");
            sql.AppendLine("	        TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_DECLARACAO");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ''");
            sql.AppendLine("	END AS NumeroDUE,");
            sql.AppendLine("    CASE");
            sql.AppendLine("        WHEN TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_TIPO_DOCUMENTO = 0 THEN");
            sql.AppendLine("	        TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_DECLARACAO");
            sql.AppendLine("	    ELSE");
            sql.AppendLine("	        ''");
            sql.AppendLine("	END  AS NumeroDI,");
            // DataDI is the export row's DT_CADASTRO, whatever the document type.
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_EXPORTACAO.DT_CADASTRO AS DataDI,");
            // Transport kinds 1, 3 and 4 map to 'I', 'T' and 'F'; kind 2, NULL and any other value
            // give ''.
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 1 THEN 'I'");
            sql.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 3 THEN 'T'");
            sql.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 4 THEN 'F'");
            sql.AppendLine("		ELSE ''");
            sql.AppendLine("	END AS ResponsavelTransporte,");
            // Storage responsibility is always a single space in this block.
            sql.AppendLine("	' ' AS ResponsavelArmazenagem,");
            // LocalTransporte is derived from the storage kind, not the transport kind: 1 gives
            // 'I', 3 gives 'T' and any other value gives ''.
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM = 1 THEN 'I'");
            sql.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM = 3 THEN 'T'");
            sql.AppendLine("		ELSE ''");
            sql.AppendLine("	END AS LocalTransporte");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            // The chain from branch to entity, city, state and country uses inner joins, so a note
            // is dropped if any link is missing. The export join likewise drops notes that have no
            // TBL_NOTAS_EMITIDAS_EXPORTACAO row.
            sql.AppendLine("JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_EMITIDAS.CD_FILIAL");
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sql.AppendLine("JOIN TBL_NOTAS_EMITIDAS_EXPORTACAO");
            sql.AppendLine("	ON TBL_NOTAS_EMITIDAS_EXPORTACAO.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sql.AppendLine("	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            sql.AppendLine("JOIN TBL_ENDERECO_PAIS");
            sql.AppendLine("	ON TBL_ENDERECO_PAIS.CD_PAIS = TBL_ENDERECO_ESTADOS.CD_PAIS");
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_STATUS = 2");
            // FiltroDataBlocosSiproquim supplies the date condition for the issue-date column and
            // DataInicio. Its text sits directly after AND, so it must be a complete boolean
            // expression.
            sql.AppendLine("      AND " + FiltroDataBlocosSiproquim("TBL_NOTAS_EMITIDAS.DT_EMISSAO", parametros.DataInicio));
            // Company and branch codes are formatted into the text as literals rather than passed
            // as parameters.
            sql.AppendLine(string.Format("      AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {0}", parametros.CodigoEmpresa));
            sql.AppendLine(string.Format("      AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {0}", parametros.CodigoFilial));
            // A note passes only if some item has a controlled material and a CME with transaction
            // 1 and movement 8 or 9. Notes whose controlled items all fall under other movements
            // are excluded.
            sql.AppendLine("      AND TBL_NOTAS_EMITIDAS.CD_NOTA IN (SELECT CD_NOTA ");
            sql.AppendLine("			   FROM TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("			   JOIN TBL_MATERIAIS");
            sql.AppendLine("					   ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("				JOIN TBL_CME");
            sql.AppendLine("					ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            sql.AppendLine("				WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            sql.AppendLine("					AND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA");
            sql.AppendLine("					AND TBL_MATERIAIS.X_CONTROLADO = 1");
            sql.AppendLine("					AND TBL_CME.CD_TRANSACAO = 1 -- 1 - ENTRADA / 2 - SAÍDA");
            sql.AppendLine("					AND TBL_CME.NR_MOVIMENTACAO IN (8, 9) -- 8 - IMPORTACAO / 9 - CONTA E ORDEM");
            sql.AppendLine(")");

            return sql.ToString();
        }

        #endregion

        #region Blocos TER

        /// <summary>
        /// Has the same structure as the AMZ address query, except that the first branch takes
        /// notes with storage kind 1 instead of 2; kind 3 still reads the delivery-address row.
        /// Notes of any other kind produce no row, and the IN list must not be empty.
        /// </summary>
        private string ObterSQLBlocoTEROutrasNotasEntrada(IEnumerable<int> codigosNotas)
        {
            StringBuilder sql = new StringBuilder();

            // As in the AMZ query, the five address columns switch together between delivery and
            // main fields, depending on whether DS_ENDERECO_ENTREGA holds text.
            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoArmazenamento,");
            sql.AppendLine("	ISNULL(TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoEnderecoEntrega,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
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
            sql.AppendLine("		TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            sql.AppendLine("		TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("JOIN TBL_ENTIDADES");
            // For kind 1 the storage-address code is an entity code, matched against CD_ENTIDADE.
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            sql.AppendLine("	AND TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM IN (1) -- 1 - (I)mportador");
            sql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sql.AppendLine("	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_NOTA IN (" + string.Join(", ", codigosNotas) + ")");
            sql.AppendLine("");
            // A note appears in at most one branch, since the branches require kind 1 and kind 3.
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");
            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            sql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoArmazenamento,");
            sql.AppendLine("	ISNULL(TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoEnderecoEntrega,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            sql.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_ENDERECO_ENTREGA AS Endereco,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_CEP_ENTREGA AS Cep,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_NUMERO_ENTREGA AS Numero,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_COMPLEMENTO_ENTREGA AS Complemento,");
            sql.AppendLine("	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_BAIRRO_ENTREGA AS Bairro,");
            sql.AppendLine("	TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            // For kind 3 the same note column holds a delivery-address CD_ID, while city and state
            // still come from the owning entity.
            sql.AppendLine("JOIN TBL_ENTIDADES_ENDERECO_ENTREGA");
            sql.AppendLine("	ON TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ID = TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            sql.AppendLine("	AND TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM IN (3) -- 3 - (T) Terceirizada Nacional");
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ENTIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sql.AppendLine("	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            // The codes are spliced in again here, so the sequence is read twice.
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_NOTA IN (" + string.Join(", ", codigosNotas) + ")");

            return sql.ToString();
        }

        #endregion
    }
}
