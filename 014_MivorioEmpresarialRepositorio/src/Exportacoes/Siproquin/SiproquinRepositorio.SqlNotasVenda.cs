/*
 * Builds the SQL text for the Siproquin export blocks of sales notes and other outgoing notes.
 * Each private method appends a fixed SELECT to its own StringBuilder, writes the filter values
 * straight into the text and returns the string without running it. The MM, MA and NF methods take
 * the same list of note launch codes and restrict TBL_NOTAS_FATURAMENTO by it. For one set of
 * notes, CodigoLancamento is therefore the common key that links their products, addresses,
 * headers and items. The MVI method instead selects TBL_NOTAS_EMITIDAS by company, branch, status
 * and a date filter taken from parametros. The methods read no fields of the class, so they can be
 * called in any order.
 */
using Dapper;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        #region Bloco MM - Notas de venda
        /// <summary>
        /// Obter SQL Bloco MM - Notas de venda
        /// -- este bloco traz os produtos controlados que estão nas NOTAS de VENDA informadas
        /// </summary>
        /// <param name="parametros">Objeto contendo parâmetros para filtro</param>
        /// <param name="codigosNotas">Lista de códigos de notas</param>
        private string ObterSQLBlocoMMNotasVenda(ParametrosExportacao parametros, IEnumerable<int> codigosNotas)
        {
            // Each row is one item of a listed note whose material is controlled. The joins to
            // items, materials and units are inner, so an item lacking any of those rows is
            // dropped. The NCM, TPN and technical-sheet joins are LEFT, so a missing match only
            // leaves NULL columns for the CASEs below.
            var sbSql = new StringBuilder();
            sbSql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            // Ncm depends on whether the material has a technical-sheet row. Without one, it is
            // 'PR' followed by the TPN code: TPN '0123' gives 'PR0123', and a NULL TPN gives just
            // 'PR'. With one, it is the material's NCM, or '' when that is NULL.
            sbSql.AppendLine("\t   CASE");
            sbSql.AppendLine("\t   \t    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL_FICHA_TECNICA IS NULL THEN");
            sbSql.AppendLine("\t   \t\t    CONCAT('PR', ISNULL(TBL_MATERIAIS_NCM_TPN.NR_CODIGO_TPN, ''))");
            sbSql.AppendLine("\t   \t    ELSE");
            sbSql.AppendLine("\t   \t\t    ISNULL(TBL_MATERIAIS.CD_NCM, '')");
            sbSql.AppendLine("\t   END AS Ncm,");
            // Concentration is reported only for materials with no technical-sheet row.
            // NR_CONCENTRACAO is cast to INTEGER, which truncates, so 98.7 becomes 98 and then the
            // text '98'. Materials with a sheet row get a single space instead.
            sbSql.AppendLine("\tCASE");
            sbSql.AppendLine("\t    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            sbSql.AppendLine("\t        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            sbSql.AppendLine("\t    ELSE");
            sbSql.AppendLine("\t        ' '");
            sbSql.AppendLine("\tEND AS Concentracao,");
            sbSql.AppendLine("\t   TBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sbSql.AppendLine("\t   TBL_NOTAS_FATURAMENTO_ITENS.NR_QUANTIDADE AS Quantidade,");
            // Unit code 1 maps to 'L', 2 to 'K', and any other value, including NULL, to an empty
            // string.
            sbSql.AppendLine("       CASE");
            sbSql.AppendLine("           WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            sbSql.AppendLine("       \t  WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            sbSql.AppendLine("       \t  ELSE ''");
            sbSql.AppendLine("       END AS UnidadeMedida");
            sbSql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sbSql.AppendLine("JOIN TBL_NOTAS_FATURAMENTO_ITENS");
            sbSql.AppendLine("\tON TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sbSql.AppendLine("JOIN TBL_MATERIAIS");
            sbSql.AppendLine("\tON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL\t");
            sbSql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            sbSql.AppendLine("\tON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sbSql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM");
            sbSql.AppendLine("\tON TBL_MATERIAIS_NCM.CD_NCM = TBL_MATERIAIS.CD_NCM");
            sbSql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM_TPN");
            sbSql.AppendLine("\tON TBL_MATERIAIS_NCM_TPN.CD_TPN = TBL_MATERIAIS.CD_TPN");
            // This join matches on CD_MATERIAL alone, so a material with several technical-sheet
            // rows appears once per row.
            sbSql.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sbSql.AppendLine("\tON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sbSql.AppendLine("WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            // Company and branch codes are written into the text as literals. Listed notes that
            // belong to another company or branch are therefore dropped here, while the MA and NF
            // blocks filter only by code.
            sbSql.AppendLine($"      AND TBL_NOTAS_FATURAMENTO.CD_EMPRESA = {parametros.CodigoEmpresa}");
            sbSql.AppendLine($"      AND TBL_NOTAS_FATURAMENTO.CD_FILIAL =  {parametros.CodigoFilial}");
            // codigosNotas must hold at least one code, because String.Join on an empty sequence
            // yields 'IN ()', which SQL Server rejects. The codes 10, 11 and 12 become 'IN (10,
            // 11, 12)'.
            sbSql.AppendLine($"      AND TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO IN ({String.Join(", ", codigosNotas)})");

            return sbSql.ToString();
        }

        #endregion

        #region Bloco MA - Notas de venda
        /// <summary>
        /// Obter SQL Bloco MA - Notas de venda
        /// </summary>		
        /// <param name="codigosNotas">Lista de códigos de notas</param>
        private string ObterSQLBlocoMANotasVendas(IEnumerable<int> codigosNotas)
        {
            // Two SELECTs are combined by UNION ALL, which matches columns by position, so a
            // column added to one branch must be added at the same place in the other.
            // NR_ARMAZENAMENTO_SIPROQUIM picks the branch: 5 uses the first and 3 the second.
            // Notes with any other value return no rows, since the test sits in an inner join's ON
            // clause.
            var sbSql = new StringBuilder();
            sbSql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            sbSql.AppendLine("\tTBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            sbSql.AppendLine("\tTBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            sbSql.AppendLine("\tCASE ");
            // All five address CASEs test DS_ENDERECO_ENTREGA only. If it is non-empty, CEP,
            // number, complement and district come from the delivery columns even when those are
            // NULL. If it is NULL or '', every field falls back to the main address, with NULL
            // replaced by ''.
            sbSql.AppendLine("\t\tWHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sbSql.AppendLine("\t\t\tTBL_ENTIDADES.DS_ENDERECO_ENTREGA");
            sbSql.AppendLine("\t\tELSE");
            sbSql.AppendLine("\t\t\t ISNULL(TBL_ENTIDADES.DS_ENDERECO, '')");
            sbSql.AppendLine("\tEND AS Endereco,");
            sbSql.AppendLine("\tCASE ");
            sbSql.AppendLine("\t\tWHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sbSql.AppendLine("\t\t\tTBL_ENTIDADES.NR_CEP_ENTREGA");
            sbSql.AppendLine("\t\tELSE");
            sbSql.AppendLine("\t\t\t ISNULL(TBL_ENTIDADES.NR_CEP, '')");
            sbSql.AppendLine("\tEND AS Cep,");
            sbSql.AppendLine("\tCASE ");
            sbSql.AppendLine("\t\tWHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sbSql.AppendLine("\t\t\tTBL_ENTIDADES.NR_NUMERO_ENTREGA");
            sbSql.AppendLine("\t\tELSE");
            sbSql.AppendLine("\t\t\t ISNULL(TBL_ENTIDADES.NR_NUMERO, '')");
            sbSql.AppendLine("\tEND AS Numero,");
            sbSql.AppendLine("\tCASE ");
            sbSql.AppendLine("\t\tWHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sbSql.AppendLine("\t\t\tTBL_ENTIDADES.DS_COMPLEMENTO_ENTREGA");
            sbSql.AppendLine("\t\tELSE");
            sbSql.AppendLine("\t\t\t ISNULL(TBL_ENTIDADES.DS_COMPLEMENTO, '')");
            sbSql.AppendLine("\tEND AS Complemento,");
            sbSql.AppendLine("\tCASE ");
            sbSql.AppendLine("\t\tWHEN ISNULL(TBL_ENTIDADES.DS_ENDERECO_ENTREGA, '') <> '' THEN");
            sbSql.AppendLine("\t\t\tTBL_ENTIDADES.DS_BAIRRO_ENTREGA");
            sbSql.AppendLine("\t\tELSE");
            sbSql.AppendLine("\t\t\t ISNULL(TBL_ENTIDADES.DS_BAIRRO, '')");
            sbSql.AppendLine("\tEND AS Bairro,");
            // State and city come from the entity's CD_CIDADE, whichever address was chosen above.
            sbSql.AppendLine("\t\tTBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            sbSql.AppendLine("\t\tTBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            sbSql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sbSql.AppendLine("JOIN TBL_ENTIDADES");
            // In this branch CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM is matched against an entity
            // code. In the second branch the same column is matched against a delivery-address
            // CD_ID.
            sbSql.AppendLine("\tON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            sbSql.AppendLine("\tAND TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM IN (5) -- 5 - (F)FORNECEDOR");
            sbSql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sbSql.AppendLine("\tON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sbSql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sbSql.AppendLine("\tON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            sbSql.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO  IN ({String.Join(", ", codigosNotas) })");
            sbSql.AppendLine("");
            sbSql.AppendLine("UNION ALL");
            sbSql.AppendLine("");
            sbSql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            sbSql.AppendLine("\tTBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            sbSql.AppendLine("\tTBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            // These fields are taken directly from the delivery-address row with no ISNULL, so
            // NULLs pass through, unlike the fallback in the first branch.
            sbSql.AppendLine("\tTBL_ENTIDADES_ENDERECO_ENTREGA.DS_ENDERECO_ENTREGA AS Endereco,");
            sbSql.AppendLine("\tTBL_ENTIDADES_ENDERECO_ENTREGA.NR_CEP_ENTREGA AS Cep,");
            sbSql.AppendLine("\tTBL_ENTIDADES_ENDERECO_ENTREGA.NR_NUMERO_ENTREGA AS Numero,");
            sbSql.AppendLine("\tTBL_ENTIDADES_ENDERECO_ENTREGA.DS_COMPLEMENTO_ENTREGA AS Complemento,");
            sbSql.AppendLine("\tTBL_ENTIDADES_ENDERECO_ENTREGA.DS_BAIRRO_ENTREGA AS Bairro,");
            sbSql.AppendLine("\tTBL_ENDERECO_ESTADOS.DS_UF AS Uf,");
            sbSql.AppendLine("\tTBL_ENDERECO_CIDADES.CD_RAIS AS Municipio");
            sbSql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sbSql.AppendLine("JOIN TBL_ENTIDADES_ENDERECO_ENTREGA");
            sbSql.AppendLine("\tON TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ID = TBL_NOTAS_FATURAMENTO.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM");
            sbSql.AppendLine("\tAND TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM IN (3) -- 3 - (T) TERCEIRIZADA NACIONAL)");
            sbSql.AppendLine("JOIN TBL_ENTIDADES");
            // The entity is reached through the delivery-address row, and Uf and Municipio again
            // follow that entity's own CD_CIDADE.
            sbSql.AppendLine("\tON TBL_ENTIDADES.CD_ENTIDADE = TBL_ENTIDADES_ENDERECO_ENTREGA.CD_ENTIDADE");
            sbSql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sbSql.AppendLine("\tON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sbSql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sbSql.AppendLine("\tON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            sbSql.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO  IN ({String.Join(", ", codigosNotas) })");

            return sbSql.ToString();
        }
        #endregion //Bloco MA - Notas de venda

        #region Bloco NF - NF Nota de Venda
        #region ObterSQLBlocoNotaFiscalNFNotaVenda
        /// <summary>
        /// Método que retorna um select trazendo os Itens da Nota Fiscal NF Nota de Venda
        /// </summary>
        /// <param name="codigosNotas">Lista de códigos de nota</param>
        /// <returns>Script do select para trazer os Itens da Nota Fiscal NF Nota de Venda</returns>
        private string ObterSQLBlocoNotaFiscalNFNotaVenda(IEnumerable<int> codigosNotas)
        {
            var sbSql = new StringBuilder();

            // Returns one header row per listed note with its number and issue date. No
            // controlled-material filter is applied here, so a note is returned even if none of
            // its items is controlled.
            sbSql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            // Operacao is 'E' when the CME joined to the note's item has CD_TRANSACAO 1, and 'S'
            // for any other value. TOP 1 keeps the subquery to a single value per note. A note
            // with no item joined to a CME row gets NULL.
            sbSql.AppendLine("    (SELECT TOP 1 ");
            sbSql.AppendLine("        CASE ");
            sbSql.AppendLine("            WHEN TBL_CME.CD_TRANSACAO = 1 THEN 'E'");
            sbSql.AppendLine("            ELSE 'S'");
            sbSql.AppendLine("        END");
            sbSql.AppendLine("    FROM TBL_MATERIAIS");
            sbSql.AppendLine("    JOIN TBL_NOTAS_FATURAMENTO_ITENS");
            sbSql.AppendLine("         ON TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sbSql.AppendLine("         AND TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sbSql.AppendLine("    JOIN TBL_CME");
            sbSql.AppendLine("         ON TBL_CME.CD_CME = TBL_NOTAS_FATURAMENTO_ITENS.CD_CME");
            sbSql.AppendLine("    WHERE TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO) AS Operacao,");
            sbSql.AppendLine("    TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            sbSql.AppendLine("    TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO AS NumeroNf,");
            sbSql.AppendLine("    TBL_NOTAS_FATURAMENTO.DT_EMISSAO AS DataNF");
            sbSql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sbSql.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO IN ({String.Join(", ", codigosNotas)})");

            return sbSql.ToString();
        }
        #endregion //ObterSQLBlocoNotaFiscalNFNotaVenda

        #region ObterSQLItensNotaFiscalNFNotaVenda
        /// <summary>
        /// Método que retorna um select trazendo os Itens da Nota Fiscal  NF Nota de Venda
        /// </summary>
        /// <param name="codigosNotas">Lista de códigos de notas</param>
        /// <returns>Script do select para trazer os Itens da Nota Fiscal de NF Nota de Venda</returns>
        private string ObterSQLItensNotaFiscalNFNotaVenda(IEnumerable<int> codigosNotas)
        {
            // 939 is only the builder's starting capacity, and the StringBuilder grows if the text
            // is longer, so the number does not limit the query.
            var sbSql = new StringBuilder(939);

            sbSql.AppendLine("SELECT TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO AS CodigoLancamento,");
            // Unlike the MM block, Ncm here is the material's NCM, or '' when it is NULL, with no
            // 'PR' prefix and no technical-sheet test.
            sbSql.AppendLine("\tISNULL(TBL_MATERIAIS.CD_NCM, '') AS Ncm\t,");
            sbSql.AppendLine("");
            // Same concentration rule as the MM block: without a technical-sheet row the value is
            // truncated to an integer and turned into text, otherwise it is a single space.
            sbSql.AppendLine("\tCASE");
            sbSql.AppendLine("\t    WHEN TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL IS NULL THEN");
            sbSql.AppendLine("\t        CAST(CAST(TBL_MATERIAIS.NR_CONCENTRACAO AS INTEGER) AS VARCHAR)");
            sbSql.AppendLine("\t    ELSE");
            sbSql.AppendLine("\t        ' '");
            sbSql.AppendLine("\tEND AS Concentracao,");
            sbSql.AppendLine("");
            sbSql.AppendLine("\tTBL_MATERIAIS.NR_DENSIDADE AS Densidade,");
            sbSql.AppendLine("\tTBL_NOTAS_FATURAMENTO_ITENS.NR_QUANTIDADE AS Quantidade,");
            sbSql.AppendLine("    CASE");
            sbSql.AppendLine("        WHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 1 THEN 'L'");
            sbSql.AppendLine("    \tWHEN TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_SIPROQUIM = 2 THEN 'K'");
            sbSql.AppendLine("    \tELSE ''");
            sbSql.AppendLine("    END AS UnidadeMedida");
            // Only items whose material is flagged as controlled are returned. Other items on the
            // listed invoices do not appear.
            sbSql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_ITENS");
            sbSql.AppendLine("JOIN TBL_MATERIAIS");
            sbSql.AppendLine("\tON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            sbSql.AppendLine("LEFT JOIN TBL_MATERIAIS_FICHA_TECNICA");
            sbSql.AppendLine("\tON TBL_MATERIAIS_FICHA_TECNICA.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            // The unit join is inner, so items whose material unit has no TBL_MATERIAIS_UNIDADE
            // row are left out. No company or branch filter is applied, only the code list.
            sbSql.AppendLine("JOIN TBL_MATERIAIS_UNIDADE");
            sbSql.AppendLine("\tON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sbSql.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO IN ({String.Join(", ", codigosNotas)})");
            sbSql.AppendLine("      AND TBL_MATERIAIS.X_CONTROLADO = 1");

            return sbSql.ToString();
        }
        #endregion
        #endregion //Bloco NF - NF Nota de Venda

        #region Bloco MVI - Outras Saidas
        /// <summary>
        /// Obter SQL  Bloco MVI - Outras Saidas
        /// </summary>
        /// <param name="parametros">Objeto contendo parâmetros para filtro</param>
        private string ObterSQLBlocoMviOutrasNotasSaida(ParametrosExportacao parametros)
        {
            // Selects issued notes with CD_STATUS 2 that pass the date filter, belong to the given
            // company and branch and are returned by the IN subquery at the end. The joins to the
            // branch, its entity, the export record and the city, state and country chain are
            // inner, so a note missing any of those rows is not returned.
            var sbSql = new StringBuilder();
            sbSql.AppendLine("SELECT TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            // NULL transporter, storage and address codes come back as 0 instead of NULL.
            sbSql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.CD_TRANSPORTADOR, 0) AS CodigoTransportador,");
            sbSql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoArmazenamento,");
            sbSql.AppendLine("    ISNULL(TBL_NOTAS_EMITIDAS.CD_ENDERECO_ARMAZENAMENTO_SIPROQUIM, 0) AS CodigoEnderecoEntrega,");
            // Operacao comes from the CME of one item. With CD_TRANSACAO 1, movement 8 gives 'I'
            // and 9 gives 'C'. With any other transaction, 9 gives 'E' and 10 gives 'C'. Every
            // other movement gives ''. For example, transaction 2 with movement 10 yields 'C'.
            sbSql.AppendLine("\t(SELECT TOP 1");
            sbSql.AppendLine("\t\tCASE");
            sbSql.AppendLine("\t\tWHEN TBL_CME.CD_TRANSACAO = 1 THEN -- 'ENTRADA'");
            sbSql.AppendLine("\t\t\tCASE");
            sbSql.AppendLine("\t\t\t\tWHEN TBL_CME.NR_MOVIMENTACAO = 8 THEN 'I'");
            sbSql.AppendLine("\t\t\t\tWHEN TBL_CME.NR_MOVIMENTACAO = 9 THEN 'C'");
            sbSql.AppendLine("\t\t\t\tELSE ''");
            sbSql.AppendLine("\t\t\tEND");
            sbSql.AppendLine("\t\tELSE");
            sbSql.AppendLine("\t\t\tCASE");
            sbSql.AppendLine("\t\t\t\t");
            sbSql.AppendLine("\t\t\t\tWHEN TBL_CME.NR_MOVIMENTACAO = 9 THEN 'E'");
            sbSql.AppendLine("\t\t\t\tWHEN TBL_CME.NR_MOVIMENTACAO = 10 THEN 'C'");
            sbSql.AppendLine("\t\t\t\tELSE ''");
            sbSql.AppendLine("\t\t\tEND");
            sbSql.AppendLine("\t\tEND");
            sbSql.AppendLine("\t FROM TBL_MATERIAIS");
            sbSql.AppendLine("\t JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sbSql.AppendLine("\t \tON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sbSql.AppendLine("\t\tAND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sbSql.AppendLine("\t JOIN TBL_CME");
            sbSql.AppendLine("\t \tON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            sbSql.AppendLine("\t WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA) AS Operacao,");
            // Country and RazaoSocial are reached through TBL_EMPRESAS_FILIAIS, then
            // TBL_ENTIDADES, then city, state and country, so they belong to the branch's entity.
            // A country with a NULL CD_PAIS_POLICIA_FEDERAL gives 0.
            sbSql.AppendLine("\tISNULL(TBL_ENDERECO_PAIS.CD_PAIS_POLICIA_FEDERAL, 0) AS IdPaisAdquirente,");
            sbSql.AppendLine("\tTBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            sbSql.AppendLine("\tTBL_NOTAS_EMITIDAS_EXPORTACAO.NR_REGISTRO_EXPORTACAO AS NumeroLI,");
            sbSql.AppendLine("\tTBL_NOTAS_EMITIDAS_EXPORTACAO.DT_REGISTRO_EXPORTACAO AS DataRestricaoEmbarque,");
            sbSql.AppendLine("\tTBL_NOTAS_EMITIDAS_EXPORTACAO.DT_CONHECIMENTO_EMBARQUE AS DataConhecimentoEmbarque,");
            // NR_TIPO_DOCUMENTO decides where NR_DECLARACAO goes. Types 1 or 2 fill NumeroDUE and
            // type 0 fills NumeroDI, with the other column set to ''. Any other type leaves both
            // ''. For example, type 0 with declaration 'X' gives NumeroDI 'X' and NumeroDUE ''.
            sbSql.AppendLine("    CASE");
            sbSql.AppendLine("        WHEN TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_TIPO_DOCUMENTO = 1 OR TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_TIPO_DOCUMENTO = 2 THEN");
            sbSql.AppendLine("\t        TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_DECLARACAO");
            sbSql.AppendLine("\t    ELSE");
            sbSql.AppendLine("\t        ''");
            sbSql.AppendLine("\tEND AS NumeroDUE,");
            sbSql.AppendLine("    CASE");
            sbSql.AppendLine("        WHEN TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_TIPO_DOCUMENTO = 0 THEN");
            sbSql.AppendLine("\t        TBL_NOTAS_EMITIDAS_EXPORTACAO.NR_DECLARACAO");
            sbSql.AppendLine("\t    ELSE");
            sbSql.AppendLine("\t        ''");
            sbSql.AppendLine("\tEND  AS NumeroDI,");
            sbSql.AppendLine("\tTBL_NOTAS_EMITIDAS_EXPORTACAO.DT_CADASTRO AS DataDI,");
            // Transport code 3 maps to 'T' and 6 to 'A'. Storage code 2 below maps to 'E' and 3 to
            // 'T'. Any other value, including NULL, gives ''.
            sbSql.AppendLine("\tCASE ");
            sbSql.AppendLine("\t\tWHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 3 THEN 'T'");
            sbSql.AppendLine("\t\tWHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 6 THEN 'A'");
            sbSql.AppendLine("\t\tELSE ''");
            sbSql.AppendLine("\tEND AS ResponsavelTransporte,");
            sbSql.AppendLine("\tCASE ");
            sbSql.AppendLine("\t\tWHEN TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM = 2 THEN 'E'");
            sbSql.AppendLine("\t\tWHEN TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM = 3 THEN 'T'");
            sbSql.AppendLine("\t\tELSE ''");
            sbSql.AppendLine("\tEND AS ResponsavelArmazenagem,");
            // LocalTransporte is a constant single space on every row.
            sbSql.AppendLine("\t' ' AS LocalTransporte");
            sbSql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sbSql.AppendLine("JOIN TBL_EMPRESAS_FILIAIS");
            sbSql.AppendLine("\tON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_EMITIDAS.CD_FILIAL");
            sbSql.AppendLine("JOIN TBL_ENTIDADES");
            sbSql.AppendLine("\tON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sbSql.AppendLine("JOIN TBL_NOTAS_EMITIDAS_EXPORTACAO");
            sbSql.AppendLine("\tON TBL_NOTAS_EMITIDAS_EXPORTACAO.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sbSql.AppendLine("JOIN TBL_ENDERECO_CIDADES");
            sbSql.AppendLine("\tON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sbSql.AppendLine("JOIN TBL_ENDERECO_ESTADOS");
            sbSql.AppendLine("\tON TBL_ENDERECO_ESTADOS.CD_ESTADO = TBL_ENDERECO_CIDADES.CD_ESTADO");
            sbSql.AppendLine("JOIN TBL_ENDERECO_PAIS");
            sbSql.AppendLine("\tON TBL_ENDERECO_PAIS.CD_PAIS = TBL_ENDERECO_ESTADOS.CD_PAIS");
            sbSql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_STATUS = 2");
            // FiltroDataBlocosSiproquim builds the date condition from the column name and
            // parametros.DataInicio, and its text is inserted as is. Only DataInicio is passed to
            // it.
            sbSql.AppendLine($"      AND {FiltroDataBlocosSiproquim("TBL_NOTAS_EMITIDAS.DT_EMISSAO", parametros.DataInicio)}");
            sbSql.AppendLine($"      AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {parametros.CodigoEmpresa}");
            sbSql.AppendLine($"      AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {parametros.CodigoFilial}");
            // The subquery selects notes that have a controlled item whose CME has CD_TRANSACAO 2
            // and movement 9 or 10. Outgoing notes without such an item are not exported in this
            // block.
            sbSql.AppendLine("      AND TBL_NOTAS_EMITIDAS.CD_NOTA IN (SELECT CD_NOTA ");
            sbSql.AppendLine("\t\t\t   FROM TBL_NOTAS_EMITIDAS_ITENS");
            sbSql.AppendLine("\t\t\t   JOIN TBL_MATERIAIS");
            sbSql.AppendLine("\t\t\t\t   ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sbSql.AppendLine("\t\t\t\tJOIN TBL_CME");
            sbSql.AppendLine("\t\t\t\t\tON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            sbSql.AppendLine("\t\t\t\tWHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            sbSql.AppendLine("\t\t\t\t\tAND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA");
            sbSql.AppendLine("\t\t\t\t\tAND TBL_MATERIAIS.X_CONTROLADO = 1");
            sbSql.AppendLine("\t\t\t\t\tAND TBL_CME.CD_TRANSACAO = 2 -- 1 - ENTRADA / 2 - SAÍDA");
            sbSql.AppendLine("\t\t\t\t\tAND TBL_CME.NR_MOVIMENTACAO IN (9, 10) -- 9 - EXPORTAÇÃO / 10 - CONTA E ORDEM");
            sbSql.AppendLine(")");
            return sbSql.ToString();
        }
        #endregion

    }
}
