/*
 * Collects stock movements of materials flagged X_AGROTOXICO = 1 from purchase entries, issued
 * notes, billing notes and stock counts into one list, and records which of them have been
 * transmitted. ObterSqlMovimentacoes builds a nine-branch UNION ALL query and appends the caller's
 * WHERE text. It then keeps only the rows not yet in TBL_MOVIMENTACOES_AGROTOXICOS_TRANSMITIDOS,
 * or, for Cancelar, only the rows already there. InsertMovimentacoes writes a row into that table
 * with the same six key values the query checks, and DeletarReceituarioTransmitido removes it by
 * those keys. Together the three methods move a movement between the "to send" set and the "to
 * cancel" set.
 */
using Mivorio.Empresarial.Dominio.Entidades.Cidasc;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Servico.Cidasc
{
    /// <summary>
    /// Three public operations share one query text: list movements, fetch one movement by its key,
    /// and mark or unmark a movement as transmitted. Each method turns its arguments into SQL and
    /// hands it to repositorio. No other state is kept between calls.
    /// </summary>
    public class CidascMovimentacaoAgrotoxico
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every call on one instance goes
        /// through the same RepositorioBase object.
        /// </summary>
        private RepositorioBase repositorio;

        /// <summary>
        /// Each instance builds its own RepositorioBase, so two instances share nothing through
        /// this field.
        /// </summary>
        public CidascMovimentacaoAgrotoxico()
        {
            repositorio = new RepositorioBase();
        }

        /// <summary>
        /// parametros is pasted verbatim after the derived table, and the text that follows it
        /// starts with AND. It must therefore be a WHERE clause with at least one condition,
        /// written against the inner column names (Empresa, Filial, Lancamento, Item,
        /// csTipoOperacao, flOperacao). For example "WHERE Empresa = 1" becomes "... )
        /// MOVIMENTACOES WHERE Empresa = 1 AND NOT EXISTS(...)". An empty string would leave the
        /// AND without a WHERE, and the database rejects that statement.
        /// </summary>
        public List<MovimentacaoAgrotoxico> BuscarMovimentacoes(string parametros, CidascTipoExportacao tipoExportacao)
        {
            try
            {
                // ToList copies the sequence returned by BuscarTodosPorQuery into a new List,
                // which is the type this method declares.
                return repositorio.BuscarTodosPorQuery<MovimentacaoAgrotoxico>(ObterSqlMovimentacoes(parametros, tipoExportacao)).ToList();
            }
            catch (Exception)
            {
                // "throw;" rethrows the caught exception with its original stack trace, so errors
                // from building or running the query reach the caller unchanged.
                throw;
            }
            
        }

        /// <summary>
        /// Looks up one movement by Empresa, Filial, csTipoOperacao, Item and Lancamento, reusing
        /// the full query with a generated WHERE clause. flOperacao is not in this filter. For
        /// types produced by both an entry and an exit branch ('DE', 'TR', 'AC'), two rows can
        /// satisfy the same five values, and RepositorioBase.BuscarPorQuery decides which one is
        /// returned. tipoExportacao applies the same transmitted rule as BuscarMovimentacoes, so
        /// with Cancelar only an already transmitted movement can be found.
        /// </summary>
        public MovimentacaoAgrotoxico ObterMovimentacaoAgrotoxico(int codigoEmpresa, int codigoFilial, int codigoLancamento, int ItemLancamento, string tipoOperacao, CidascTipoExportacao tipoExportacao)
        {
            // The integers are written as bare numbers. Only tipoOperacao becomes a quoted
            // literal, so only it passes through EscaparTexto. Note the argument order: {3} is
            // ItemLancamento and {4} is codigoLancamento, the reverse of their order in the method
            // signature.
            return repositorio.BuscarPorQuery<MovimentacaoAgrotoxico>(ObterSqlMovimentacoes(string.Format("WHERE Empresa = {0} AND Filial = {1} AND csTipoOperacao = '{2}' AND Item = {3} AND Lancamento = {4}", codigoEmpresa, codigoFilial, EscaparTexto(tipoOperacao), ItemLancamento, codigoLancamento), tipoExportacao));
        }

        /// <summary>
        /// Marks a movement as transmitted by inserting its key into
        /// TBL_MOVIMENTACOES_AGROTOXICOS_TRANSMITIDOS. After this call, the NOT EXISTS filter hides
        /// the movement from normal listings and the EXISTS filter shows it to Cancelar listings.
        /// The object must carry the control values read by the query: CodigoLancamento,
        /// ItemLancamento, TipoOperacao, Operacao, CodigoEmpresa and CodigoFilial. If any differ,
        /// the inserted row will not match the movement later.
        /// </summary>
        public void InsertMovimentacoes(MovimentacaoAgrotoxico movimentacaoAgrotoxico, int codigoTransmitido, int codigoUsuario)
        {
            try
            {
                // The SQL is built inside the try, so a null movimentacaoAgrotoxico fails while
                // its properties are read and reaches the caller through the same rethrow as a
                // database error.
                string sql = ObterSqlInsertMovimentacoes(movimentacaoAgrotoxico, codigoTransmitido, codigoUsuario);                
                repositorio.Query(sql);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Undoes InsertMovimentacoes for one movement by deleting transmitted rows with the same
        /// six key values. Afterwards the movement reappears in non-Cancelar listings and drops out
        /// of Cancelar ones. fluxo must be the movement's flOperacao ('E' or 'S'), the value
        /// InsertMovimentacoes stored in DS_FLUXO; any other value deletes nothing. If several rows
        /// share the key, all of them are removed.
        /// </summary>
        public void DeletarReceituarioTransmitido(int codigoEmpresa, int codigoFilial, int codigoLancamento, int ItemLancamento, string tipoOperacao, string fluxo)
        {
            try
            {
                // fluxo is bound as the Dapper parameter @fluxo through the anonymous object,
                // while the other values are formatted into the text. As in the lookup,
                // ItemLancamento goes to {3} and codigoLancamento to {4}.
                repositorio.ExecutarComandoDireto(new Dapper.CommandDefinition(string.Format("DELETE FROM TBL_MOVIMENTACOES_AGROTOXICOS_TRANSMITIDOS WHERE CD_EMPRESA = {0} AND CD_FILIAL = {1} AND DS_TIPO_OPERACAO = '{2}' AND CD_ITEM = {3} AND CD_LANCAMENTO = {4} AND DS_FLUXO = @fluxo", codigoEmpresa, codigoFilial, EscaparTexto(tipoOperacao), ItemLancamento, codigoLancamento), new { fluxo }));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Prepares a value to sit between single quotes in SQL text by doubling each quote, which
        /// is how SQL writes a literal quote: "D'A" becomes "D''A". null is returned as null, and
        /// string.Format writes it as nothing, giving the literal ''.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Builds the SELECT text shared by listing and lookup. Nine source queries, one per kind
        /// of movement, are combined with UNION ALL into the derived table MOVIMENTACOES. UNION ALL
        /// keeps every row, so two branches that produce identical values are not merged. The
        /// caller's filter and then the transmitted check are appended after the derived table, in
        /// that order.
        /// </summary>
        private string ObterSqlMovimentacoes(string parametros, CidascTipoExportacao tipoExportacao)
        {
            StringBuilder sql = new StringBuilder();

            // The outer aliases match the MovimentacaoAgrotoxico properties read in
            // ObterSqlInsertMovimentacoes, such as CodigoLancamento, ItemLancamento, TipoOperacao
            // and Operacao.
            sql.AppendLine("SELECT");
            sql.AppendLine("	idAgrotoxicoMovimentacao AS CodigoMaterial,");
            sql.AppendLine("	dsMaterial AS DescricaoMaterial,");
            sql.AppendLine("	nrRegistro AS Registro,");//Registro do agrotoxico
            sql.AppendLine("	Item AS ItemLancamento,");
            sql.AppendLine("	csTipoOperacao AS TipoOperacao,");
            sql.AppendLine("	flOperacao AS Operacao,");
            sql.AppendLine("	dsSerieNotaFiscal AS SerieNotaFiscal,");
            sql.AppendLine("	nrNotaFiscal AS NotaFiscal,");
            sql.AppendLine("	nrDocumento AS Documento,");//CPFCNPJ da movimentação
            sql.AppendLine("	cdMunicipio AS CodigoMunicipio,");
            sql.AppendLine("	dtOperacao AS DataOperacao,");
            sql.AppendLine("	nrLote AS Lote,");
            sql.AppendLine("	cdAgrotoxico AS CodigoAgrotoxico,");
            sql.AppendLine("	cdAgrotoxicoMedida AS CodigoAgrotoxicoMedida,");
            sql.AppendLine("	nrArt AS Art,");
            sql.AppendLine("	nrReceituario AS Receituario,");
            sql.AppendLine("	qtMovimentada AS QuantidadeMovimentada,");
            sql.AppendLine("	dsObservacao AS Observacao,");
            //Utilizados para controle
            sql.AppendLine("	Empresa AS CodigoEmpresa,");
            sql.AppendLine("	Filial AS CodigoFilial,");
            sql.AppendLine("	Lancamento AS CodigoLancamento,");
            sql.AppendLine("	DocumentoEmitente,");
            sql.AppendLine("	DocumentoDestinatario,");
            sql.AppendLine("	ChaveAcessoNotaFiscal");
            // Every branch below must list the same 24 columns in the same order. UNION ALL pairs
            // columns by position and takes the column names from the first branch. Branches
            // without a value supply NULL in that position, as with nrArt and nrReceituario.
            sql.AppendLine("FROM(");
            // Each "--" marker gets its own AppendLine, so the SQL line comment ends at the line
            // break. A marker placed on the same line as real SQL would comment out everything
            // after it up to the next break.
            sql.AppendLine("-- ENTRADA / COMPRA");
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL AS idAgrotoxicoMovimentacao,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS dsMaterial,");
            // Unprefixed columns such as NR_REGISTRO_CIDASC, DT_EMISSAO and CD_STATUS resolve only
            // while exactly one joined table has that name. Adding a join to a table with a
            // same-named column makes the reference ambiguous, and the statement fails.
            sql.AppendLine("	NR_REGISTRO_CIDASC AS nrRegistro,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ITEM as Item,");
            sql.AppendLine("	'CO' AS csTipoOperacao,");
            sql.AppendLine("	'E' AS flOperacao,");            
            // When the LEFT JOIN finds no series row, the entry's own DS_SERIE is used instead of
            // NULL.
            sql.AppendLine("	COALESCE(TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE, TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_SERIE) AS dsSerieNotaFiscal,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_DOCUMENTO AS nrNotaFiscal,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ_SEM_FORMATO AS nrDocumento,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS cdMunicipio,");
            sql.AppendLine("	DT_EMISSAO AS dtOperacao,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_LOTE AS nrLote,");
            sql.AppendLine("	TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS cdAgrotoxico,");
            sql.AppendLine("	TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_AGROTOXICO AS cdAgrotoxicoMedida,");
            sql.AppendLine("	NULL AS nrArt,");
            sql.AppendLine("	NULL AS nrReceituario,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.NR_QUANTIDADE AS qtMovimentada,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_OBS AS dsObservacao,");
            //Utilizados para controle
            sql.AppendLine("	TBL_EMPRESAS.CD_EMPRESA AS Empresa,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS.CD_FILIAL AS Filial,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA AS Lancamento,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS DocumentoEmitente,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS DocumentoDestinatario,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_CHAVE_NFE AS ChaveAcessoNotaFiscal");
            sql.AppendLine("FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA");
            sql.AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS");
            sql.AppendLine("	ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL");
            // The flag sits in the join condition, so only materials with X_AGROTOXICO = 1 produce
            // rows. Every branch repeats this condition.
            sql.AppendLine("	AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE ");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            // The LEFT JOIN keeps entries whose DS_SERIE has no row in
            // TBL_EMPRESAS_FILIAIS_SERIE_NOTAS. Several later branches use INNER JOIN here and
            // drop such notes instead.
            sql.AppendLine("LEFT JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE = TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_SERIE");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS");
            sql.AppendLine("	ON TBL_EMPRESAS.CD_EMPRESA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA ");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            // A plain JOIN is an inner join, so a flagged material without a row in
            // TBL_MATERIAIS_AGROTOXICOS is also left out.
            sql.AppendLine("JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL");
            // Only rows with CD_STATUS 2 are read; every branch requires this same status value.
            sql.AppendLine("WHERE CD_STATUS = 2");
            // These two tests split purchase entries from transfer entries. This branch takes
            // entries with no CD_NOTA_EMITIDA and an origin other than 15; the transfer branch
            // takes the opposite pair. An entry that meets only one half of a pair appears in
            // neither branch. So does an entry whose CD_ORIGEM_DADOS is NULL, because NULL <> 15
            // is not true.
            sql.AppendLine("	AND CD_NOTA_EMITIDA IS NULL");
            sql.AppendLine("	AND CD_ORIGEM_DADOS <> 15");

            sql.AppendLine("");
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");

            // Purchase returns: issued notes whose document type has CD_OPERACAO 2 and
            // CD_TIPO_DEVOLUCAO 3 or 4, linked back to the purchase entry they return.
            sql.AppendLine("-- SAÍDA / DEVOLUÇÃO");
            sql.AppendLine("");
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_Material AS idAgrotoxicoMovimentacao,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS dsMaterial,");
            sql.AppendLine("	NR_REGISTRO_CIDASC AS nrRegistro,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM as Item,");
            sql.AppendLine("	'DE' AS csTipoOperacao,");
            sql.AppendLine("	'S' AS flOperacao,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS dsSerieNotaFiscal,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_DOCUMENTO AS nrNotaFiscal,");
            // The company's own CNPJ/CPF becomes nrDocumento. The municipality comes from the
            // filial's entity joined below, not from the customer.
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS nrDocumento,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS cdMunicipio,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DT_EMISSAO AS dtOperacao,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_LOTE AS nrLote,");
            sql.AppendLine("	TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS cdAgrotoxico,");
            sql.AppendLine("	TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_AGROTOXICO AS cdAgrotoxicoMedida,");
            sql.AppendLine("	NULL AS nrArt,");
            sql.AppendLine("	NULL AS nrReceituario,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE AS qtMovimentada,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DS_OBS AS dsObservacao,");
            //Utilizados para controle
            sql.AppendLine("	TBL_EMPRESAS.CD_EMPRESA AS Empresa,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS.CD_FILIAL AS Filial,");
            // Lancamento here is the CD_ENTRADA of the returned purchase, not the note's own code.
            // Empresa and Filial also come from that entry, so the transmitted key of a return
            // points at the original entry.
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA AS Lancamento,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS DocumentoEmitente,");
            sql.AppendLine("	TBL_ENTIDADES_CLIENTE.NR_CPFCNPJ AS DocumentoDestinatario,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.NR_CHAVE_NFE AS ChaveAcessoNotaFiscal");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("	ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("	AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS");
            sql.AppendLine("	ON TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO = TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO");
            sql.AppendLine("	AND CD_OPERACAO = 2 ");
            sql.AppendLine("	-- 2 - SAIDA");
            sql.AppendLine("	AND CD_TIPO_DEVOLUCAO IN (3, 4)");
            sql.AppendLine("	-- 3 - DEVOLUÇÃO COMPRA DE VENDA");
            sql.AppendLine("	-- 4 - DEVOLUÇÃO COMPRA DE VENDA");
            // The OR lets either CD_NOTA_FATURAMENTO_IMPORTADA or CD_NOTA_IMPORTADA link the note
            // to an entry. If both are set and point at different entries, each item is returned
            // once per entry.
            sql.AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA");
            sql.AppendLine("	ON TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = TBL_NOTAS_EMITIDAS.CD_NOTA_FATURAMENTO_IMPORTADA");
            sql.AppendLine("	OR TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = TBL_NOTAS_EMITIDAS.CD_NOTA_IMPORTADA");
            // INNER JOIN: a return whose entry series has no row in
            // TBL_EMPRESAS_FILIAIS_SERIE_NOTAS is not exported.
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE = TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_SERIE");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS");
            sql.AppendLine("	ON TBL_EMPRESAS.CD_EMPRESA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL");
            // TBL_ENTIDADES is joined twice. The alias TBL_ENTIDADES_CLIENTE is the note's
            // customer and feeds DocumentoDestinatario; the unaliased join is the filial's entity
            // and feeds the municipality.
            sql.AppendLine("INNER JOIN TBL_ENTIDADES AS TBL_ENTIDADES_CLIENTE");
            sql.AppendLine("	ON TBL_ENTIDADES_CLIENTE.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE ");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            // Only the note's status is tested here; the linked entry's status is not checked in
            // this branch.
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_STATUS = 2");

            sql.AppendLine("");
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");

            // Transfer entries use the same joins as the purchase branch with the opposite
            // CD_NOTA_EMITIDA/CD_ORIGEM_DADOS test. They are reported as 'TR' with flow 'E'.
            sql.AppendLine("-- ENTRADA / TRANSFERÊNCIA");
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL AS idAgrotoxicoMovimentacao,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS dsMaterial,");
            sql.AppendLine("	NR_REGISTRO_CIDASC AS nrRegistro,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ITEM as Item,");
            sql.AppendLine("	'TR' AS csTipoOperacao,");
            sql.AppendLine("	'E' AS flOperacao,");
            // There is no COALESCE here, unlike the purchase branch, so an entry without a
            // matching series row gets a NULL series.
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS dsSerieNotaFiscal,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_DOCUMENTO AS nrNotaFiscal,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ_SEM_FORMATO AS nrDocumento,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS cdMunicipio,");
            sql.AppendLine("	DT_EMISSAO AS dtOperacao,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_LOTE AS nrLote,");
            sql.AppendLine("	TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS cdAgrotoxico,");
            sql.AppendLine("	TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_AGROTOXICO AS cdAgrotoxicoMedida,");
            sql.AppendLine("	NULL AS nrArt,");
            sql.AppendLine("	NULL AS nrReceituario,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.NR_QUANTIDADE AS qtMovimentada,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_OBS AS dsObservacao,");
            //Utilizados para controle
            sql.AppendLine("	TBL_EMPRESAS.CD_EMPRESA AS Empresa,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS.CD_FILIAL AS Filial,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA AS Lancamento,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS DocumentoEmitente,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS DocumentoDestinatario,");
            sql.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.NR_CHAVE_NFE AS ChaveAcessoNotaFiscal");
            sql.AppendLine("FROM TBL_COMPRAS_NOTAFISCAL_ENTRADA");
            sql.AppendLine("INNER JOIN TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS");
            sql.AppendLine("	ON TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL");
            sql.AppendLine("	AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE ");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine("LEFT JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE = TBL_COMPRAS_NOTAFISCAL_ENTRADA.DS_SERIE");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS");
            sql.AppendLine("	ON TBL_EMPRESAS.CD_EMPRESA = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA ");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL");
            sql.AppendLine("WHERE CD_STATUS = 2");
            // This is the complement of the purchase branch's test; entries matching neither pair
            // are described there.
            sql.AppendLine("	AND CD_NOTA_EMITIDA IS NOT NULL");
            sql.AppendLine("	AND CD_ORIGEM_DADOS = 15");

            sql.AppendLine("");
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");

            // Sales: flagged items on billing notes (TBL_NOTAS_FATURAMENTO) that have a generated
            // receituário. They are reported as 'VE'/'S' with the ART and receita numbers filled
            // in.
            sql.AppendLine("-- SAÍDA / VENDA");
            sql.AppendLine("");
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO_ITENS.CD_Material AS idAgrotoxicoMovimentacao,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS dsMaterial,");
            sql.AppendLine("	NR_REGISTRO_CIDASC AS nrRegistro,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO_ITENS.CD_ITEM as Item,");
            sql.AppendLine("	'VE' AS csTipoOperacao,");
            sql.AppendLine("	'S' AS flOperacao,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS dsSerieNotaFiscal,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO AS nrNotaFiscal,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS nrDocumento,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS cdMunicipio,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO.DT_EMISSAO AS dtOperacao,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO_ITENS.CD_LOTE AS nrLote,");
            sql.AppendLine("	TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS cdAgrotoxico,");
            sql.AppendLine("	TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_AGROTOXICO AS cdAgrotoxicoMedida,");
            // Only this branch and the usage branch fill nrArt and nrReceituario; all other
            // branches send NULL.
            sql.AppendLine("	TBL_RECEITUARIOS_GERADOS.NR_ART AS nrArt,");
            sql.AppendLine("	TBL_RECEITUARIOS_GERADOS.NR_RECEITA AS nrReceituario,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO_ITENS.NR_QUANTIDADE AS qtMovimentada,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO.DS_OBS AS dsObservacao,");
            //Utilizados para controle
            sql.AppendLine("	TBL_EMPRESAS.CD_EMPRESA AS Empresa,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS.CD_FILIAL AS Filial,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO AS Lancamento,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS DocumentoEmitente,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS DocumentoDestinatario,");
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO.NR_CHAVE_NFE AS ChaveAcessoNotaFiscal");
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine("	ON TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            sql.AppendLine("	AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE ");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            // The receituário must match both the billing CD_LANCAMENTO and the material. An item
            // without one is not exported, and an item with several matching receituário rows
            // yields one row per receituário.
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS");
            sql.AppendLine("	ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            sql.AppendLine("	AND TBL_RECEITUARIOS_GERADOS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            // With this LEFT JOIN, a sale keeps its row, with a NULL series, when its CD_SERIE_NF
            // has no series row.
            sql.AppendLine("LEFT JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE = TBL_NOTAS_FATURAMENTO.CD_SERIE_NF");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS");
            sql.AppendLine("	ON TBL_EMPRESAS.CD_EMPRESA = TBL_NOTAS_FATURAMENTO.CD_EMPRESA ");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            // The customer (CD_CLIENTE) supplies nrDocumento, DocumentoDestinatario and, through
            // the next join, the municipality.
            sql.AppendLine("JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("WHERE CD_STATUS = 2");

            sql.AppendLine("");
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");

            // Transfer exits: issued notes whose document type has X_TRANSFERENCIA = 1 and
            // CD_OPERACAO 2. They are keyed by the note's own CD_NOTA, whereas transfer entries
            // are keyed by CD_ENTRADA; flOperacao keeps the two apart in the transmitted table.
            sql.AppendLine("-- SAÍDA / TRANSFERÊNCIA");
            sql.AppendLine("SELECT");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_Material AS idAgrotoxicoMovimentacao,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS dsMaterial,");
            sql.AppendLine("	NR_REGISTRO_CIDASC AS nrRegistro,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM as Item,");
            sql.AppendLine("	'TR' AS csTipoOperacao,");
            sql.AppendLine("	'S' AS flOperacao,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS dsSerieNotaFiscal,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.NR_DOCUMENTO AS nrNotaFiscal,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS nrDocumento,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS cdMunicipio,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DT_EMISSAO AS dtOperacao,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_LOTE AS nrLote,");
            sql.AppendLine("	TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS cdAgrotoxico,");
            sql.AppendLine("	TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_AGROTOXICO AS cdAgrotoxicoMedida,");
            sql.AppendLine("	NULL AS nrArt,");
            sql.AppendLine("	NULL AS nrReceituario,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE AS qtMovimentada,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DS_OBS AS dsObservacao,");
            //Utilizados para controle
            sql.AppendLine("	TBL_EMPRESAS.CD_EMPRESA AS Empresa,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS.CD_FILIAL AS Filial,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.CD_NOTA AS Lancamento,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS DocumentoEmitente,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS DocumentoDestinatario,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.NR_CHAVE_NFE AS ChaveAcessoNotaFiscal");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("	ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("	AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS");
            sql.AppendLine("	ON TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO = TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO");
            sql.AppendLine("	AND X_TRANSFERENCIA = 1");
            sql.AppendLine("	AND CD_OPERACAO = 2 ");
            sql.AppendLine("	-- 2 - SAIDA");
            // This INNER JOIN uses the note's own series (CD_SERIE_NF), so a transfer note without
            // a series row is not exported.
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE = TBL_NOTAS_EMITIDAS.CD_SERIE_NF");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS");
            sql.AppendLine("	ON TBL_EMPRESAS.CD_EMPRESA = TBL_NOTAS_EMITIDAS.CD_EMPRESA ");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_EMITIDAS.CD_FILIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE ");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("WHERE CD_STATUS = 2");

            sql.AppendLine("");
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");

            // Sales returns: issued notes with CD_OPERACAO 1 and one of the devolution codes
            // listed below, linked to the billing note they return. Lancamento is the return
            // note's CD_NOTA, while Empresa and Filial come from the billing note.
            sql.AppendLine("-- ENTRADA / DEVOLUÇÃO");
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_Material AS idAgrotoxicoMovimentacao,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS dsMaterial,");
            sql.AppendLine("	NR_REGISTRO_CIDASC AS nrRegistro,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM as Item,");
            sql.AppendLine("	'DE' AS csTipoOperacao,");
            sql.AppendLine("	'E' AS flOperacao,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE AS dsSerieNotaFiscal,");
            // The note number and the series are taken from the returned billing note, not from
            // the return note itself.
            sql.AppendLine("	TBL_NOTAS_FATURAMENTO.NR_DOCUMENTO AS nrNotaFiscal,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS nrDocumento,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS cdMunicipio,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DT_EMISSAO AS dtOperacao,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_LOTE AS nrLote,");
            sql.AppendLine("	TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS cdAgrotoxico,");
            sql.AppendLine("	TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_AGROTOXICO AS cdAgrotoxicoMedida,");
            sql.AppendLine("	NULL AS nrArt,");
            sql.AppendLine("	NULL AS nrReceituario,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.NR_QUANTIDADE AS qtMovimentada,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DS_OBS AS dsObservacao,");
            //Utilizados para controle
            sql.AppendLine("	TBL_EMPRESAS.CD_EMPRESA AS Empresa,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS.CD_FILIAL AS Filial,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.CD_NOTA AS Lancamento,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS DocumentoEmitente,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS DocumentoDestinatario,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.NR_CHAVE_NFE AS ChaveAcessoNotaFiscal");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS_ITENS");
            sql.AppendLine("	ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("	AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS");
            sql.AppendLine("	ON TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO = TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO");
            sql.AppendLine("	AND CD_OPERACAO = 1 ");
            sql.AppendLine("	-- 1 - ENTRADA");
            sql.AppendLine("	AND CD_TIPO_DEVOLUCAO IN (1, 2, 5, 6)");
            sql.AppendLine("	-- 1 - DEVOLUÇÃO TOTAL DE VENDA");
            sql.AppendLine("	-- 2 - DEVOLUÇÃO PARCIAL DE VENDA");
            sql.AppendLine("	-- 5 - DEVOLUÇÃO TOTAL DE VENDA E OUTRAS NOTAS");
            sql.AppendLine("	-- 6 - DEVOLUÇÃO PARCIAL DE VENDA E OUTRAS NOTAS");
            // This is the same OR link as in the purchase-return branch: one row for each billing
            // note matched through either column.
            sql.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO");
            sql.AppendLine("	ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS.CD_NOTA_FATURAMENTO_IMPORTADA");
            sql.AppendLine("	OR TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS.CD_NOTA_IMPORTADA");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE = TBL_NOTAS_FATURAMENTO.CD_SERIE_NF");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS");
            sql.AppendLine("	ON TBL_EMPRESAS.CD_EMPRESA = TBL_NOTAS_FATURAMENTO.CD_EMPRESA ");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_FATURAMENTO.CD_FILIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE ");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            // The filial's entity supplies DocumentoEmitente and the municipality.
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_STATUS = 2");

            sql.AppendLine("");
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");

            // Stock-count adjustments: each counted item of a count with status 2 becomes an 'AC'
            // movement. It has no invoice data (series, number and access key are NULL), and the
            // moved quantity is NR_QUANTIDADE_CONTAGEM.
            sql.AppendLine("-- --   ENTRADA / ACERTO");
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_Material AS idAgrotoxicoMovimentacao,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS dsMaterial,");
            sql.AppendLine("	NR_REGISTRO_CIDASC AS nrRegistro,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_ITEM as Item,");
            sql.AppendLine("	'AC' AS csTipoOperacao,");
            sql.AppendLine("	'E' AS flOperacao,");
            sql.AppendLine("	NULL AS dsSerieNotaFiscal,");
            sql.AppendLine("	NULL AS nrNotaFiscal,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS nrDocumento,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS cdMunicipio,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE.DT_LANCAMENTO AS dtOperacao,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_LOTE AS nrLote,");
            sql.AppendLine("	TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS cdAgrotoxico,");
            sql.AppendLine("	TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_AGROTOXICO AS cdAgrotoxicoMedida,");
            sql.AppendLine("	NULL AS nrArt,");
            sql.AppendLine("	NULL AS nrReceituario,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.NR_QUANTIDADE_CONTAGEM AS qtMovimentada,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE.DS_OBS AS dsObservacao,");
            //Utilizados para controle
            sql.AppendLine("	TBL_EMPRESAS.CD_EMPRESA AS Empresa,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS.CD_FILIAL AS Filial,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_LANCAMENTO AS Lancamento,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS DocumentoEmitente,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS DocumentoDestinatario,");
            sql.AppendLine("	NULL AS ChaveAcessoNotaFiscal");
            sql.AppendLine("FROM TBL_MATERIAIS_CONTAGEM_ESTOQUE");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS");
            sql.AppendLine("	ON TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_LANCAMENTO = TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_MATERIAL");
            sql.AppendLine("	AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS");
            sql.AppendLine("	ON TBL_EMPRESAS.CD_EMPRESA = TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_EMPRESA ");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_FILIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE ");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("WHERE TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_STATUS = 2");
            // The sign of NR_QUANTIDADE_ESTOQUE picks the flow: above zero goes here as 'E', and
            // zero or below goes to the next branch as 'S'. For example, a value of 3 gives an 'E'
            // row, while 0 or -2 gives an 'S' row. A NULL value passes neither test, so the item
            // is not exported.
            sql.AppendLine("	AND NR_QUANTIDADE_ESTOQUE > 0");


            sql.AppendLine("");
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");

            // This mirrors the entry adjustment, with the same source and joins. The emitter and
            // recipient documents are swapped, and flOperacao is 'S'.
            sql.AppendLine("-- --  SAÍDA / ACERTO");
            sql.AppendLine("SELECT ");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_Material AS idAgrotoxicoMovimentacao,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS dsMaterial,");
            sql.AppendLine("	NR_REGISTRO_CIDASC AS nrRegistro,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_ITEM as Item,");
            // Both adjustment branches share Lancamento, Item and 'AC', so flOperacao is the only
            // key value that keeps their transmitted rows apart.
            sql.AppendLine("	'AC' AS csTipoOperacao,");
            sql.AppendLine("	'S' AS flOperacao,");
            sql.AppendLine("	NULL AS dsSerieNotaFiscal,");
            sql.AppendLine("	NULL AS nrNotaFiscal,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS nrDocumento,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS cdMunicipio,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE.DT_LANCAMENTO AS dtOperacao,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_LOTE AS nrLote,");
            sql.AppendLine("	TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS cdAgrotoxico,");
            sql.AppendLine("	TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_AGROTOXICO AS cdAgrotoxicoMedida,");
            sql.AppendLine("	NULL AS nrArt,");
            sql.AppendLine("	NULL AS nrReceituario,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.NR_QUANTIDADE_CONTAGEM AS qtMovimentada,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE.DS_OBS AS dsObservacao,");
            //Utilizados para controle
            sql.AppendLine("	TBL_EMPRESAS.CD_EMPRESA AS Empresa,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS.CD_FILIAL AS Filial,");
            sql.AppendLine("	TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_LANCAMENTO AS Lancamento,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS DocumentoEmitente,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS DocumentoDestinatario,");
            sql.AppendLine("	NULL AS ChaveAcessoNotaFiscal");
            sql.AppendLine("FROM TBL_MATERIAIS_CONTAGEM_ESTOQUE");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS");
            sql.AppendLine("	ON TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_LANCAMENTO = TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_LANCAMENTO");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS");
            sql.AppendLine("	ON TBL_MATERIAIS.CD_MATERIAL = TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_MATERIAL");
            sql.AppendLine("	AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS");
            sql.AppendLine("	ON TBL_EMPRESAS.CD_EMPRESA = TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_EMPRESA ");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS");
            sql.AppendLine("	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_FILIAL");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGROTOXICOS");
            sql.AppendLine("	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS.CD_MATERIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE ");
            sql.AppendLine("	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ");
            sql.AppendLine("	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_EMPRESAS_FILIAIS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES ");
            sql.AppendLine("	ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("WHERE TBL_MATERIAIS_CONTAGEM_ESTOQUE.CD_STATUS = 2");
            sql.AppendLine("	AND NR_QUANTIDADE_ESTOQUE <= 0");

            sql.AppendLine("");
            sql.AppendLine("UNION ALL");
            sql.AppendLine("");

            // Usage and other exits: issued notes with CD_OPERACAO 2 that a generated receituário
            // points to through CD_LANCAMENTO_OUTRAS.
            sql.AppendLine("-- --  SAÍDA / USO");
            sql.AppendLine("");
            sql.AppendLine("SELECT TBL_NOTAS_EMITIDAS_ITENS.CD_Material AS idAgrotoxicoMovimentacao,");
            sql.AppendLine("	TBL_MATERIAIS.DS_MATERIAL AS dsMaterial,");
            sql.AppendLine("	NR_REGISTRO_CIDASC AS nrRegistro,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM as Item,");
            // X_NOTA_USO_CONSUMO = 1 makes the row 'US' with no series and no note number. Any
            // other value, NULL included, makes it 'VE' with both filled. All three CASE
            // expressions use the same test, so they always agree.
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN TBL_TIPO_DOCUMENTOS.X_NOTA_USO_CONSUMO = 1 THEN 'US'");
            sql.AppendLine("		ELSE 'VE'");
            sql.AppendLine("	END AS csTipoOperacao,");
            sql.AppendLine("	'S' AS flOperacao,");
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN TBL_TIPO_DOCUMENTOS.X_NOTA_USO_CONSUMO = 1 THEN NULL");
            sql.AppendLine("		ELSE TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.NR_SERIE_DANFE");
            sql.AppendLine("	END AS dsSerieNotaFiscal,");
            sql.AppendLine("	CASE ");
            sql.AppendLine("		WHEN TBL_TIPO_DOCUMENTOS.X_NOTA_USO_CONSUMO = 1 THEN NULL");
            sql.AppendLine("		ELSE TBL_NOTAS_EMITIDAS.NR_DOCUMENTO");
            sql.AppendLine("	END AS nrNotaFiscal,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ_SEM_FORMATO AS nrDocumento,");
            sql.AppendLine("	TBL_ENDERECO_CIDADES.CD_RAIS AS cdMunicipio,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DT_EMISSAO AS dtOperacao,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.CD_LOTE AS nrLote,");
            sql.AppendLine("	TBL_MATERIAIS_AGROTOXICOS.CD_AGROTOXICO_CIDASC AS cdAgrotoxico,");
            sql.AppendLine("	TBL_MATERIAIS_UNIDADE.CD_UNIDADE_MEDIDA_AGROTOXICO AS cdAgrotoxicoMedida,");
            sql.AppendLine("	TBL_RECEITUARIOS_GERADOS.NR_ART AS nrArt,");
            sql.AppendLine("	TBL_RECEITUARIOS_GERADOS.NR_RECEITA AS nrReceituario,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE AS qtMovimentada,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.DS_OBS AS dsObservacao,");
            //Utilizados para controle
            sql.AppendLine("	TBL_EMPRESAS.CD_EMPRESA AS Empresa,");
            sql.AppendLine("	TBL_EMPRESAS_FILIAIS.CD_FILIAL AS Filial,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.CD_NOTA AS Lancamento,");
            sql.AppendLine("	TBL_EMPRESAS.NR_CNPJCPF AS DocumentoEmitente,");
            sql.AppendLine("	TBL_ENTIDADES.NR_CPFCNPJ AS DocumentoDestinatario,");
            sql.AppendLine("	TBL_NOTAS_EMITIDAS.NR_CHAVE_NFE AS ChaveAcessoNotaFiscal");
            sql.AppendLine("FROM TBL_NOTAS_EMITIDAS");
            sql.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS_ITENS	ON TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL AND TBL_MATERIAIS.X_AGROTOXICO = 1");
            sql.AppendLine("INNER JOIN TBL_TIPO_DOCUMENTOS	ON TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO = TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO AND CD_OPERACAO = 2 ");
            // The receituário is matched by CD_LANCAMENTO_OUTRAS against the note's CD_NOTA, so
            // only notes with such a link are exported. Billing-note sales are matched by
            // CD_LANCAMENTO in the sales branch instead.
            sql.AppendLine("INNER JOIN TBL_RECEITUARIOS_GERADOS	ON TBL_RECEITUARIOS_GERADOS.CD_LANCAMENTO_OUTRAS = TBL_NOTAS_EMITIDAS.CD_NOTA");
            sql.AppendLine("LEFT JOIN TBL_EMPRESAS_FILIAIS_SERIE_NOTAS ON TBL_EMPRESAS_FILIAIS_SERIE_NOTAS.CD_SERIE = TBL_NOTAS_EMITIDAS.CD_SERIE_NF");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS	ON TBL_EMPRESAS.CD_EMPRESA = TBL_NOTAS_EMITIDAS.CD_EMPRESA ");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS	ON TBL_EMPRESAS_FILIAIS.CD_FILIAL = TBL_NOTAS_EMITIDAS.CD_FILIAL");
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_UNIDADE 	ON TBL_MATERIAIS_UNIDADE.CD_UNIDADE = TBL_MATERIAIS.CD_UNIDADE");
            // The CME and CFOP joins add no columns, but they still filter. A document type with
            // no CME row, or whose CD_CFOP_CONTRIBUINTE has no CFOP row, produces no rows.
            sql.AppendLine("INNER JOIN TBL_CME	ON TBL_CME.CD_CME = TBL_TIPO_DOCUMENTOS.CD_CME");
            sql.AppendLine("INNER JOIN TBL_CFOP	ON TBL_CFOP.CD_CFOP = TBL_CME.CD_CFOP_CONTRIBUINTE");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES	ON TBL_ENTIDADES.CD_ENTIDADE = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES   ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            sql.AppendLine("JOIN TBL_MATERIAIS_AGROTOXICOS	ON TBL_MATERIAIS_AGROTOXICOS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            sql.AppendLine("WHERE TBL_NOTAS_EMITIDAS.CD_STATUS = 2");
            // The caller's filter and the EXISTS subquery refer to MOVIMENTACOES by its inner
            // names (flOperacao, csTipoOperacao, Lancamento ...). Aliases from the outer SELECT
            // list are not visible in a WHERE at the same level.
            sql.AppendLine(") MOVIMENTACOES");

            // string.Format writes a null parametros as an empty line. Like an empty string, that
            // leaves the following AND without a WHERE.
            sql.AppendLine(string.Format("{0}", parametros));

            // Cancelar asks for movements already recorded as transmitted; every other
            // CidascTipoExportacao value asks for movements not yet recorded.
            string exists = tipoExportacao == CidascTipoExportacao.Cancelar ? "EXISTS" : "NOT EXISTS";

            // The subquery matches on exactly the six values InsertMovimentacoes stores, comparing
            // DS_FLUXO with flOperacao. For example, a sale item with Lancamento 10, Item 2, 'VE',
            // 'S', Empresa 1 and Filial 1 disappears from normal listings once a transmitted row
            // with those six values exists.
            sql.AppendLine(string.Format("AND {0}(SELECT * FROM TBL_MOVIMENTACOES_AGROTOXICOS_TRANSMITIDOS WHERE CD_LANCAMENTO = MOVIMENTACOES.Lancamento AND CD_ITEM = MOVIMENTACOES.Item AND DS_TIPO_OPERACAO = MOVIMENTACOES.csTipoOperacao AND DS_FLUXO = MOVIMENTACOES.flOperacao AND CD_EMPRESA = MOVIMENTACOES.Empresa AND CD_FILIAL = MOVIMENTACOES.Filial)", exists));

            return sql.ToString();
        }

        /// <summary>
        /// Builds the INSERT that records one movement as transmitted. The transmission code and
        /// the user come from the caller, and DT_TRANSMISSAO comes from the local clock.
        /// </summary>
        private string ObterSqlInsertMovimentacoes(MovimentacaoAgrotoxico movimentacaoAgrotoxico, int codigoTransmitido, int codigoUsuario)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("INSERT INTO TBL_MOVIMENTACOES_AGROTOXICOS_TRANSMITIDOS(");
            sql.AppendLine("	  CD_LANCAMENTO");
            sql.AppendLine("	, CD_ITEM");
            sql.AppendLine("	, DS_TIPO_OPERACAO");
            sql.AppendLine("	, DS_FLUXO");
            sql.AppendLine("	, CD_CODIGO_TRANSMISSAO");
            sql.AppendLine("	, CD_EMPRESA");
            sql.AppendLine("	, CD_FILIAL");
            sql.AppendLine("	, DT_TRANSMISSAO");
            sql.AppendLine("	, CD_USUARIO");
            sql.AppendLine(") VALUES (");
            // Numeric fields are written bare. TipoOperacao and Operacao are wrapped in quotes, so
            // they are expected to hold the short codes produced by the query ('CO', 'DE', 'TR',
            // 'VE', 'AC', 'US' and 'E'/'S').
            sql.AppendLine(string.Format("	  {0}", movimentacaoAgrotoxico.CodigoLancamento));
            sql.AppendLine(string.Format("	, {0}", movimentacaoAgrotoxico.ItemLancamento));
            sql.AppendLine(string.Format("	, '{0}'", movimentacaoAgrotoxico.TipoOperacao));
            // Operacao, the query's flOperacao, goes into DS_FLUXO, the column that
            // DeletarReceituarioTransmitido compares with its fluxo argument.
            sql.AppendLine(string.Format("	, '{0}'", movimentacaoAgrotoxico.Operacao));
            // CD_CODIGO_TRANSMISSAO is not part of the key the query checks. Two inserts for the
            // same movement with different codes therefore both mark that same movement as
            // transmitted.
            sql.AppendLine(string.Format("	, {0}", codigoTransmitido));
            sql.AppendLine(string.Format("	, {0}", movimentacaoAgrotoxico.CodigoEmpresa));
            sql.AppendLine(string.Format("	, {0}", movimentacaoAgrotoxico.CodigoFilial));
            // The date is written as eight-digit text in year, month, day order, taken from
            // DateTime.Now. It reflects the local time zone of the machine running this code, not
            // UTC.
            sql.AppendLine(string.Format("	, '{0}'", DateTime.Now.ToString("yyyyMMdd")));
            sql.AppendLine(string.Format("	, {0}", codigoUsuario));
            sql.AppendLine(")");


            return sql.ToString();
        }
    }
}
