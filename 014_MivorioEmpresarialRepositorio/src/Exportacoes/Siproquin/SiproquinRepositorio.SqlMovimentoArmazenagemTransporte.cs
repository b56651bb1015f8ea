/*
 * Builds the SQL text for several Siproquim export blocks and returns it as strings; none of these
 * methods touches the database. Each method fills a StringBuilder line by line and splices the
 * caller's integer codes into IN lists with String.Join, and the MM methods also splice in the
 * company and branch from ParametrosExportacao. The MA methods return one storage address row per
 * note and choose the address source by the note's NR_ARMAZENAMENTO_SIPROQUIM code. The MM methods
 * return one row per controlled item, and ObterSQLBlocoMT returns basic data for the given
 * entities.
 */
using Dapper;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        /// <summary>
        /// Returns the storage address of purchase entry notes as one query with two UNION ALL
        /// branches. A note with storage code 7 gets its address from the entity record, and a note
        /// with code 6 gets it from a delivery-address row. A note has one code, so it matches at
        /// most one branch, and notes with any other code return no row.
        /// </summary>
        private String ObterSQLBlocoMANotasEntradas(IEnumerable<Int32> codigosNotas)
        {
            // The codes go into the text as literals, so callers must pass at least one; an empty
            // sequence leaves "IN ()", which SQL Server does not accept.
            var mA = new StringBuilder();

            // These column aliases are the result column names, and both branches must keep the
            // same names, count and order for the UNION ALL to line up.
            mA.AppendLine($"SELECT TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA AS CodigoLancamento,");
            mA.AppendLine($"	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            mA.AppendLine($"	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            // If the entity's delivery street is set, all five address parts come from its
            // delivery columns, otherwise from its main columns. For example, delivery street 'Rua
            // A' yields Cep = NR_CEP_ENTREGA, while a NULL or '' delivery street yields
            // ISNULL(NR_CEP, ''). Only the street is tested, so a delivery CEP, number, complement
            // or district can still come back NULL.
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.DS_ENDERECO_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.DS_ENDERECO, '')");
            mA.AppendLine($"	END AS Endereco,");
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.NR_CEP_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.NR_CEP, '')");
            mA.AppendLine($"	END AS Cep,");
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.NR_NUMERO_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.NR_NUMERO, '')");
            mA.AppendLine($"	END AS Numero,");
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.DS_COMPLEMENTO_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.DS_COMPLEMENTO, '')");
            mA.AppendLine($"	END AS Complemento,");
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.DS_BAIRRO_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.DS_BAIRRO, '')");
            mA.AppendLine($"	END AS Bairro,");
            // Uf and Municipio always come from the entity's own city, and Municipio is the city's
            // CD_RAIS value.
            mA.AppendLine($"		TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            mA.AppendLine($"		TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            mA.AppendLine($"FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA");
            mA.AppendLine($"JOIN TBL_ENTIDADES");
            // In this branch CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM is read as an entity code.
            mA.AppendLine($"	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            mA.AppendLine($"	AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_ARMAZENAMENTO_SIPROQUIM IN (7) -- 7 - Armazenagem Interna");
            // These are inner joins, so an entity with no city, or a city with no state, drops the
            // note from the result.
            mA.AppendLine($"JOIN TBL_ENDERECO_CIDADES");
            mA.AppendLine($"	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            mA.AppendLine($"JOIN TBL_ENDERECO_ESTADOS");
            mA.AppendLine($"	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            // Both branches filter by the same code list, which is interpolated twice.
            mA.AppendLine($"WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA IN ({String.Join(", ", codigosNotas)})");
            mA.AppendLine($"");
            // UNION ALL adds the second branch without removing duplicate rows; the two branches
            // take different storage codes, so a note does not appear in both.
            mA.AppendLine($"UNION ALL");
            mA.AppendLine($"");
            mA.AppendLine($"SELECT TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA AS CodigoLancamento,");
            mA.AppendLine($"	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            mA.AppendLine($"	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            // The delivery-address columns are taken directly here, with no fallback to the main
            // address and no ISNULL.
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_ENDERECO_ENTREGA AS Endereco,");
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_CEP_ENTREGA AS Cep,");
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_NUMERO_ENTREGA AS Numero,");
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_COMPLEMENTO_ENTREGA AS Complemento,");
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_BAIRRO_ENTREGA AS Bairro,");
            mA.AppendLine($"	TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            mA.AppendLine($"	TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            mA.AppendLine($"FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA");
            mA.AppendLine($"JOIN TBL_ENTIDADES_ENDERECO_ENTREGA");
            // Here the same CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM column is matched to
            // TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ID and not to an entity code, so its meaning
            // depends on the storage code.
            mA.AppendLine($"	ON TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ID = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            mA.AppendLine($"	AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_ARMAZENAMENTO_SIPROQUIM IN (6) -- 6 - Armazenagem Interna EXTERNA)");
            mA.AppendLine($"JOIN TBL_ENTIDADES");
            // The entity is reached through the delivery-address row, and city and state still
            // follow the entity's CD_CIDADE, not the delivery row.
            mA.AppendLine($"	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ENTIDADE");
            mA.AppendLine($"JOIN TBL_ENDERECO_CIDADES");
            mA.AppendLine($"	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            mA.AppendLine($"JOIN TBL_ENDERECO_ESTADOS");
            mA.AppendLine($"	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            mA.AppendLine($"WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA IN ({String.Join(", ", codigosNotas)})");

            return mA.ToString();
        }

        /// <summary>
        /// Returns the CPF/CNPJ, name and code of each entity whose CD_ENTIDADE is in the list. The
        /// parameter is named codigosNotas, but its values are compared with CD_ENTIDADE, so
        /// callers pass entity codes here.
        /// </summary>
        private String ObterSQLBlocoMT(IEnumerable<Int32> codigosNotas)
        {
            var mA = new StringBuilder();

            mA.AppendLine($"SELECT NR_CPFCNPJ AS CpfCnpjTransportadora,");
            mA.AppendLine($"	DS_ENTIDADE AS RazaoSocialTransportadora,");
            // CodigoTranportador is the alias exactly as spelled, so anything that reads this
            // column by name must use that spelling.
            mA.AppendLine($"	CD_ENTIDADE AS CodigoTranportador");
            mA.AppendLine($"FROM TBL_ENTIDADES");
            // Codes with no matching entity return nothing, and an empty list leaves "IN ()".
            mA.AppendLine($"WHERE CD_ENTIDADE IN ({String.Join(", ", codigosNotas)})");

            return mA.ToString();
        }

        /// <summary>
        /// Returns one row per item of issued notes whose material is controlled, limited to the
        /// company and branch in parametros and to the given note codes. A note with several such
        /// items returns several rows with the same CodigoLancamento.
        /// </summary>
        private String ObterSQLBlocoMMOutrasNotas(ParametrosExportacao parametros, IEnumerable<Int32> codigosNotas)
        {
            var mA = new StringBuilder();

            mA.AppendLine($"SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            // A material with no technical sheet row gets 'PR' plus its TPN code, or just 'PR' if
            // it has no TPN row. A material with a sheet row gets its CD_NCM, or '' when that is
            // NULL.
            mA.AppendLine($"	   CASE");
            mA.AppendLine($"	   	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NULL THEN");
            mA.AppendLine($"		    CONCAT('PR', ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, ''))");
            mA.AppendLine($"	   	    ELSE");
            mA.AppendLine($"		    ISNULL(TBL_MATERIAIS.CD_NCM, '')");
            mA.AppendLine($"	   END AS Ncm,");
            // The concentration is cast to INTEGER before VARCHAR, which drops the fractional part
            // in SQL Server. For example, 98.7 becomes 98 and then '98'. Materials with a
            // technical sheet get a single space instead.
            mA.AppendLine($"	CASE");
            mA.AppendLine($"	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            mA.AppendLine($"	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            mA.AppendLine($"	    ELSE");
            mA.AppendLine($"	        ' '");
            mA.AppendLine($"	END AS Concentracao,");
            mA.AppendLine($"	   TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            mA.AppendLine($"	   TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE AS Quantidade,");
            // Unit code 1 maps to 'L', code 2 maps to 'K', and any other value, including NULL,
            // maps to ''.
            mA.AppendLine($"       CASE");
            mA.AppendLine($"           WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            mA.AppendLine($"       	  WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            mA.AppendLine($"       	  ELSE ''");
            mA.AppendLine($"       END AS UnidadeMedida");
            mA.AppendLine($"FROM TBL_NOTAS_EMITIDAS");
            mA.AppendLine($"JOIN TBL_NOTAS_EMITIDAS_ITENS");
            mA.AppendLine($"	ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            mA.AppendLine($"JOIN TBL_MATERIAIS");
            mA.AppendLine($"	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL	");
            // Inner join: a material whose CD_UNIDADE has no unit row is left out of the result.
            mA.AppendLine($"JOIN TBL_MATERIAIS_UNIDADE");
            mA.AppendLine($"	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            mA.AppendLine($"LEFT JOIN TBL_MATERIAIS_NCM");
            mA.AppendLine($"	ON TBL_MATERIAIS_NCM.CD_NCM = TBL_MATERIAIS.CD_NCM");
            mA.AppendLine($"LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            mA.AppendLine($"	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            // Each matching technical sheet row repeats the item row, so a material with two sheet
            // rows returns its item twice.
            mA.AppendLine($"LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            mA.AppendLine($"	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            // Only materials with X_CONTROLADO = 1 are returned, so a note with no controlled
            // items returns no rows at all.
            mA.AppendLine($"WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            // Company and branch are written into the text as literal values taken from
            // parametros.
            mA.AppendLine($"      AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {parametros.CodigoEmpresa}");
            mA.AppendLine($"      AND TBL_NOTAS_EMITIDAS.CD_FILIAL =  {parametros.CodigoFilial}");
            mA.AppendLine($"      AND TBL_NOTAS_EMITIDAS.CD_NOTA IN ({String.Join(", ", codigosNotas)})");

            return mA.ToString();
        }
        /// <summary>
        /// Same projection and rules as ObterSQLBlocoMMOutrasNotas, but for purchase entry notes.
        /// The rows are keyed by CD_ENTRADA and the quantity comes from the entry note items. Keep
        /// the two methods' CASE logic in step so both blocks encode NCM, concentration and unit
        /// the same way.
        /// </summary>
        private String ObterSQLBlocoMMNotasCompra(ParametrosExportacao parametros, IEnumerable<Int32> codigosNotas)
        {
            var mA = new StringBuilder();

            mA.AppendLine($"SELECT TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA AS CodigoLancamento,");
            mA.AppendLine($"	   CASE");
            mA.AppendLine($"	   	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NULL THEN");
            mA.AppendLine($"		    CONCAT('PR', ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, ''))");
            mA.AppendLine($"	   	    ELSE");
            mA.AppendLine($"		    ISNULL(TBL_MATERIAIS.CD_NCM, '')");
            mA.AppendLine($"	   END AS Ncm,");
            mA.AppendLine($"	CASE");
            mA.AppendLine($"	    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            mA.AppendLine($"	        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            mA.AppendLine($"	    ELSE");
            mA.AppendLine($"	        ' '");
            mA.AppendLine($"	END AS Concentracao,");
            mA.AppendLine($"	   TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            // The quantity is taken from the entry item as stored, with no conversion to the unit
            // returned in UnidadeMedida.
            mA.AppendLine($"	   TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.NR_QUANTIDADE AS Quantidade,");
            mA.AppendLine($"       CASE");
            mA.AppendLine($"           WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            mA.AppendLine($"       	  WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            mA.AppendLine($"       	  ELSE ''");
            mA.AppendLine($"       END AS UnidadeMedida");
            mA.AppendLine($"FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA");
            mA.AppendLine($"JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS");
            mA.AppendLine($"	ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
            mA.AppendLine($"JOIN TBL_MATERIAIS");
            mA.AppendLine($"	ON TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL	");
            mA.AppendLine($"JOIN TBL_MATERIAIS_UNIDADE");
            mA.AppendLine($"	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            mA.AppendLine($"LEFT JOIN TBL_MATERIAIS_NCM");
            mA.AppendLine($"	ON TBL_MATERIAIS_NCM.CD_NCM = TBL_MATERIAIS.CD_NCM");
            mA.AppendLine($"LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            mA.AppendLine($"	ON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            mA.AppendLine($"LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            mA.AppendLine($"	ON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            mA.AppendLine($"WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            // The company and branch filters apply to the entry note header, not to its items.
            mA.AppendLine($"      AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA = {parametros.CodigoEmpresa}");
            mA.AppendLine($"      AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL =  {parametros.CodigoFilial}");
            mA.AppendLine($"      AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA IN ({String.Join(", ", codigosNotas)})");

            return mA.ToString();
        }

        /// <summary>
        /// Returns the storage address of issued notes with the same two-branch layout as
        /// ObterSQLBlocoMANotasEntradas, but with more storage codes. Codes 5 and 7 read the
        /// address from the entity, codes 3 and 6 read it from a delivery-address row, and notes
        /// with any other code return no row.
        /// </summary>
        private String ObterSQLBlocoMAOutrasNotas(IEnumerable<Int32> codigosNotas)
        {
            var mA = new StringBuilder();

            mA.AppendLine($"SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            mA.AppendLine($"	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            mA.AppendLine($"	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            // The fallback works the same way as for entry notes: a non-empty delivery street
            // selects all the delivery columns, and otherwise the main columns are used with NULL
            // replaced by ''.
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.DS_ENDERECO_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.DS_ENDERECO, '')");
            mA.AppendLine($"	END AS Endereco,");
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.NR_CEP_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.NR_CEP, '')");
            mA.AppendLine($"	END AS Cep,");
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.NR_NUMERO_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.NR_NUMERO, '')");
            mA.AppendLine($"	END AS Numero,");
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.DS_COMPLEMENTO_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.DS_COMPLEMENTO, '')");
            mA.AppendLine($"	END AS Complemento,");
            mA.AppendLine($"	CASE ");
            mA.AppendLine($"		WHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            mA.AppendLine($"			TBL_ENTIDADES.DS_BAIRRO_ENTREGA");
            mA.AppendLine($"		ELSE");
            mA.AppendLine($"			 ISNULL(TBL_ENTIDADES.DS_BAIRRO, '')");
            mA.AppendLine($"	END AS Bairro,");
            mA.AppendLine($"		TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            mA.AppendLine($"		TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            mA.AppendLine($"FROM TBL_NOTAS_EMITIDAS");
            mA.AppendLine($"JOIN TBL_ENTIDADES");
            mA.AppendLine($"	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            // Changing this code list also changes which notes reach the second branch; the two
            // lists must stay disjoint, or a note will return two address rows.
            mA.AppendLine($"	AND TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM IN (5, 7) -- 5 - (F)FORNECEDOR / 7 - ARMAZENAGEM INTERNA");
            mA.AppendLine($"JOIN TBL_ENDERECO_CIDADES");
            mA.AppendLine($"	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            mA.AppendLine($"JOIN TBL_ENDERECO_ESTADOS");
            mA.AppendLine($"	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            mA.AppendLine($"WHERE TBL_NOTAS_EMITIDAS.CD_NOTA IN ({String.Join(", ", codigosNotas)})");
            mA.AppendLine($"");
            // Both branches return the same eleven columns in the same order, which UNION ALL
            // needs.
            mA.AppendLine($"UNION ALL");
            mA.AppendLine($"");
            mA.AppendLine($"SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            mA.AppendLine($"	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            mA.AppendLine($"	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_ENDERECO_ENTREGA AS Endereco,");
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_CEP_ENTREGA AS Cep,");
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.NR_NUMERO_ENTREGA AS Numero,");
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_COMPLEMENTO_ENTREGA AS Complemento,");
            mA.AppendLine($"	TBL_ENTIDADES_ENDERECO_ENTREGA.DS_BAIRRO_ENTREGA AS Bairro,");
            mA.AppendLine($"	TBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            mA.AppendLine($"	TBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            mA.AppendLine($"FROM TBL_NOTAS_EMITIDAS");
            mA.AppendLine($"JOIN TBL_ENTIDADES_ENDERECO_ENTREGA");
            mA.AppendLine($"	ON TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ID = TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            // For codes 3 and 6, the storage column holds a delivery-address CD_ID and not an
            // entity code.
            mA.AppendLine($"	AND TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM IN (3, 6) -- 3 - (T) TERCEIRIZADA NACIONAL / 6 - (ARMAZENAGEM EXTERNA)");
            mA.AppendLine($"JOIN TBL_ENTIDADES");
            mA.AppendLine($"	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ENTIDADE");
            mA.AppendLine($"JOIN TBL_ENDERECO_CIDADES");
            mA.AppendLine($"	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            mA.AppendLine($"JOIN TBL_ENDERECO_ESTADOS");
            mA.AppendLine($"	ON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            // Returns the text with no trailing line break, unlike the other methods, which end on
            // AppendLine; this only matters if a caller appends more SQL to it.
            mA.AppendLine($"WHERE TBL_NOTAS_EMITIDAS.CD_NOTA IN ({String.Join(", ", codigosNotas)})");
            return mA.ToString();
        }
    }
}
