/*
 * Builds three T-SQL SELECT texts that list invoice headers for a reporting period. Two queries
 * read issued notes (TBL_NOTAS_EMITIDAS) and one reads purchase entries
 * (TBL_COMPRAS_NOTAFISCAL_ENTRADA), and a header is kept only when at least one of its items has a
 * material with X_CONTROLADO = 1 and a CME row of the wanted transaction. Each query turns numeric
 * codes into letter codes for direction, operation, transport and storage, and adds the date
 * condition returned by FiltroDataBlocosSiproquim. The methods share no state: each reads only its
 * ParametrosExportacao and returns a string that the caller must run.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using System.Data.SqlClient;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        /// <summary>
        /// Selects issued notes holding a controlled item with an outgoing CME (transaction 2),
        /// leaving out movement numbers 0, 9 and 10.
        /// </summary>
        private string ObterSQLBlocoMvnOutrasNotasSaida(ParametrosExportacao parametros)
        {

            StringBuilder SQL = new StringBuilder();

            // FluxoMovimentacao is a correlated subquery over this note's items. It gives 'E' when
            // CD_TRANSACAO is 1 and 'S' for any other value, and it gives NULL when no item joins
            // to both a material and a CME row. TOP 1 has no ORDER BY, so when items carry
            // different CMEs the query does not fix which item decides.
            SQL.AppendLine("SELECT (SELECT TOP 1 ");
            SQL.AppendLine("			CASE ");
            SQL.AppendLine("				WHEN TBL_CME.CD_TRANSACAO = 1 THEN 'E'"); // 1 - ENTRADA / 2 - SAÍDA
            SQL.AppendLine("				ELSE 'S'");
            SQL.AppendLine("			END");
            SQL.AppendLine("	    FROM TBL_MATERIAIS");
            SQL.AppendLine("	    JOIN TBL_NOTAS_EMITIDAS_ITENS");
            SQL.AppendLine("	 	    ON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            SQL.AppendLine("		    AND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            SQL.AppendLine("	    JOIN TBL_CME");
            SQL.AppendLine("	 	    ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            SQL.AppendLine("	    WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA) AS FluxoMovimentacao,");
            // Only the issued-note queries return Origem, so their result set has one more column
            // than the purchase query's.
            SQL.AppendLine("    TBL_NOTAS_EMITIDAS.CD_ORIGEM_DADOS AS Origem,");
            SQL.AppendLine("    TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            SQL.AppendLine("    TBL_NOTAS_EMITIDAS.CD_TRANSPORTADOR AS CodigoTranportador,");
            // Operacao joins a direction letter to a movement letter. For example, transaction 1
            // with movement 6 gives 'EI', and transaction 2 with movement 3 gives 'SA'. Entry
            // movement 8, and any number that is not listed, gives ''; with no joined item the
            // result is NULL.
            SQL.AppendLine("	(SELECT TOP 1");
            SQL.AppendLine("		CASE");
            SQL.AppendLine("		WHEN TBL_CME.CD_TRANSACAO = 1 THEN -- 'ENTRADA'");
            SQL.AppendLine("			CASE"); //  (1)Compra (2)Transferência (3)Devolução (4)Amortização (5)Produção (6)Importação (7)Re-Industrialização (8)Venda
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 1 THEN 'EC'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 2 THEN 'ET'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 3 THEN 'ED'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 4 THEN 'EA'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 5 THEN 'EP'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 6 THEN 'EI'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 7 THEN 'ER'");
            SQL.AppendLine("				ELSE ''");
            SQL.AppendLine("			END");
            // This branch covers every CD_TRANSACAO other than 1, so a NULL or unexpected
            // transaction is read as an exit.
            SQL.AppendLine("		ELSE"); //  (1)Venda (2)Transferência (3)Devolução (4)Importação (5)Doação (6)Re-Industrialização (7)Produção (8)Outros
            SQL.AppendLine("			CASE");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 1 THEN 'SV'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 2 THEN 'ST'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 3 THEN 'SA'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 4 THEN 'SI'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 5 THEN 'SD'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 6 THEN 'SR'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 7 THEN 'SP'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 8 THEN 'SO'");
            SQL.AppendLine("				ELSE ''");
            SQL.AppendLine("			END");
            SQL.AppendLine("		END");
            SQL.AppendLine("	 FROM TBL_MATERIAIS");
            SQL.AppendLine("	 JOIN TBL_NOTAS_EMITIDAS_ITENS");
            SQL.AppendLine("	 	ON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            SQL.AppendLine("		AND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            SQL.AppendLine("	 JOIN TBL_CME");
            SQL.AppendLine("	 	ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            // The WHERE here compares the item column with itself and filters nothing. Only the ON
            // condition that matches TBL_NOTAS_EMITIDAS.CD_NOTA ties this subquery to the current
            // note, and without it the subquery would read items of any note.
            SQL.AppendLine("	 WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA) AS Operacao,");
            SQL.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            SQL.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            SQL.AppendLine("	TBL_NOTAS_EMITIDAS.NR_DOCUMENTO AS NumeroNf,");
            SQL.AppendLine("	TBL_NOTAS_EMITIDAS.DT_EMISSAO AS DataEmissaoNF,");
            // Only codes 3, 7 and 8 produce a letter, so 8 becomes 'F'. Codes 1, 2 and 4, and
            // NULL, all become ''.
            SQL.AppendLine("	CASE "); // 1-Emitente / 2-Remetente / 3-Terceiros (4-Destinatario) / 7-N/A(Dispensado Frete) / 8-Destinatario
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 3 THEN 'T'");
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 7 THEN 'A'");
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 8 THEN 'F'");
            SQL.AppendLine("		ELSE ''");
            SQL.AppendLine("	END AS ResponsavelTransporte,");
            // Only storage codes 3 ('T') and 5 ('F') produce a letter; every other code and NULL
            // become ''.
            SQL.AppendLine("	CASE "); // 1-Emitente / 2-Terceiro / 3-Declarante / 4-Outros / 5-Fornecedor / 6-N/A / 7-Não Informado
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM = 3 THEN 'T'");
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM = 5 THEN 'F'");
            SQL.AppendLine("		ELSE ''");
            SQL.AppendLine("	END AS Armazenagem");
            // An inner join on CD_ENTIDADE gives one row per note header, and a note whose entity
            // row is missing drops out of the result.
            SQL.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            SQL.AppendLine("JOIN TBL_ENTIDADES");
            SQL.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            // Only headers with CD_STATUS 2 are taken.
            SQL.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_STATUS = 2");
            // The returned text is placed straight after AND, so it must be a complete boolean
            // condition. The column name is passed as text and must name a column of the table in
            // FROM.
            SQL.AppendLine("      AND " + this.FiltroDataBlocosSiproquim(nomeCampo: "TBL_NOTAS_EMITIDAS.DT_EMISSAO", data: parametros.DataInicio));
            // Company and branch codes are placed into the text as literals, so the finished
            // string needs no parameter bindings when it runs.
            SQL.AppendLine(string.Format("      AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {0}", parametros.CodigoEmpresa));
            SQL.AppendLine(string.Format("      AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {0}", parametros.CodigoFilial));
            // This subquery is not correlated: it collects every note code with at least one
            // controlled item whose CME has transaction 2 and an allowed movement. A note with one
            // such item qualifies even if its other items have different settings.
            SQL.AppendLine("      AND TBL_NOTAS_EMITIDAS.CD_NOTA IN (SELECT CD_NOTA ");
            SQL.AppendLine("			   FROM TBL_NOTAS_EMITIDAS_ITENS");
            SQL.AppendLine("			   JOIN TBL_MATERIAIS");
            SQL.AppendLine("				   ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            SQL.AppendLine("				JOIN TBL_CME");
            SQL.AppendLine("					ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            SQL.AppendLine("				WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            SQL.AppendLine("					AND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA");
            SQL.AppendLine("					AND TBL_MATERIAIS.X_CONTROLADO = 1");
            SQL.AppendLine("					AND TBL_CME.CD_TRANSACAO = 2 -- 1 - ENTRADA / 2 - SAÍDA");
            // When NR_MOVIMENTACAO is NULL, NOT IN evaluates to unknown, so such items never
            // qualify a note.
            SQL.AppendLine("					AND TBL_CME.NR_MOVIMENTACAO NOT IN (0, 9, 10) -- 9 - EXPORTAÇÃO / 10 - CONTA E ORDEM");
            SQL.AppendLine("					)");

            return SQL.ToString();
        }

        /// <summary>
        /// Same query as the outgoing one, except that the qualifying item must have transaction 1
        /// and the excluded movements are 0, 8 and 9.
        /// </summary>
        private string ObterSQLBlocoMvnOutrasNotasEntrada(ParametrosExportacao parametros)
        {

            StringBuilder SQL = new StringBuilder();

            // The IN filter only guarantees an entry item somewhere on the note. This subquery
            // reads any item, controlled or not, so a note that mixes entry and exit items may
            // still show 'S'.
            SQL.AppendLine("SELECT (SELECT TOP 1 ");
            SQL.AppendLine("			CASE ");
            SQL.AppendLine("				WHEN TBL_CME.CD_TRANSACAO = 1 THEN 'E'"); // 1 - ENTRADA / 2 - SAÍDA
            SQL.AppendLine("				ELSE 'S'");
            SQL.AppendLine("			END");
            SQL.AppendLine("	 FROM TBL_MATERIAIS");
            SQL.AppendLine("	 JOIN TBL_NOTAS_EMITIDAS_ITENS");
            SQL.AppendLine("	 	ON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            SQL.AppendLine("		AND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            SQL.AppendLine("	 JOIN TBL_CME");
            SQL.AppendLine("	 	ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            SQL.AppendLine("	 WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA) AS FluxoMovimentacao,");
            SQL.AppendLine("    TBL_NOTAS_EMITIDAS.CD_ORIGEM_DADOS AS Origem,");
            SQL.AppendLine("    TBL_NOTAS_EMITIDAS.CD_NOTA AS CodigoLancamento,");
            SQL.AppendLine("    TBL_NOTAS_EMITIDAS.CD_TRANSPORTADOR AS CodigoTranportador,");
            SQL.AppendLine("	(SELECT TOP 1");
            SQL.AppendLine("		CASE");
            SQL.AppendLine("		WHEN TBL_CME.CD_TRANSACAO = 1 THEN -- 'ENTRADA'");
            SQL.AppendLine("			CASE"); //  (1)Compra (2)Transferência (3)Devolução (4)Amortização (5)Produção (6)Importação (7)Re-Industrialização (8)Venda
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 1 THEN 'EC'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 2 THEN 'ET'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 3 THEN 'ED'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 4 THEN 'EA'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 5 THEN 'EP'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 6 THEN 'EI'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 7 THEN 'ER'");
            SQL.AppendLine("				ELSE ''");
            SQL.AppendLine("			END");
            SQL.AppendLine("		ELSE"); //  (1)Venda (2)Transferência (3)Devolução (4)Importação (5)Doação (6)Re-Industrialização (7)Produção (8)Outros
            SQL.AppendLine("			CASE");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 1 THEN 'SV'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 2 THEN 'ST'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 3 THEN 'SA'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 4 THEN 'SI'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 5 THEN 'SD'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 6 THEN 'SR'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 7 THEN 'SP'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 8 THEN 'SO'");
            SQL.AppendLine("				ELSE ''");
            SQL.AppendLine("			END");
            SQL.AppendLine("		END");
            SQL.AppendLine("	 FROM TBL_MATERIAIS");
            SQL.AppendLine("	 JOIN TBL_NOTAS_EMITIDAS_ITENS");
            SQL.AppendLine("	 	ON TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            SQL.AppendLine("		AND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            SQL.AppendLine("	 JOIN TBL_CME");
            SQL.AppendLine("	 	ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            SQL.AppendLine("	 WHERE TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA) AS Operacao,");
            SQL.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            SQL.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            SQL.AppendLine("	TBL_NOTAS_EMITIDAS.NR_DOCUMENTO AS NumeroNf,");
            SQL.AppendLine("	TBL_NOTAS_EMITIDAS.DT_EMISSAO AS DataEmissaoNF,");
            SQL.AppendLine("	CASE "); // 1-Emitente / 2-Remetente / 3-Terceiros (4-Destinatario) / 7-N/A(Dispensado Frete) / 8-Destinatario
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 3 THEN 'T'");
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 7 THEN 'A'");
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_TRANSPORTE_SIPROQUIM = 8 THEN 'F'");
            SQL.AppendLine("		ELSE ''");
            SQL.AppendLine("	END AS ResponsavelTransporte,");
            SQL.AppendLine("	CASE "); // 1-Emitente / 2-Terceiro / 3-Declarante / 4-Outros / 5-Fornecedor / 6-N/A / 7-Não Informado
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM = 3 THEN 'T'");
            SQL.AppendLine("		WHEN TBL_NOTAS_EMITIDAS.NR_ARMAZENAMENTO_SIPROQUIM = 5 THEN 'F'");
            SQL.AppendLine("		ELSE ''");
            SQL.AppendLine("	END AS Armazenagem");
            SQL.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            SQL.AppendLine("JOIN TBL_ENTIDADES");
            SQL.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            // Status, date, company and branch filters are the same as in the outgoing query, so
            // the two result sets differ only through the item filter below.
            SQL.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_STATUS = 2");
            SQL.AppendLine("      AND " + this.FiltroDataBlocosSiproquim(nomeCampo: "TBL_NOTAS_EMITIDAS.DT_EMISSAO", data: parametros.DataInicio));
            SQL.AppendLine(string.Format("      AND TBL_NOTAS_EMITIDAS.CD_EMPRESA = {0}", parametros.CodigoEmpresa));
            SQL.AppendLine(string.Format("      AND TBL_NOTAS_EMITIDAS.CD_FILIAL = {0}", parametros.CodigoFilial));
            SQL.AppendLine("      AND TBL_NOTAS_EMITIDAS.CD_NOTA IN (SELECT CD_NOTA");
            SQL.AppendLine("			   FROM TBL_NOTAS_EMITIDAS_ITENS");
            SQL.AppendLine("			   JOIN TBL_MATERIAIS");
            SQL.AppendLine("				   ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            SQL.AppendLine("				JOIN TBL_CME");
            SQL.AppendLine("					ON TBL_CME.CD_CME = TBL_NOTAS_EMITIDAS_ITENS.CD_CME");
            SQL.AppendLine("				WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            SQL.AppendLine("					AND TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA");
            SQL.AppendLine("					AND TBL_MATERIAIS.X_CONTROLADO = 1");
            // For example, a controlled item with transaction 1 and movement 1 qualifies its note,
            // while one with movement 8 does not.
            SQL.AppendLine("					AND TBL_CME.CD_TRANSACAO = 1 -- 1 - ENTRADA / 2 - SAÍDA");
            SQL.AppendLine("					AND TBL_CME.NR_MOVIMENTACAO NOT IN (0, 8, 9) -- 8 - IMPORTACAO / 9 - CONTA E ORDEM");
            SQL.AppendLine("					)");

            return SQL.ToString();
        }

        /// <summary>
        /// Selects purchase entries, linking items by CD_ENTRADA and the entity by CD_FORNECEDOR.
        /// The date filter uses DT_ENTRADA while DataEmissaoNF still returns DT_EMISSAO, and no
        /// Origem column is returned.
        /// </summary>
        private string ObterSQLBlocoMvnNotasCompra(ParametrosExportacao parametros)
        {

            StringBuilder SQL = new StringBuilder();

            SQL.AppendLine("SELECT (SELECT TOP 1 ");
            SQL.AppendLine("			CASE ");
            SQL.AppendLine("				WHEN TBL_CME.CD_TRANSACAO = 1 THEN 'E'"); // 1 - ENTRADA / 2 - SAÍDA
            SQL.AppendLine("				ELSE 'S'");
            SQL.AppendLine("			END");
            SQL.AppendLine("	    FROM TBL_MATERIAIS");
            // The direction and operation subqueries follow the issued-note logic but read
            // purchase items. Their ON clause and their WHERE both match the current entry, so
            // either one alone keeps them correlated.
            SQL.AppendLine("	    JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS");
            SQL.AppendLine("	 	    ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            SQL.AppendLine("		    AND TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
            SQL.AppendLine("	    JOIN TBL_CME");
            SQL.AppendLine("	 	    ON TBL_CME.CD_CME = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_CME");
            SQL.AppendLine("	    WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA) AS FluxoMovimentacao,");
            // CodigoLancamento carries CD_ENTRADA here, so it holds a different key column from
            // the CD_NOTA of the issued-note queries, even though the alias is the same.
            SQL.AppendLine("    TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA AS CodigoLancamento,");
            SQL.AppendLine("    TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_TRANSPORTADOR AS CodigoTranportador,");
            SQL.AppendLine("	(SELECT TOP 1");
            SQL.AppendLine("		CASE");
            SQL.AppendLine("		WHEN TBL_CME.CD_TRANSACAO = 1 THEN -- 'ENTRADA'");
            SQL.AppendLine("			CASE"); //  (1)Compra (2)Transferência (3)Devolução (4)Amortização (5)Produção (6)Importação (7)Re-Industrialização (8)Venda
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 1 THEN 'EC'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 2 THEN 'ET'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 3 THEN 'ED'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 4 THEN 'EA'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 5 THEN 'EP'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 6 THEN 'EI'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 7 THEN 'ER'");
            SQL.AppendLine("				ELSE ''");
            SQL.AppendLine("			END");
            SQL.AppendLine("		ELSE"); //  (1)Venda (2)Transferência (3)Devolução (4)Importação (5)Doação (6)Re-Industrialização (7)Produção (8)Outros
            SQL.AppendLine("			CASE");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 1 THEN 'SV'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 2 THEN 'ST'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 3 THEN 'SA'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 4 THEN 'SI'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 5 THEN 'SD'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 6 THEN 'SR'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 7 THEN 'SP'");
            SQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 8 THEN 'SO'");
            SQL.AppendLine("				ELSE ''");
            SQL.AppendLine("			END");
            SQL.AppendLine("		END");
            SQL.AppendLine("	 FROM TBL_MATERIAIS");
            SQL.AppendLine("	 JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS");
            SQL.AppendLine("	 	ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            SQL.AppendLine("		AND TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
            SQL.AppendLine("	 JOIN TBL_CME");
            SQL.AppendLine("	 	ON TBL_CME.CD_CME = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_CME");
            SQL.AppendLine("	 WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA) AS Operacao,");
            SQL.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            SQL.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            SQL.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_DOCUMENTO AS NumeroNf,");
            SQL.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.DT_EMISSAO AS DataEmissaoNF,");
            SQL.AppendLine("	CASE "); // 1-Emitente / 2-Remetente / 3-Terceiros (4-Destinatario) / 7-N/A(Dispensado Frete) / 8-Destinatario
            SQL.AppendLine("		WHEN TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_TRANSPORTE_SIPROQUIM = 3 THEN 'T'");
            SQL.AppendLine("		WHEN TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_TRANSPORTE_SIPROQUIM = 7 THEN 'A'");
            SQL.AppendLine("		WHEN TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_TRANSPORTE_SIPROQUIM = 8 THEN 'F'");
            SQL.AppendLine("		ELSE ''");
            SQL.AppendLine("	END AS ResponsavelTransporte,");
            SQL.AppendLine("	CASE "); // 1-Emitente / 2-Terceiro / 3-Declarante / 4-Outros / 5-Fornecedor / 6-N/A / 7-Não Informado
            // Storage is mapped differently here: code 6 gives 'N', 7 gives 'S', and everything
            // else gives ''. For example, code 5 returns '' here but 'F' in the issued-note
            // queries.
            SQL.AppendLine("		WHEN TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_ARMAZENAMENTO_SIPROQUIM = 6 THEN 'N'");
            SQL.AppendLine("		WHEN TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_ARMAZENAMENTO_SIPROQUIM = 7 THEN 'S'");
            SQL.AppendLine("		ELSE ''");
            SQL.AppendLine("	END AS Armazenagem");
            SQL.AppendLine("FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA");
            SQL.AppendLine("JOIN TBL_ENTIDADES");
            // The entity is the supplier taken from CD_FORNECEDOR, and the inner join drops
            // entries without a matching entity.
            SQL.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR");
            SQL.AppendLine("WHERE TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_STATUS = 2");
            // The item filter comes before the date and company conditions. Because all of them
            // are joined by AND, their order does not change the rows returned.
            SQL.AppendLine("AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA IN (SELECT CD_ENTRADA ");
            SQL.AppendLine("			   FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS");
            SQL.AppendLine("			   JOIN TBL_MATERIAIS");
            SQL.AppendLine("				   ON TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL");
            SQL.AppendLine("				JOIN TBL_CME");
            SQL.AppendLine("					ON TBL_CME.CD_CME = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_CME");
            SQL.AppendLine("				WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            SQL.AppendLine("					AND TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA");
            SQL.AppendLine("					AND TBL_MATERIAIS.X_CONTROLADO = 1");
            SQL.AppendLine("					AND TBL_CME.CD_TRANSACAO = 1 -- 1 - ENTRADA / 2 - SAÍDA");
            // Movement 0 is not excluded here, unlike in the issued-note entry query, so items
            // with movement 0 can qualify a purchase entry.
            SQL.AppendLine("					AND TBL_CME.NR_MOVIMENTACAO NOT IN (8, 9) -- 8 - IMPORTACAO / 9 - CONTA E ORDEM");
            SQL.AppendLine("					)");
            // The period is checked against the entry date, not the emission date, so an invoice
            // issued in one month and received in the next falls in the later period.
            SQL.AppendLine("    AND " + this.FiltroDataBlocosSiproquim(nomeCampo: "TBL_COMPRAS_NOTAFISCAL_ENTRADA.DT_ENTRADA", data: parametros.DataInicio));
            SQL.AppendLine(string.Format("    AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA = {0}", parametros.CodigoEmpresa));
            SQL.AppendLine(string.Format("    AND TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL = {0}", parametros.CodigoFilial));

            // The method only returns the text; no connection is opened and nothing is executed
            // here.
            return SQL.ToString();
        }
    }
}
