/*
 * Builds the fiscal-note (NF) and storage (AMZ) blocks of a Siproquin export from the database,
 * plus the SQL that lists the movement rows of sales notes. Each block reader passes a collection
 * of note codes to an SQL builder and runs the text through _repositoriBase.BuscarTodosPorQuery.
 * The NF readers take two steps: they load the note headers, then load the items for the returned
 * CodigoLancamento values and attach them to their headers. The AMZ readers return their rows from
 * a single query. ObterSQLBlocoMvnNotasVenda only produces SQL text for a caller to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        #region Private Methods
        /// <summary>
        /// Loads sales-note headers for the given codes, then loads their items with a second query
        /// keyed by each header's CodigoLancamento. The result is the header sequence with Itens
        /// filled in.
        /// </summary>
        private IEnumerable<NotaFiscalNF> ObterBlocoNotaFiscalNFNotaVenda(IEnumerable<Int32> codigosNotas)
        {
            var notaFiscalNF = _repositoriBase.BuscarTodosPorQuery<NotaFiscalNF>(ObterSQLBlocoNotaFiscalNFNotaVenda(codigosNotas));
            // When no header comes back, an empty list is returned and the item query is never
            // sent.
            if (!notaFiscalNF.Any())
            {
                return new List<NotaFiscalNF>();
            }

            var itensNotas = _repositoriBase.BuscarTodosPorQuery<ItensNotaFiscalNF>(ObterSQLItensNotaFiscalNFNotaVenda(notaFiscalNF.Select(x => x.CodigoLancamento)));
            // Links items to headers by CodigoLancamento. For example, headers 10 and 11 with item
            // rows for 10, 10 and 11 give note 10 two items and note 11 one. A header with no
            // matching item gets an empty sequence, and an item whose code matches no header is
            // left out.
            notaFiscalNF.ToList().ForEach(x => { x.Itens = itensNotas.Where(y => y.CodigoLancamento == x.CodigoLancamento); });

            return notaFiscalNF;
        }
        /// <summary>
        /// Same two-step load as the sales-note reader, using the header and item SQL builders for
        /// other outgoing notes.
        /// </summary>
        private IEnumerable<NotaFiscalNF> ObterBlocoNotaFiscalNFOutrasNotasSaida(IEnumerable<Int32> codigosNotas)
        {
            var notaFiscalNF = _repositoriBase.BuscarTodosPorQuery<NotaFiscalNF>(ObterSQLBlocoNotaFiscalNFOutrasNotasSaida(codigosNotas));
            if (!notaFiscalNF.Any())
            {
                return new List<NotaFiscalNF>();
            }

            var itensNotas = _repositoriBase.BuscarTodosPorQuery<ItensNotaFiscalNF>(ObterSQLItensNotaFiscalNFOutrasNotasSaida(notaFiscalNF.Select(x => x.CodigoLancamento)));
            notaFiscalNF.ToList().ForEach(x => { x.Itens = itensNotas.Where(y => y.CodigoLancamento == x.CodigoLancamento); });

            return notaFiscalNF;
        }
        /// <summary>
        /// Builds its header query with ObterSQLBlocoNotaFiscalNFOutrasNotasSaida and its item
        /// query with ObterSQLItensNotaFiscalNFOutrasNotasEntrada, then links the items by
        /// CodigoLancamento as the other NF readers do.
        /// </summary>
        private IEnumerable<NotaFiscalNF> ObterBlocoNotaFiscalNFOutrasNotasEntrada(IEnumerable<Int32> codigosNotas)
        {
            var notaFiscalNF = _repositoriBase.BuscarTodosPorQuery<NotaFiscalNF>(ObterSQLBlocoNotaFiscalNFOutrasNotasSaida(codigosNotas));
            if (!notaFiscalNF.Any())
            {
                return new List<NotaFiscalNF>();
            }

            var itensNotas = _repositoriBase.BuscarTodosPorQuery<ItensNotaFiscalNF>(ObterSQLItensNotaFiscalNFOutrasNotasEntrada(notaFiscalNF.Select(x => x.CodigoLancamento)));
            notaFiscalNF.ToList().ForEach(x => { x.Itens = itensNotas.Where(y => y.CodigoLancamento == x.CodigoLancamento); });

            return notaFiscalNF;
        }
        #endregion Private Methods
        #region Public Methods
        /// <summary>
        /// Reads the storage-responsible rows for sales notes in one query, with no item step.
        /// </summary>
        public IEnumerable<ResponsavelpelaArmazenagemAMZ> ObterBlocoResponsavelpelaArmazenagemAMZ(IEnumerable<Int32> codigosNotas)
        {
            return _repositoriBase.BuscarTodosPorQuery<ResponsavelpelaArmazenagemAMZ>(ObterSQLBlocoAMZNotasVenda(codigosNotas));
        }
        public IEnumerable<ResponsavelpelaArmazenagemAMZ> ObterBlocoResponsavelpelaArmazenagemAMZOutrasNotasSaida(IEnumerable<Int32> codigosNotas)
        {
            return _repositoriBase.BuscarTodosPorQuery<ResponsavelpelaArmazenagemAMZ>(ObterSQLBlocoAMZOutrasNotas(codigosNotas));
        }
        /// <summary>
        /// Uses the same builder, ObterSQLBlocoAMZOutrasNotas, as the outgoing-notes variant above,
        /// so the same codes give the same rows from either method.
        /// </summary>
        public IEnumerable<ResponsavelpelaArmazenagemAMZ> ObterBlocoResponsavelpelaArmazenagemAMZOutrasNotasEntrada(IEnumerable<Int32> codigosNotas)
        {
            return _repositoriBase.BuscarTodosPorQuery<ResponsavelpelaArmazenagemAMZ>(ObterSQLBlocoAMZOutrasNotas(codigosNotas));
        }
        /// <summary>
        /// Returns SQL for movements of authorised sales notes in one company and branch.
        /// CodigoEmpresa and CodigoFilial are written into the text as literals, and the date
        /// condition comes from FiltroDataBlocosSiproquim with DataInicio.
        /// </summary>
        private string ObterSQLBlocoMvnNotasVenda(ParametrosExportacao parametros)
        {
            StringBuilder StrSQL = new StringBuilder();

            #region SQL Principal
            // FluxoMovimentacao reads the CME of one item of the note (TOP 1). Transaction 1 gives
            // 'E' and any other transaction gives 'S'.
            StrSQL.AppendLine("SELECT (SELECT TOP 1 ");
            StrSQL.AppendLine("			CASE ");
            StrSQL.AppendLine("				WHEN TBL_CME.CD_TRANSACAO = 1 THEN 'E'");
            StrSQL.AppendLine("				ELSE 'S'");
            StrSQL.AppendLine("			END");
            StrSQL.AppendLine("	 FROM TBL_MATERIAIS");
            StrSQL.AppendLine("	 JOIN TBL_NOTAS_FATURAMENTO_ITENS");
            StrSQL.AppendLine("	 	ON TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            StrSQL.AppendLine("		AND TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            StrSQL.AppendLine("	 JOIN TBL_CME");
            StrSQL.AppendLine("	 	ON TBL_CME.CD_CME = TBL_NOTAS_FATURAMENTO_ITENS.CD_CME");
            StrSQL.AppendLine("	 WHERE TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO) AS FluxoMovimentacao,");
            StrSQL.AppendLine("    TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS CodigoLancamento,");
            StrSQL.AppendLine("    TBL_NOTAS_FATURAMENTO.CD_TRANSPORTADOR AS CodigoTranportador,");
            // Operacao joins a transaction to a movement number to form a two-letter code. For
            // example, transaction 1 with movement 6 gives 'EI', and transaction 2 with movement 3
            // gives 'SA'. A number outside the listed cases gives an empty string. Like
            // FluxoMovimentacao, this subquery reads a single item row and does not limit itself
            // to controlled materials.
            StrSQL.AppendLine("	(SELECT TOP 1");
            StrSQL.AppendLine("		CASE");
            StrSQL.AppendLine("		WHEN TBL_CME.CD_TRANSACAO = 1 THEN -- 'ENTRADA'");
            StrSQL.AppendLine("			CASE");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 1 THEN 'EC'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 2 THEN 'ET'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 3 THEN 'ED'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 4 THEN 'EA'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 5 THEN 'EP'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 6 THEN 'EI'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 7 THEN 'ER'");
            StrSQL.AppendLine("				ELSE ''");
            StrSQL.AppendLine("			END");
            StrSQL.AppendLine("		ELSE");
            StrSQL.AppendLine("			CASE");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 1 THEN 'SV'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 2 THEN 'ST'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 3 THEN 'SA'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 4 THEN 'SI'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 5 THEN 'SD'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 6 THEN 'SR'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 7 THEN 'SP'");
            StrSQL.AppendLine("				WHEN TBL_CME.NR_MOVIMENTACAO = 8 THEN 'SO'");
            StrSQL.AppendLine("				ELSE ''");
            StrSQL.AppendLine("			END");
            StrSQL.AppendLine("		END");
            StrSQL.AppendLine("	 FROM TBL_MATERIAIS");
            StrSQL.AppendLine("	 JOIN TBL_NOTAS_FATURAMENTO_ITENS");
            StrSQL.AppendLine("	 	ON TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            StrSQL.AppendLine("		AND TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            StrSQL.AppendLine("	 JOIN TBL_CME");
            StrSQL.AppendLine("	 	ON TBL_CME.CD_CME = TBL_NOTAS_FATURAMENTO_ITENS.CD_CME");
            StrSQL.AppendLine("	 WHERE TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO) AS Operacao,");
            // The document and name come from the entity that the note's CD_CLIENTE points to.
            StrSQL.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS CpfCnpj,");
            StrSQL.AppendLine("	TBL_ENTIDADES.DS_ENTIDADE AS RazaoSocial,");
            StrSQL.AppendLine("	TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO AS NumeroNf,");
            StrSQL.AppendLine("	TBL_NOTAS_FATURAMENTO.DT_EMISSAO AS DataEmissaoNF,");
            // Only 3, 7 and 8 map to a transport letter ('T', 'A', 'F'). Any other value yields an
            // empty string.
            StrSQL.AppendLine("	CASE ");
            StrSQL.AppendLine("		WHEN TBL_NOTAS_FATURAMENTO.NR_TRANSPORTE_SIPROQUIM = 3 THEN 'T'");
            StrSQL.AppendLine("		WHEN TBL_NOTAS_FATURAMENTO.NR_TRANSPORTE_SIPROQUIM = 7 THEN 'A'");
            StrSQL.AppendLine("		WHEN TBL_NOTAS_FATURAMENTO.NR_TRANSPORTE_SIPROQUIM = 8 THEN 'F'");
            StrSQL.AppendLine("		ELSE ''");
            StrSQL.AppendLine("	END AS ResponsavelTransporte,");
            // Only 3 and 5 map to a storage letter ('T', 'F'). Any other value yields an empty
            // string.
            StrSQL.AppendLine("	CASE ");
            StrSQL.AppendLine("		WHEN TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM = 3 THEN 'T'");
            StrSQL.AppendLine("		WHEN TBL_NOTAS_FATURAMENTO.NR_ARMAZENAMENTO_SIPROQUIM = 5 THEN 'F'");
            StrSQL.AppendLine("		ELSE ''");
            StrSQL.AppendLine("	END AS Armazenagem");
            StrSQL.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            StrSQL.AppendLine("JOIN TBL_ENTIDADES");
            StrSQL.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
            // Only notes with CD_STATUS 2 are listed, and only those that pass the emission-date
            // condition from FiltroDataBlocosSiproquim.
            StrSQL.AppendLine("WHERE TBL_NOTAS_FATURAMENTO.CD_STATUS = 2");
            StrSQL.AppendLine("      AND " + FiltroDataBlocosSiproquim("TBL_NOTAS_FATURAMENTO.DT_EMISSAO", parametros.DataInicio));
            StrSQL.AppendLine($"      AND TBL_NOTAS_FATURAMENTO.CD_EMPRESA = {parametros.CodigoEmpresa}");
            StrSQL.AppendLine($"      AND TBL_NOTAS_FATURAMENTO.CD_FILIAL = {parametros.CodigoFilial}");
            // Keeps a note only when at least one of its items is a controlled material
            // (X_CONTROLADO = 1) on an outgoing CME transaction (2).
            StrSQL.AppendLine("      AND TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO IN (SELECT CD_LANCAMENTO ");
            StrSQL.AppendLine("			   FROM TBL_NOTAS_FATURAMENTO_ITENS");
            StrSQL.AppendLine("			   JOIN TBL_MATERIAIS");
            StrSQL.AppendLine("				   ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            StrSQL.AppendLine("				JOIN TBL_CME");
            StrSQL.AppendLine("					ON TBL_CME.CD_CME = TBL_NOTAS_FATURAMENTO_ITENS.CD_CME");
            StrSQL.AppendLine("				WHERE TBL_MATERIAIS.X_CONTROLADO = 1");
            StrSQL.AppendLine("					AND TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO");
            StrSQL.AppendLine("					AND TBL_MATERIAIS.X_CONTROLADO = 1");
            StrSQL.AppendLine("					AND TBL_CME.CD_TRANSACAO = 2 -- 1 - ENTRADA / 2 - SAÍDA");
            // Leaves out movement 0 and the movements marked 9 and 10, so those items do not
            // qualify a note for this block.
            StrSQL.AppendLine("					AND TBL_CME.NR_MOVIMENTACAO NOT IN (0, 9, 10) -- 9 - EXPORTAÇÃO / 10 - CONTA E ORDEM");
            StrSQL.AppendLine("					)");
            #endregion

            // Returns only the text. The caller runs it, for example through BuscarTodosPorQuery.
            return StrSQL.ToString();
        }
        #endregion Public Methods
    }
}
