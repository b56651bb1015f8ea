/*
 * Stages invoice data in per-user temporary tables (TMP_NFE_DANFE and its item, installment and
 * message tables) and reads back what a document renderer needs, all through one IRepositorioBase.
 * Each user's rows are separated by CD_USUARIO, so several users can build batches in parallel. A
 * run first clears the user's temp rows. It then inserts the header rows, for sales invoices from
 * SRE_NFE_FATURAMENTO_DANFE or for other notes from SRE_NFE_OUTRAS_NOTAS_DANFE. Only after that
 * can the logo, installment, message, product and service steps run, because they join the user's
 * header rows. Barcode and QR images, company settings, saved XML and error logging are separate
 * calls around that sequence.
 */
using Dapper;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.ConfEmpresa;
using Mivorio.Empresarial.Entities.Danfe;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Danfe
{
    /// <summary>
    /// Has no state besides the injected repository, so one instance can serve any number of users;
    /// which rows a call reads or writes depends only on the codes passed in.
    /// </summary>
    public class DanfeRepositorio
    {
        /// <summary>
        /// Every read and write in this class goes through this object. ExecutarComandoDireto takes
        /// a Dapper CommandDefinition with bound parameters, ExecutarComando and Query take
        /// finished SQL text, and the BuscarPorQuery family maps result columns to the requested
        /// type.
        /// </summary>
        private readonly IRepositorioBase _repositorio;

        public DanfeRepositorio(IRepositorioBase repositorioBase)
        {
            _repositorio = repositorioBase;
        }

        public void AtualizarCodBarrasDanfe(int codigo, byte[] imagem)
        {
            var stsql = $"UPDATE TMP_NFE_DANFE SET IM_CODIGO_BARRAS = @imagem WHERE CD_ID = {codigo}";

            // CommandFlags.Buffered tells Dapper to read any result fully before returning; for an
            // UPDATE it mainly packages SQL and parameters for ExecutarComandoDireto.
            var command = new CommandDefinition(stsql, new { imagem = imagem }, flags: CommandFlags.Buffered);

            _repositorio.ExecutarComandoDireto(command);
        }

        /// <summary>
        /// Sets the QR code image on every temp header row whose NR_CHAVE_NFE equals the given
        /// access key. There is no CD_USUARIO condition, so rows for the same key staged by
        /// different users all receive the image. Key and image are both bound parameters.
        /// </summary>
        public void AtualizarQrCodeDanfe(string chaveAcesso, byte[] imagem)
        {
            var stsql = "UPDATE TMP_NFE_DANFE SET IM_QRCODE = @imagem WHERE NR_CHAVE_NFE = @chaveAcesso";

            var command = new CommandDefinition(stsql, new { imagem = imagem, chaveAcesso = chaveAcesso }, flags: CommandFlags.Buffered);

            _repositorio.ExecutarComandoDireto(command);
        }

        /// <summary>
        /// Returns a company with only its Descricao filled, because DS_EMPRESA is aliased to that
        /// property name for the mapper; every other property keeps its default.
        /// </summary>
        public Entities.Empresa.Empresa ObterEmpresa(int codigoEmpresa)
        {
            var sqlBuilder = $"SELECT DS_EMPRESA AS Descricao FROM TBL_EMPRESAS WHERE CD_EMPRESA = {codigoEmpresa}";

            return _repositorio.BuscarPorQuery<Entities.Empresa.Empresa>(sqlBuilder);
        }

        /// <summary>
        /// Reads DANFE layout, company name, CNPJ and a software module label for one company and
        /// branch from SEL_EMPRESAS_FILIAIS. The aliases must match ConfiguracaoEmpresa property
        /// names for the mapping to fill them.
        /// </summary>
        public ConfiguracaoEmpresa ObterConfiguracoesEmpresa(int codigoEmpresa, int codigoFilial)
        {
            var sqlBuilder = new StringBuilder();

            // The CASE handles one special value. When DS_SOFTWARE_NFSE is exactly 'PRÓPRIO DO
            // MUNICÍPIO', moduloSoftwareNota becomes the branch's CD_RAIS_FILIAL turned into text,
            // for example 1234 becomes '1234'. Any other value of DS_SOFTWARE_NFSE is returned as
            // it is.
            sqlBuilder.AppendLine("SELECT X_DANFE_PAI_RET AS layoutDanfeRetrato,DS_EMPRESA As nomeEmpresa, NR_CPFCNPJ AS cnpjEmpresa,(SELECT CASE WHEN DS_SOFTWARE_NFSE = 'PRÓPRIO DO MUNICÍPIO' THEN ( SELECT CONVERT( VARCHAR, CD_RAIS_FILIAL) ");
            // The inner subquery filters the view by the same company and branch again, so it
            // should yield one row; if the view had several rows for that pair, the scalar
            // subquery would raise an error.
            sqlBuilder.AppendLine($"FROM SEL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}) ELSE DS_SOFTWARE_NFSE END) AS moduloSoftwareNota ");
            sqlBuilder.AppendLine($"FROM SEL_EMPRESAS_FILIAIS WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");

            return _repositorio.BuscarPorQuery<ConfiguracaoEmpresa>(sqlBuilder.ToString());
        }

        /// <summary>
        /// Reads DT_GERACAO_ARQUIVOS from the system defaults table, which this code treats as
        /// holding a single row; no WHERE clause selects among several.
        /// </summary>
        public DateTime DataGeracaoArquivos()
        {
            var sqlBuilder = "SELECT DT_GERACAO_ARQUIVOS FROM TBL_CONFIGURACOES_PADRAO_SISTEMA";

            return _repositorio.BuscarPorQuery<DateTime>(sqlBuilder);
        }

        /// <summary>
        /// Loads a sales invoice by document number through the generated query, which receives
        /// only the WHERE fragment, and then adds a status description when the invoice has a
        /// status code above zero.
        /// </summary>
        public NotaFiscal ObterDadosNotaFaturamento(int numeroDocumento)
        {
            var nota = _repositorio.BuscarPorQueryGerador<NotaFiscal>($"NR_DOCUMENTO = {numeroDocumento}");

            // A missing invoice (null) or a status code of zero or below skips the second query,
            // and DescricaoStatusRetornoNfe then keeps whatever value NotaFiscal gives it by
            // default.
            if (nota != null && nota.CodigoStatusNfeRetorno > 0)
            {
                // ISNULL turns a stored null description into an empty string, so a status row
                // that exists but has no text gives "" rather than null.
                nota.DescricaoStatusRetornoNfe = _repositorio.BuscarPorQuery<string>($"SELECT ISNULL(DS_STATUS_RETORNO, '') FROM TBL_NFE_STATUS_RETORNO WHERE CD_STATUS_RETORNO = {nota.CodigoStatusNfeRetorno}");
            }

            return nota;
        }

        /// <summary>
        /// Both the table name and the filter are placed as raw SQL text, so the caller must pass a
        /// valid table or view and a complete boolean expression, for example "CD_LANCAMENTO = 10".
        /// The first CD_EMPRESA is mapped to an int.
        /// </summary>
        public int CodigoEmpresa(string tabela, string filtro)
        {
            return _repositorio.BuscarPorQuery<int>($"SELECT CD_EMPRESA FROM {tabela} WHERE {filtro} ");
        }

        /// <summary>
        /// Same shape as CodigoEmpresa but reads CD_FILIAL; both take their table and filter as raw
        /// SQL text, and the two are normally called with the same pair to find a note's company
        /// and branch.
        /// </summary>
        public int CodigoFilial(string tabela, string filtro)
        {
            return _repositorio.BuscarPorQuery<int>($"SELECT CD_FILIAL FROM {tabela} WHERE {filtro} ");
        }

        /// <summary>
        /// Gets one staged header row for a user and launch through the generated query, with only
        /// the WHERE fragment written here. The row exists only after one of the header insert
        /// methods has run for that user.
        /// </summary>
        public NfeDanfe ObterDadosDanfeNotaVenda(int codigoUsuario, int codigoLancamento)
        {
            return _repositorio.BuscarPorQueryGerador<NfeDanfe>($"CD_USUARIO = {codigoUsuario} AND CD_LANCAMENTO = {codigoLancamento}");
        }

        /// <summary>
        /// Lists the user's staged headers with just four fields: launch, document number, temp row
        /// id and access key. The id feeds AtualizarCodBarrasDanfe and the key feeds
        /// AtualizarQrCodeDanfe.
        /// </summary>
        public List<NfeDanfe> ObterDadosDanfeNotaVenda(int codigoUsuario)
        {
            var sqlBuilder = new StringBuilder();

            // Each alias must equal a NfeDanfe property name; a column without a matching alias
            // would be left at its default on every element.
            sqlBuilder.AppendLine("SELECT CD_LANCAMENTO as CodigoLancamento,");
            sqlBuilder.AppendLine("       NR_DOCUMENTO as NumeroDocumento,");
            sqlBuilder.AppendLine("       CD_ID as Codigo,");
            sqlBuilder.AppendLine("       NR_CHAVE_NFE as ChaveNfe");
            sqlBuilder.AppendLine("FROM TMP_NFE_DANFE");
            sqlBuilder.AppendLine($"WHERE CD_USUARIO = {codigoUsuario}");

            // ToList reads every row into memory before returning; a user with no staged rows gets
            // an empty list.
            return _repositorio.BuscarTodosPorQuery<NfeDanfe>(sqlBuilder.ToString()).ToList();
        }

        /// <summary>
        /// Clears the user's header rows in TMP_NFE_DANFE. The insert methods do not check for
        /// existing rows, so running a header insert twice without this delete stages each note
        /// twice.
        /// </summary>
        public void ExcluirRegistrosDanfeTabelaTemporaria(int codigoUsuario)
        {
            var stSql = $"DELETE FROM TMP_NFE_DANFE WHERE CD_USUARIO = {codigoUsuario}";

            _repositorio.ExecutarComando(stSql);
        }

        /// <summary>
        /// Clears the user's rows in the shared product and service temp table, which both the
        /// product and service inserts fill. Like the header delete, it touches only rows with this
        /// CD_USUARIO.
        /// </summary>
        public void ExcluirRegistroProdutosServicosDanfeTabelaTemporaria(int codigoUsuario)
        {
            var stSql = $"DELETE FROM TMP_NFE_DANFE_PRODUTOS_SERVICOS WHERE CD_USUARIO = {codigoUsuario}";
            _repositorio.ExecutarComando(stSql);
        }

        /// <summary>
        /// Copies every sales invoice issued between the two dates that passes the filters below
        /// into the user's temp header rows with a single INSERT ... SELECT. The rows that later
        /// steps attach items, installments and messages to come from this call.
        /// </summary>
        public void InserirDadosDanfeNotaFiscal(int codigoUsuario, DateTime dataInicial, DateTime dataFinal)
        {
            var queryInserirNotaFiscal = new StringBuilder();

            // Columns in this list and expressions in the SELECT below are matched by position
            // only. Adding, removing or moving a column in one list without the same change in the
            // other shifts every value after it into the wrong column.
            queryInserirNotaFiscal.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE(CD_USUARIO     , CD_LANCAMENTO                          , CD_STATUS_NFE_RETORNO                          , NR_TIPO_NFE                          , NR_SERIE_DANFE                          , DS_NUMERACAO_VOLUMES                          , CD_OPERACAO, NR_ORDEM_COMPRA                          ,CD_CLIENTE                          , DS_CLIENTE, DS_EMAIL_EMITENTE, NR_DDD_EMITENTE, NR_DOCUMENTO                                     , DS_EMITENTE, DS_ENDERECO_EMITENTE                  , DS_BAIRRO_EMITENTE, NR_NUMERO_EMITENTE, NR_TELEFONE_EMITENTE, DS_CIDADE_EMITENTE, DS_UF_EMITENTE, IM_CODIGO_BARRAS                          , NR_IE_EMITENTE, NR_IE_SUBSTITUTO_EMITENTE, NR_INSCMUNICIPAL_EMITENTE, NR_CPFCNPJ_EMITENTE, DS_ENDERECO_CLIENTE                  , DS_COMPLEMENTO_CLIENTE, DS_BAIRRO_CLIENTE, NR_CEP_FILIAL, NR_CEP_CLIENTE, NR_NUMERO_CLIENTE, NR_DDD_CLIENTE, NR_TELEFONE_CLIENTE, DS_CIDADE_CLIENTE, DS_UF_CLIENTE, NR_CPFCNPJ_CLIENTE, NR_IE_CLIENTE                                                                  , CD_FRETE                          , NR_ANTT, NR_PLACA                         ,  DS_UF_PLACA, DS_TRANSPORTADOR, DS_ENDERECO_TRANSPORTADOR                  , DS_BAIRRO_TRANSPORTADOR, NR_NUMERO_TRANSPORTADOR, DS_CIDADE_TRANSPORTADOR, DS_UF_TRANSPORTADOR, NR_CPFCNPJ_TRANSPORTADOR, NR_IE_TRANSPORTADOR, DS_OBS                                                              , NR_PROTOCOLO_NFE                          , DT_PROTOCOLO_NFE                          , DS_ESPECIE                          , DS_MARCA                          , NR_QUANTIDADE                          , NR_PESO_BRUTO                          , NR_PESO_LIQUIDO                          , NR_CHAVE_NFE                          , DT_EMISSAO                          , DT_SAIDA                          , HR_SAIDA                          , VL_FRETE                          , VL_SEGURO                          , VL_OUTRAS                          , VL_DESCONTO                          , VL_PRODUTOS                          , VL_SERVICOS                          , VL_TOTAL                          , VL_BASE_ICMS                          , VL_BASE_ICMS_SUBST                          , Vl_ICMS                          , Vl_ICMS_SUBST                          , Vl_IPI                          , VL_BASE_ISS                          , Vl_ISS                          , NR_ALIQUOTA_TRIBUTOS_NF                          , VL_TRIBUTOS_NF                          , DS_HOME_PAGE_EMITENTE, NR_PLACA_REBOQUE, NR_PLACA_REBOQUE_EXTRA, NR_ANTT_REBOQUE, NR_ANTT_REBOQUE_EXTRA, DS_UF_PLACA_REBOQUE, DS_UF_PLACA_REBOQUE_EXTRA, NR_CHAVE_FSDA                          , DS_CLIENTE_RETIRADA, NR_CPFCNPJ_CLIENTE_RETIRADA, NR_IE_CLIENTE_RETIRADA, DS_ENDERECO_RETIRADA, DS_BAIRRO_RETIRADA, NR_CEP_RETIRADA, DS_CIDADE_RETIRADA, DS_UF_RETIRADA, NR_FONE_RETIRADA) ");
            // CD_OPERACAO is fixed at 1 for this source. DS_OBS joins the invoice message and the
            // observation, with null treated as empty: message 'A' and observation null gives 'A'.
            // Addresses are cut to 60 characters. The client state registration keeps at most 20
            // characters: length 25 gives 20, length 12 keeps all 12.
            queryInserirNotaFiscal.AppendLine($"                       SELECT {codigoUsuario}, SRE_NFE_FATURAMENTO_DANFE.CD_LANCAMENTO, SRE_NFE_FATURAMENTO_DANFE.CD_STATUS_NFE_RETORNO, SRE_NFE_FATURAMENTO_DANFE.NR_TIPO_NFE, SRE_NFE_FATURAMENTO_DANFE.NR_SERIE_DANFE, SRE_NFE_FATURAMENTO_DANFE.DS_NUMERACAO_VOLUMES, 1,           SRE_NFE_FATURAMENTO_DANFE.NR_ORDEM_COMPRA,SRE_NFE_FATURAMENTO_DANFE.CD_CLIENTE, DS_CLIENTE, DS_EMAIL_EMITENTE, NR_DDD_EMITENTE, ISNULL(SRE_NFE_FATURAMENTO_DANFE.NR_DOCUMENTO, 0), DS_EMITENTE, SUBSTRING(DS_ENDERECO_EMITENTE, 1, 60), DS_BAIRRO_EMITENTE, NR_NUMERO_EMITENTE, NR_TELEFONE_EMITENTE, DS_CIDADE_EMITENTE, DS_UF_EMITENTE, SRE_NFE_FATURAMENTO_DANFE.IM_CODIGO_BARRAS, NR_IE_EMITENTE, NR_IE_SUBSTITUTO_EMITENTE, NR_INSCMUNICIPAL_EMITENTE, NR_CPFCNPJ_EMITENTE, SUBSTRING(DS_ENDERECO_CLIENTE, 1, 60), DS_COMPLEMENTO_CLIENTE, DS_BAIRRO_CLIENTE, NR_CEP_FILIAL, NR_CEP_CLIENTE, NR_NUMERO_CLIENTE, NR_DDD_CLIENTE, NR_TELEFONE_CLIENTE, DS_CIDADE_CLIENTE, DS_UF_CLIENTE, NR_CPFCNPJ_CLIENTE, SUBSTRING(NR_IE_CLIENTE,1, IIF(LEN(NR_IE_CLIENTE) <= 20,LEN(NR_IE_CLIENTE),20)), SRE_NFE_FATURAMENTO_DANFE.CD_FRETE, NR_ANTT, SRE_NFE_FATURAMENTO_DANFE.NR_PLACA, DS_UF_PLACA, DS_TRANSPORTADOR, SUBSTRING(DS_ENDERECO_TRANSPORTADOR, 1, 60), DS_BAIRRO_TRANSPORTADOR, NR_NUMERO_TRANSPORTADOR, DS_CIDADE_TRANSPORTADOR, DS_UF_TRANSPORTADOR, NR_CPFCNPJ_TRANSPORTADOR, NR_IE_TRANSPORTADOR, ISNULL(DS_MENSAGEM,'') + ISNULL(SRE_NFE_FATURAMENTO_DANFE.DS_OBS,''), SRE_NFE_FATURAMENTO_DANFE.NR_PROTOCOLO_NFE, SRE_NFE_FATURAMENTO_DANFE.DT_PROTOCOLO_NFE, SRE_NFE_FATURAMENTO_DANFE.DS_ESPECIE, SRE_NFE_FATURAMENTO_DANFE.DS_MARCA, SRE_NFE_FATURAMENTO_DANFE.NR_QUANTIDADE, SRE_NFE_FATURAMENTO_DANFE.NR_PESO_BRUTO, SRE_NFE_FATURAMENTO_DANFE.NR_PESO_LIQUIDO, SRE_NFE_FATURAMENTO_DANFE.NR_CHAVE_NFE, SRE_NFE_FATURAMENTO_DANFE.DT_EMISSAO, SRE_NFE_FATURAMENTO_DANFE.DT_SAIDA, SRE_NFE_FATURAMENTO_DANFE.HR_SAIDA, SRE_NFE_FATURAMENTO_DANFE.VL_FRETE, SRE_NFE_FATURAMENTO_DANFE.VL_SEGURO, SRE_NFE_FATURAMENTO_DANFE.VL_OUTRAS, SRE_NFE_FATURAMENTO_DANFE.VL_DESCONTO, SRE_NFE_FATURAMENTO_DANFE.VL_PRODUTOS, SRE_NFE_FATURAMENTO_DANFE.VL_SERVICOS, SRE_NFE_FATURAMENTO_DANFE.VL_TOTAL, SRE_NFE_FATURAMENTO_DANFE.VL_BASE_ICMS, SRE_NFE_FATURAMENTO_DANFE.VL_BASE_ICMS_SUBST, SRE_NFE_FATURAMENTO_DANFE.Vl_ICMS, SRE_NFE_FATURAMENTO_DANFE.Vl_ICMS_SUBST, SRE_NFE_FATURAMENTO_DANFE.Vl_IPI, SRE_NFE_FATURAMENTO_DANFE.VL_BASE_ISS, SRE_NFE_FATURAMENTO_DANFE.Vl_ISS, SRE_NFE_FATURAMENTO_DANFE.NR_ALIQUOTA_TRIBUTOS_NF, SRE_NFE_FATURAMENTO_DANFE.VL_TRIBUTOS_NF, DS_HOME_PAGE_EMITENTE, NR_PLACA_REBOQUE, NR_PLACA_REBOQUE_EXTRA, NR_ANTT_REBOQUE, NR_ANTT_REBOQUE_EXTRA, DS_UF_PLACA_REBOQUE, DS_UF_PLACA_REBOQUE_EXTRA, SRE_NFE_FATURAMENTO_DANFE.NR_CHAVE_FSDA, DS_CLIENTE_RETIRADA, NR_CPFCNPJ_CLIENTE_RETIRADA, NR_IE_CLIENTE_RETIRADA, DS_ENDERECO_RETIRADA, DS_BAIRRO_RETIRADA, NR_CEP_RETIRADA, DS_CIDADE_RETIRADA, DS_UF_RETIRADA, NR_FONE_RETIRADA");
            queryInserirNotaFiscal.AppendLine("FROM DBO.SRE_NFE_FATURAMENTO_DANFE ");
            // The inner join keeps only rows that also exist in TBL_NOTAS_FATURAMENTO, whose
            // CD_STATUS_NFSE is used in the WHERE clause below.
            queryInserirNotaFiscal.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = SRE_NFE_FATURAMENTO_DANFE.CD_LANCAMENTO                                        ");
            // With the WHERE test for a null CD_LANCAMENTO, this left join works as an anti-join:
            // a launch that already has a log row with X_NOTA_FISCAL = 1 is left out, so notes
            // logged there are not staged again.
            queryInserirNotaFiscal.AppendLine("LEFT JOIN TBL_LOG_EXPORTACAO_ARQUIVOS ON TBL_LOG_EXPORTACAO_ARQUIVOS.CD_LANCAMENTO = SRE_NFE_FATURAMENTO_DANFE.CD_LANCAMENTO AND");
            queryInserirNotaFiscal.AppendLine("                                         TBL_LOG_EXPORTACAO_ARQUIVOS.X_NOTA_FISCAL = 1");
            // The :s format writes each date as "yyyy-MM-ddTHH:mm:ss", which SQL Server reads the
            // same way under any language setting. BETWEEN includes both ends, so a dataFinal at
            // 00:00:00 leaves out notes issued later on that same day.
            queryInserirNotaFiscal.AppendLine($"WHERE SRE_NFE_FATURAMENTO_DANFE.DT_EMISSAO BETWEEN '{dataInicial:s}' AND '{dataFinal:s}' AND");
            queryInserirNotaFiscal.AppendLine("      TBL_LOG_EXPORTACAO_ARQUIVOS.CD_LANCAMENTO IS NULL AND ");
            // Besides the period and the log check, a row must have CD_STATUS 2 and a document
            // number above zero, and then either a NF-e return status of 100 or an NFS-e status of
            // 4 on the invoice table; meeting one of these two is enough.
            queryInserirNotaFiscal.AppendLine("\t  SRE_NFE_FATURAMENTO_DANFE.CD_STATUS = 2 AND ");
            queryInserirNotaFiscal.AppendLine("\t  SRE_NFE_FATURAMENTO_DANFE.NR_DOCUMENTO > 0 AND ");
            queryInserirNotaFiscal.AppendLine("\t  (SRE_NFE_FATURAMENTO_DANFE.CD_STATUS_NFE_RETORNO = 100 OR");
            queryInserirNotaFiscal.AppendLine("\t   TBL_NOTAS_FATURAMENTO.CD_STATUS_NFSE = 4)");

            // Query runs the INSERT text; the number of rows copied is not returned, so callers
            // find out what was staged by reading it back with ObterDadosDanfeNotaVenda.
            _repositorio.Query(queryInserirNotaFiscal.ToString());
        }

        /// <summary>
        /// Copies the company logo onto every staged header row of the user. It must run after a
        /// header insert, because it only updates rows that already exist.
        /// </summary>
        public void AtualizarLogoDadosDanfe(int codigoEmpresa, int codigoUsuario)
        {
            var queryAtualizarLogo = new StringBuilder();

            // The DECLARE and the UPDATE go in one batch because a T-SQL variable only lives for
            // its batch. If the company has no row or no logo, @logo is null and the user's logo
            // column is set to null.
            queryAtualizarLogo.AppendLine($"DECLARE @logo as varbinary(max) = (select DS_LOGOMARCA from TBL_EMPRESAS WHERE CD_EMPRESA = {codigoEmpresa})");
            queryAtualizarLogo.AppendLine(string.Empty);
            queryAtualizarLogo.AppendLine($"UPDATE TMP_NFE_DANFE SET IM_LOGOMARCA = @logo where CD_USUARIO = {codigoUsuario}");

            _repositorio.Query(queryAtualizarLogo.ToString());
        }

        /// <summary>
        /// Copies installments of the user's staged sales invoices into TMP_NFE_DANFE_PARCELAS. The
        /// header rows must already exist, since the join on TMP_NFE_DANFE and CD_USUARIO picks
        /// which launches count.
        /// </summary>
        public void InserirDadosParcelasDanfeNotaFiscal(int codigoUsuario)
        {
            var queryInserirNotaFiscalParcelas = new StringBuilder();
            queryInserirNotaFiscalParcelas.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE_PARCELAS(CD_LANCAMENTO              , CD_USUARIO     , VL_PARCELA, NR_PARCELA, DT_VENCIMENTO, NR_PARCELAS, NR_DOCUMENTO) ");
            // The document number comes from the staged header rather than the installment view,
            // so each installment carries the same number as its header, which the header insert
            // set to 0 when it was null.
            queryInserirNotaFiscalParcelas.AppendLine($"                             SELECT    TMP_NFE_DANFE.CD_LANCAMENTO, {codigoUsuario}, VL_PARCELA, NR_PARCELA, DT_VENCIMENTO, NR_PARCELAS, TMP_NFE_DANFE.NR_DOCUMENTO       ");
            queryInserirNotaFiscalParcelas.AppendLine("                             FROM DBO.SEL_NOTAS_FATURAMENTO_PARCELAS ");
            queryInserirNotaFiscalParcelas.AppendLine("                             INNER JOIN TMP_NFE_DANFE ON TMP_NFE_DANFE.CD_LANCAMENTO = SEL_NOTAS_FATURAMENTO_PARCELAS.CD_LANCAMENTO AND");
            queryInserirNotaFiscalParcelas.AppendLine($"                                                         TMP_NFE_DANFE.CD_USUARIO = {codigoUsuario}");
            // Only installments whose X_DETALHAR_PARCELAS_XML_NFE flag is 1 are copied; notes
            // without that flag get no installment rows.
            queryInserirNotaFiscalParcelas.AppendLine("                             WHERE (X_DETALHAR_PARCELAS_XML_NFE = 1)");

            _repositorio.Query(queryInserirNotaFiscalParcelas.ToString());
        }

        /// <summary>
        /// Copies every standard message of the user's staged sales invoices into
        /// TMP_NFE_DANFE_MENSAGENS_PADRAO, one row per message, with no extra filter. It needs the
        /// header rows from the earlier insert.
        /// </summary>
        public void InserirDadosMensagensDanfeNotaFiscal(int codigoUsuario)
        {
            var queryInserirNotaFiscalMensagensPadroes = new StringBuilder();
            queryInserirNotaFiscalMensagensPadroes.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE_MENSAGENS_PADRAO(CD_USUARIO    ,  CD_LANCAMENTO              , DS_MENSAGEM) ");
            queryInserirNotaFiscalMensagensPadroes.AppendLine($"                                    SELECT    {codigoUsuario},  TMP_NFE_DANFE.CD_LANCAMENTO, DS_MENSAGEM");
            queryInserirNotaFiscalMensagensPadroes.AppendLine("                                    FROM DBO.TBL_NOTAS_FATURAMENTO_MENSAGENS");
            queryInserirNotaFiscalMensagensPadroes.AppendLine("                                    INNER JOIN TMP_NFE_DANFE ON TMP_NFE_DANFE.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_MENSAGENS.CD_LANCAMENTO AND");
            queryInserirNotaFiscalMensagensPadroes.AppendLine($"                                                                TMP_NFE_DANFE.CD_USUARIO = {codigoUsuario}");

            _repositorio.Query(queryInserirNotaFiscalMensagensPadroes.ToString());
        }

        /// <summary>
        /// Adds service lines of the user's staged sales invoices to the same temp table that holds
        /// product lines, so one document reads both from a single table. It must run after the
        /// header insert.
        /// </summary>
        public void InserirDadosServicosDanfeNotaFiscal(int codigoUsuario)
        {
            var queryInserirNotaFiscalServicos = new StringBuilder();
            queryInserirNotaFiscalServicos.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE_PRODUTOS_SERVICOS(CD_USUARIO    ,CD_LANCAMENTO              , CD_MATERIAL, CD_CME, CD_NCM, DS_SITTRIBUTARIA, DS_CFOP, DS_NATUREZA, DS_MATERIAL,                   DS_UNIDADE, NR_QUANTIDADE                                   , VL_UNITARIO, VL_TOTAL                                   , DS_ENDERECO_ENTREGA_EMBALAGEM, DS_INFO_ADICIONAL_NFE, VL_DESCONTO_ITEM) ");
            // The service code goes into CD_MATERIAL and the description is cut to 120 characters.
            // The delivery address is always empty text. The discount is the item discount plus
            // the shared-out discount, for example 5.00 + 1.50 = 6.50; if either one is null, the
            // sum is null.
            queryInserirNotaFiscalServicos.AppendLine($"                                 SELECT        {codigoUsuario},TMP_NFE_DANFE.CD_LANCAMENTO, CD_SERVICO,  CD_CME, CD_NCM, DS_SITTRIBUTARIA, DS_CFOP, DS_NATUREZA, SUBSTRING(DS_SERVICO, 1, 120), DS_UNIDADE, SRE_NFE_FATURAMENTO_DANFE_SERVICOS.NR_QUANTIDADE, VL_UNITARIO, SRE_NFE_FATURAMENTO_DANFE_SERVICOS.VL_TOTAL, '',                            DS_INFO_ADICIONAL_NFE, VL_DESCONTO_ITEM + VL_DESCONTO_RATEADO ");
            queryInserirNotaFiscalServicos.AppendLine("                                 FROM DBO.SRE_NFE_FATURAMENTO_DANFE_SERVICOS ");
            queryInserirNotaFiscalServicos.AppendLine("                                 INNER JOIN TMP_NFE_DANFE ON TMP_NFE_DANFE.CD_LANCAMENTO = SRE_NFE_FATURAMENTO_DANFE_SERVICOS.CD_LANCAMENTO AND");
            queryInserirNotaFiscalServicos.AppendLine($"                                                             TMP_NFE_DANFE.CD_USUARIO = {codigoUsuario}");

            _repositorio.Query(queryInserirNotaFiscalServicos.ToString());
        }

        /// <summary>
        /// Adds product lines of the user's staged sales invoices to the shared temp item table,
        /// filling tax totals, the customer's own product code and vehicle data in one INSERT ...
        /// SELECT. It relies on the header rows from InserirDadosDanfeNotaFiscal.
        /// </summary>
        public void InserirDadosProdutosDanfeNotaFiscal(int codigoUsuario)
        {
            var queryInserirNotaFiscalProdutos = new StringBuilder();
            // As with the header insert, this column list and the SELECT below are matched by
            // position; the two inline comments below mark the first two positions, user and
            // launch.
            queryInserirNotaFiscalProdutos.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE_PRODUTOS_SERVICOS(CD_USUARIO,          CD_LANCAMENTO, CD_ITEM, CD_MATERIAL, CD_IDENTIFICACAO, CD_MATERIAL_FORNECEDOR,     NR_CODIGO_PRODUTO_NFE, CD_CME, CD_NCM,      DS_ENDERECO_ENTREGA_EMBALAGEM,      DS_SITTRIBUTARIA, DS_CFOP, DS_NATUREZA, DS_MATERIAL,                    DS_UNIDADE, DS_INFO_ADICIONAL_NFE, NR_QUANTIDADE, VL_UNITARIO, VL_TOTAL, VL_BASE_ICMS, VL_ICMS, VL_BASE_ICMS_SUBST, Vl_ICMS_SUBST, VL_IPI, AL_ICMS, AL_IPI, NR_ALIQUOTA_TRIBUTOS_NF, VL_TRIBUTOS_NF, NR_TIPO_OPERACAO, DS_CHASSI, NR_COR, DS_COR, NR_POTENCIA, NR_CILINDRADAS, NR_PESO_LIQUIDO, NR_PESO_BRUTO, NR_SERIE, NR_TIPO_COMBUSTIVEL, NR_MOTOR, NR_CAPACIDADE_TRACAO, NR_DISTANCIA_EIXOS, NR_ANO_MODELO, NR_ANO_FABRICACAO, NR_TIPO_PINTURA, NR_TIPO_VEICULO, NR_ESPECIE_VEICULO, NR_CONDICAO_CHASSI, NR_CONDICAO_VEICULO, NR_CODIGO_MARCA, NR_CODIGO_COR, NR_CAPACIDADE_LOTACAO, DS_RESTRICAO, X_VEICULOS_NOVOS_NFE, VL_DESCONTO_ITEM)");
            queryInserirNotaFiscalProdutos.AppendLine($"SELECT {codigoUsuario} ,"); //Codigo usuario
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO ,"); //codigo lancamento
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.CD_ITEM ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL ,");
            queryInserirNotaFiscalProdutos.AppendLine("       CD_IDENTIFICACAO ,");
            // The supplier code is the newest TBL_MATERIAIS_FORNECEDOR entry by DT_CADASTRO whose
            // supplier is the invoice's client. When none exists, ISNULL falls back to the
            // company's own material code, so the column gets a value whenever CD_MATERIAL has
            // one.
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(");
            queryInserirNotaFiscalProdutos.AppendLine("                (SELECT TOP 1 CD_MATERIAL_FORNECEDOR");
            queryInserirNotaFiscalProdutos.AppendLine("                 FROM TBL_MATERIAIS_FORNECEDOR");
            queryInserirNotaFiscalProdutos.AppendLine("                 WHERE CD_MATERIAL = TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL");
            queryInserirNotaFiscalProdutos.AppendLine("                   AND CD_FORNECEDOR = TBL_NOTAS_FATURAMENTO.CD_CLIENTE");
            queryInserirNotaFiscalProdutos.AppendLine("                 ORDER BY DT_CADASTRO DESC), TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL) AS CD_MATERIAL_FORNECEDOR ,");
            // NR_CODIGO_PRODUTO_NFE takes the plain material code, which is also in CD_MATERIAL
            // two positions earlier.
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.CD_CME ,");
            queryInserirNotaFiscalProdutos.AppendLine("       CD_NCM ,");
            // The delivery address position always gets an empty string here.
            queryInserirNotaFiscalProdutos.AppendLine("       '' ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.DS_SITTRIBUTARIA ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_CFOP ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_NATUREZA ,");
            queryInserirNotaFiscalProdutos.AppendLine("       SUBSTRING(TBL_NOTAS_FATURAMENTO_ITENS.DS_MATERIAL, 1, 120) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_UNIDADE ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_INFO_ADICIONAL_NFE ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.NR_QUANTIDADE ,");
            queryInserirNotaFiscalProdutos.AppendLine("       VL_UNITARIO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.VL_TOTAL ,");
            // Each tax base and value is the stored amount plus its adjustment, for example ICMS
            // 18.00 with an adjustment of -2.00 stages 16.00. A null adjustment makes the whole
            // sum null.
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.VL_BASE_ICMS + dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_AJUSTE_BASE_ICMS AS VL_BASE_ICMS ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.VL_ICMS + dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_AJUSTE_ICMS AS VL_ICMS ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.VL_BASE_ICMS_SUBST + dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_AJUSTE_BASE_ICMS_SUBST AS VL_BASE_ICMS_SUBST ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.VL_ICMS_SUBST + dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_AJUSTE_ICMS_SUBST AS VL_ICMS_SUBST ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.Vl_IPI + dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_AJUSTE_IPI AS VL_IPI ,");
            queryInserirNotaFiscalProdutos.AppendLine("       AL_ICMS ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_FATURAMENTO_ITENS.AL_IPI ,");
            // The tax rate shown is the sum of four rates, each cast to two decimals before
            // adding: 1.20 + 3.40 + 0.50 + 0.10 gives 5.20. The tax value on the next line is
            // built the same way.
            queryInserirNotaFiscalProdutos.AppendLine("       CAST(dbo.TBL_NOTAS_FATURAMENTO_ITENS.NR_ALIQUOTA_TRIBUTOS_NF AS DECIMAL(18, 2)) + CAST(dbo.TBL_NOTAS_FATURAMENTO_ITENS.NR_ALIQUOTA_TRIBUTOS_NF_FEDERAL AS DECIMAL(18, 2)) + CAST(dbo.TBL_NOTAS_FATURAMENTO_ITENS.NR_ALIQUOTA_TRIBUTOS_NF_ESTADUAL AS DECIMAL(18, 2)) + CAST(dbo.TBL_NOTAS_FATURAMENTO_ITENS.NR_ALIQUOTA_TRIBUTOS_NF_MUNICIPAL AS DECIMAL(18, 2)) AS NR_ALIQUOTA_TRIBUTOS_NF ,");
            queryInserirNotaFiscalProdutos.AppendLine("       CAST(dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_TRIBUTOS_NF AS DECIMAL(18, 2)) + CAST(dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_TRIBUTOS_NF_FEDERAL AS DECIMAL(18, 2)) + CAST(dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_TRIBUTOS_NF_ESTADUAL AS DECIMAL(18, 2)) + CAST(dbo.TBL_NOTAS_FATURAMENTO_ITENS.VL_TRIBUTOS_NF_MUNICIPAL AS DECIMAL(18, 2)) AS VL_TRIBUTOS_NF ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_TIPO_OPERACAO ,");
            // The vehicle columns from here on come from the left join on
            // TBL_MATERIAIS_VEICULOS_NOVOS. For items with no vehicle row they are null, except
            // the ones wrapped in ISNULL, which become 0.
            queryInserirNotaFiscalProdutos.AppendLine("       DS_CHASSI ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_COR ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_MATERIAIS_VEICULOS_NOVOS.DS_COR ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(NR_POTENCIA, 0) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(NR_CILINDRADAS, 0) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(dbo.TBL_MATERIAIS_VEICULOS_NOVOS.NR_PESO_LIQUIDO, 0) AS NR_PESO_LIQUIDO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(dbo.TBL_MATERIAIS_VEICULOS_NOVOS.NR_PESO_BRUTO, 0) AS NR_PESO_BRUTO ,");
            // The series is read from the staged header row, not from the item or the material.
            queryInserirNotaFiscalProdutos.AppendLine("       TMP_NFE_DANFE.NR_SERIE ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_TIPO_COMBUSTIVEL ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_MOTOR ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(NR_CAPACIDADE_TRACAO, 0) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_DISTANCIA_EIXOS ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_ANO_MODELO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_ANO_FABRICACAO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_TIPO_PINTURA ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_TIPO_VEICULO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_ESPECIE_VEICULO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CONDICAO_CHASSI ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CONDICAO_VEICULO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CODIGO_MARCA ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CODIGO_COR ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CAPACIDADE_LOTACAO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_RESTRICAO ,");
            // The new-vehicle flag becomes 0 when there is no vehicle row, so the staged column is
            // 0 or the stored flag and never null.
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(X_VEICULOS_NOVOS_NFE, 0) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       VL_DESCONTO_ITEM + VL_DESCONTO_RATEADO");
            // WITH (NOLOCK) reads these tables without taking shared locks, so uncommitted changes
            // by other sessions can be seen. Tables joined without the hint are read normally.
            queryInserirNotaFiscalProdutos.AppendLine("FROM dbo.TBL_NOTAS_FATURAMENTO_ITENS WITH (NOLOCK)");
            // The inner joins to TBL_MATERIAIS and TBL_EMPRESAS drop any item whose material or
            // company row is missing; such items are not staged.
            queryInserirNotaFiscalProdutos.AppendLine("INNER JOIN dbo.TBL_MATERIAIS WITH (NOLOCK) ON dbo.TBL_NOTAS_FATURAMENTO_ITENS.CD_MATERIAL = dbo.TBL_MATERIAIS.CD_MATERIAL");
            queryInserirNotaFiscalProdutos.AppendLine("INNER JOIN dbo.TBL_NOTAS_FATURAMENTO WITH (NOLOCK) ON dbo.TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO = dbo.TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO");
            queryInserirNotaFiscalProdutos.AppendLine("INNER JOIN dbo.TBL_EMPRESAS WITH (NOLOCK) ON dbo.TBL_NOTAS_FATURAMENTO.CD_EMPRESA = dbo.TBL_EMPRESAS.CD_EMPRESA");
            // The CME join matches on both the code and the invoice's company, because one CME
            // code can exist for several companies; without a match, the CME columns are null.
            queryInserirNotaFiscalProdutos.AppendLine("LEFT OUTER JOIN dbo.TBL_CME ON dbo.TBL_NOTAS_FATURAMENTO_ITENS.CD_CME = dbo.TBL_CME.CD_CME");
            queryInserirNotaFiscalProdutos.AppendLine("AND dbo.TBL_NOTAS_FATURAMENTO.CD_EMPRESA = dbo.TBL_CME.CD_EMPRESA");
            queryInserirNotaFiscalProdutos.AppendLine("LEFT OUTER JOIN dbo.TBL_MATERIAIS_VEICULOS_NOVOS ON dbo.TBL_MATERIAIS.CD_MATERIAL = dbo.TBL_MATERIAIS_VEICULOS_NOVOS.CD_MATERIAL");
            // This join limits the copy to launches the user staged and fixes the row set for
            // every column above; CD_USUARIO keeps other users' batches out.
            queryInserirNotaFiscalProdutos.AppendLine("INNER JOIN TMP_NFE_DANFE ON TMP_NFE_DANFE.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_ITENS.CD_LANCAMENTO AND");
            queryInserirNotaFiscalProdutos.AppendLine($"                            TMP_NFE_DANFE.CD_USUARIO = {codigoUsuario}");

            _repositorio.Query(queryInserirNotaFiscalProdutos.ToString());
        }

        /// <summary>
        /// Hands the log entity to the repository's generated insert and returns the int that
        /// InserirGerador gives back, unchanged.
        /// </summary>
        public int GravarLogInsercao(LogExportacaoArquivo log)
        {
            return _repositorio.InserirGerador(log);
        }

        /// <summary>
        /// Reads the DANFE output folder from the system defaults and makes sure it exists before
        /// returning it, so callers can write files there right away.
        /// </summary>
        public string DiretorioGeracao()
        {
            string retorno = _repositorio.BuscarPorQuery<string>("SELECT DS_DIRETORIO_GERACAO_ARQUIVOS_DANFE FROM TBL_CONFIGURACOES_PADRAO_SISTEMA");
            // Directory.CreateDirectory also creates missing parent folders and does nothing when
            // the folder exists. A null or empty setting makes it throw, and the exception is not
            // caught here.
            if (!System.IO.Directory.Exists(retorno))
            {
                System.IO.Directory.CreateDirectory(retorno);
            }

            return retorno;
        }

        /// <summary>
        /// Returns the saved XML of a sales invoice, preferring the NFS-e XML and falling back to
        /// the NF-e XML when the NFS-e column is null.
        /// </summary>
        public byte[] XmlSalvoNotaVenda(int codigoLancamento)
        {
            var sqlBuilder = $"SELECT ISNULL(IM_XML_NFSE, IM_XML) FROM TBL_NOTAS_FATURAMENTO WHERE CD_LANCAMENTO = {codigoLancamento}";

            return  _repositorio.BuscarPorQuery<byte[]>(sqlBuilder);
        }

        /// <summary>
        /// Returns the XML saved for an emitted note in TBL_NOTAS_EMITIDAS; the launch code passed
        /// in is matched against CD_NOTA, the same column that keyed the staging of these notes.
        /// </summary>
        public byte[] XmlSalvoOutrasNotas(int codigoLancamento)
        {
            var sqlBuilder = $"SELECT IM_XML FROM TBL_NOTAS_EMITIDAS WHERE CD_NOTA = {codigoLancamento}";
            
            return _repositorio.BuscarPorQuery<byte[]>(sqlBuilder);
        }

        /// <summary>
        /// Writes an exception into TBL_HISTORICO_ERROS with user 0, form 'DANFE_FENACON' and both
        /// application and terminal set to 'SERVERAPP'. The time is taken on the database server
        /// through CURRENT_TIMESTAMP.
        /// </summary>
        public void GravarLogIntegracaoFenacon(Exception excecao)
        {
            var queryGravarLog = new StringBuilder();
            queryGravarLog.AppendLine("INSERT INTO TBL_HISTORICO_ERROS (CD_USUARIO,DS_FORM        ,DS_ERRO_ADICIONAL    ,DT_CADASTRO      ,DS_APLICACAO,DS_TERMINAL,DS_ERRO)");
            // Each single quote is doubled so the text stays inside its SQL literal: O'Brien
            // becomes O''Brien. A null stack trace or message turns into an empty string through
            // ?. and string concatenation, so an empty literal is stored.
            queryGravarLog.AppendLine("                          VALUES(         0,'DANFE_FENACON', '" + excecao.StackTrace?.Replace("'", "''") + "',CURRENT_TIMESTAMP,'SERVERAPP' ,'SERVERAPP','" + excecao.Message?.Replace("'", "''") + "')");
            _repositorio.Query(queryGravarLog.ToString());
        }

        /// <summary>
        /// Reads NR_ORIGEM_GERACAO_XML from the system defaults table and returns it as an int.
        /// </summary>
        public int BuscaConfiguracaoGeracaoAutomaticaXmlPdf()
        {
            var query = _repositorio.BuscarPorQuery("SELECT NR_ORIGEM_GERACAO_XML FROM TBL_CONFIGURACOES_PADRAO_SISTEMA");

            // The column is read by its name from the row returned by the non-generic
            // BuscarPorQuery and then assigned to an int.
            int configuracaoBuscada = query.NR_ORIGEM_GERACAO_XML;

            return configuracaoBuscada;
        }

        /// <summary>
        /// Does for emitted notes what InserirDadosDanfeNotaFiscal does for sales invoices: it
        /// stages the header rows of the period for the user. The source is
        /// SRE_NFE_OUTRAS_NOTAS_DANFE, matched to TBL_NOTAS_EMITIDAS through CD_NOTA.
        /// </summary>
        public void InserirDadosDanfeOutrasNotas(int codigoUsuario, DateTime dataInicial, DateTime dataFinal)
        {
            var queryInserirNotaFiscal = new StringBuilder();

            // The column list is shorter than the sales version: purchase order, ISS base, tax
            // rate and value, and the pickup fields are not filled here, and CD_OPERACAO comes
            // from the source. The SELECT below must match this list position by position.
            queryInserirNotaFiscal.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE(CD_USUARIO,                            CD_LANCAMENTO,                            CD_STATUS_NFE_RETORNO,                            NR_TIPO_NFE,                            NR_SERIE_DANFE,                            DS_NUMERACAO_VOLUMES,                            CD_OPERACAO,                            CD_CLIENTE,                            DS_CLIENTE,                            DS_EMAIL_EMITENTE,                            NR_DDD_EMITENTE,                                      NR_DOCUMENTO,                            DS_EMITENTE,                                            DS_ENDERECO_EMITENTE,                            DS_BAIRRO_EMITENTE,                            NR_NUMERO_EMITENTE,                            NR_TELEFONE_EMITENTE,                            DS_CIDADE_EMITENTE,                            DS_UF_EMITENTE,                            IM_CODIGO_BARRAS,                            NR_IE_EMITENTE,                            NR_IE_SUBSTITUTO_EMITENTE,                            NR_INSCMUNICIPAL_EMITENTE,                            NR_CPFCNPJ_EMITENTE,                                            DS_ENDERECO_CLIENTE,                            DS_COMPLEMENTO_CLIENTE,                            DS_BAIRRO_CLIENTE,                            NR_CEP_FILIAL,                            NR_CEP_CLIENTE,                            NR_NUMERO_CLIENTE,                            NR_DDD_CLIENTE,                            NR_TELEFONE_CLIENTE,                            DS_CIDADE_CLIENTE,                            DS_UF_CLIENTE,                            NR_CPFCNPJ_CLIENTE,                                              NR_IE_CLIENTE,                            CD_FRETE,                            NR_ANTT,                            NR_PLACA,                            DS_UF_PLACA,                            DS_TRANSPORTADOR,                                            DS_ENDERECO_TRANSPORTADOR,                            DS_BAIRRO_TRANSPORTADOR,                            NR_NUMERO_TRANSPORTADOR,                            DS_CIDADE_TRANSPORTADOR,                            DS_UF_TRANSPORTADOR,                            NR_CPFCNPJ_TRANSPORTADOR,                            NR_IE_TRANSPORTADOR,                            DS_OBS,                            NR_PROTOCOLO_NFE,                            DT_PROTOCOLO_NFE,                            DS_ESPECIE,                            DS_MARCA,                            NR_QUANTIDADE,                            NR_PESO_BRUTO,                            NR_PESO_LIQUIDO,                            NR_CHAVE_NFE,                            DT_EMISSAO,                            DT_SAIDA,                            HR_SAIDA,                            VL_FRETE,                            VL_SEGURO,                            VL_OUTRAS,                            VL_DESCONTO,                            VL_PRODUTOS,                            VL_SERVICOS,                            VL_TOTAL,                            VL_BASE_ICMS,                            VL_BASE_ICMS_SUBST,                            VL_ICMS,                            VL_ICMS_SUBST,                            VL_IPI,                            VL_ISS,                            DS_HOME_PAGE_EMITENTE,                            NR_PLACA_REBOQUE,                            NR_PLACA_REBOQUE_EXTRA,                            NR_ANTT_REBOQUE,                            NR_ANTT_REBOQUE_EXTRA,                            DS_UF_PLACA_REBOQUE,                            DS_UF_PLACA_REBOQUE_EXTRA,                            NR_CHAVE_FSDA)");
            // DS_OBS is copied as it is, with no message joined to it. The client state
            // registration is cut straight to its first 20 characters, and the addresses to 60, as
            // in the sales version.
            queryInserirNotaFiscal.AppendLine($"                 SELECT {codigoUsuario}, SRE_NFE_OUTRAS_NOTAS_DANFE.CD_LANCAMENTO, SRE_NFE_OUTRAS_NOTAS_DANFE.CD_STATUS_NFE_RETORNO, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_TIPO_NFE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_SERIE_DANFE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_NUMERACAO_VOLUMES, SRE_NFE_OUTRAS_NOTAS_DANFE.CD_OPERACAO, SRE_NFE_OUTRAS_NOTAS_DANFE.CD_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_EMAIL_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_DDD_EMITENTE, ISNULL(SRE_NFE_OUTRAS_NOTAS_DANFE.NR_DOCUMENTO,0), SRE_NFE_OUTRAS_NOTAS_DANFE.DS_EMITENTE, SUBSTRING(SRE_NFE_OUTRAS_NOTAS_DANFE.DS_ENDERECO_EMITENTE,1,60), SRE_NFE_OUTRAS_NOTAS_DANFE.DS_BAIRRO_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_NUMERO_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_TELEFONE_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_CIDADE_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_UF_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.IM_CODIGO_BARRAS, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_IE_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_IE_SUBSTITUTO_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_INSCMUNICIPAL_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_CPFCNPJ_EMITENTE, SUBSTRING(SRE_NFE_OUTRAS_NOTAS_DANFE.DS_ENDERECO_CLIENTE,1,60), SRE_NFE_OUTRAS_NOTAS_DANFE.DS_COMPLEMENTO_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_BAIRRO_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_CEP_FILIAL, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_CEP_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_NUMERO_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_DDD_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_TELEFONE_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_CIDADE_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_UF_CLIENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_CPFCNPJ_CLIENTE, SUBSTRING(SRE_NFE_OUTRAS_NOTAS_DANFE.NR_IE_CLIENTE, 1, 20), SRE_NFE_OUTRAS_NOTAS_DANFE.CD_FRETE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_ANTT, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_PLACA, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_UF_PLACA, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_TRANSPORTADOR, SUBSTRING(SRE_NFE_OUTRAS_NOTAS_DANFE.DS_ENDERECO_TRANSPORTADOR,1,60), SRE_NFE_OUTRAS_NOTAS_DANFE.DS_BAIRRO_TRANSPORTADOR, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_NUMERO_TRANSPORTADOR, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_CIDADE_TRANSPORTADOR, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_UF_TRANSPORTADOR, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_CPFCNPJ_TRANSPORTADOR, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_IE_TRANSPORTADOR, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_OBS, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_PROTOCOLO_NFE, SRE_NFE_OUTRAS_NOTAS_DANFE.DT_PROTOCOLO_NFE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_ESPECIE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_MARCA, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_QUANTIDADE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_PESO_BRUTO, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_PESO_LIQUIDO, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_CHAVE_NFE, SRE_NFE_OUTRAS_NOTAS_DANFE.DT_EMISSAO, SRE_NFE_OUTRAS_NOTAS_DANFE.DT_SAIDA, SRE_NFE_OUTRAS_NOTAS_DANFE.HR_SAIDA, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_FRETE, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_SEGURO, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_OUTRAS, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_DESCONTO, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_PRODUTOS, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_SERVICOS, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_TOTAL, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_BASE_ICMS, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_BASE_ICMS_SUBST, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_ICMS, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_ICMS_SUBST, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_IPI, SRE_NFE_OUTRAS_NOTAS_DANFE.VL_ISS, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_HOME_PAGE_EMITENTE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_PLACA_REBOQUE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_PLACA_REBOQUE_EXTRA, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_ANTT_REBOQUE, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_ANTT_REBOQUE_EXTRA, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_UF_PLACA_REBOQUE, SRE_NFE_OUTRAS_NOTAS_DANFE.DS_UF_PLACA_REBOQUE_EXTRA, SRE_NFE_OUTRAS_NOTAS_DANFE.NR_CHAVE_FSDA");
            queryInserirNotaFiscal.AppendLine("FROM DBO.SRE_NFE_OUTRAS_NOTAS_DANFE");
            queryInserirNotaFiscal.AppendLine("INNER JOIN TBL_NOTAS_EMITIDAS ON TBL_NOTAS_EMITIDAS.CD_NOTA = SRE_NFE_OUTRAS_NOTAS_DANFE.CD_LANCAMENTO");
            // The same log anti-join as in the sales version: a launch with a log row whose
            // X_NOTA_FISCAL is 1 is not staged again.
            queryInserirNotaFiscal.AppendLine("LEFT JOIN TBL_LOG_EXPORTACAO_ARQUIVOS ON TBL_LOG_EXPORTACAO_ARQUIVOS.CD_LANCAMENTO = SRE_NFE_OUTRAS_NOTAS_DANFE.CD_LANCAMENTO");
            queryInserirNotaFiscal.AppendLine("                                         AND TBL_LOG_EXPORTACAO_ARQUIVOS.X_NOTA_FISCAL = 1");
            // The filter has no CD_STATUS or NFS-e alternative. It requires NF-e return status 100
            // and a document number above zero, with dates formatted with :s and both ends of
            // BETWEEN included.
            queryInserirNotaFiscal.AppendLine($"WHERE SRE_NFE_OUTRAS_NOTAS_DANFE.DT_EMISSAO BETWEEN '{dataInicial:s}' AND '{dataFinal:s}' AND TBL_LOG_EXPORTACAO_ARQUIVOS.CD_LANCAMENTO IS NULL AND SRE_NFE_OUTRAS_NOTAS_DANFE.CD_STATUS_NFE_RETORNO = 100 AND SRE_NFE_OUTRAS_NOTAS_DANFE.NR_DOCUMENTO > 0");

            _repositorio.Query(queryInserirNotaFiscal.ToString());
        }

        /// <summary>
        /// Adds product lines of the user's staged emitted notes to the shared item table. It
        /// follows the sales version column for column, but items are keyed by CD_NOTA and the
        /// supplier code is looked up by the note's CD_ENTIDADE.
        /// </summary>
        public void InserirDadosProdutosDanfeOutrasNotas(int codigoUsuario)
        {
            var queryInserirNotaFiscalProdutos = new StringBuilder();
            queryInserirNotaFiscalProdutos.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE_PRODUTOS_SERVICOS(CD_USUARIO, CD_LANCAMENTO, CD_ITEM, CD_MATERIAL, CD_IDENTIFICACAO, CD_MATERIAL_FORNECEDOR, NR_CODIGO_PRODUTO_NFE, CD_CME, CD_NCM, DS_ENDERECO_ENTREGA_EMBALAGEM, DS_SITTRIBUTARIA, DS_CFOP, DS_NATUREZA, DS_MATERIAL, DS_UNIDADE, DS_INFO_ADICIONAL_NFE, NR_QUANTIDADE, VL_UNITARIO, VL_TOTAL, VL_BASE_ICMS, VL_ICMS, VL_BASE_ICMS_SUBST, Vl_ICMS_SUBST, VL_IPI, AL_ICMS, AL_IPI, NR_ALIQUOTA_TRIBUTOS_NF, VL_TRIBUTOS_NF, NR_TIPO_OPERACAO, DS_CHASSI, NR_COR, DS_COR, NR_POTENCIA, NR_CILINDRADAS, NR_PESO_LIQUIDO, NR_PESO_BRUTO, NR_SERIE, NR_TIPO_COMBUSTIVEL, NR_MOTOR, NR_CAPACIDADE_TRACAO, NR_DISTANCIA_EIXOS, NR_ANO_MODELO, NR_ANO_FABRICACAO, NR_TIPO_PINTURA, NR_TIPO_VEICULO, NR_ESPECIE_VEICULO, NR_CONDICAO_CHASSI, NR_CONDICAO_VEICULO, NR_CODIGO_MARCA, NR_CODIGO_COR, NR_CAPACIDADE_LOTACAO, DS_RESTRICAO, X_VEICULOS_NOVOS_NFE, VL_DESCONTO_ITEM)");
            queryInserirNotaFiscalProdutos.AppendLine($"SELECT {codigoUsuario} ,"); //Codigo usuario
            // The note code fills the CD_LANCAMENTO column so these items link to header rows the
            // same way sales items do.
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA ,"); //codigo lancamento
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.CD_ITEM ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL ,");
            queryInserirNotaFiscalProdutos.AppendLine("       CD_IDENTIFICACAO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(");
            queryInserirNotaFiscalProdutos.AppendLine("                (SELECT TOP 1 CD_MATERIAL_FORNECEDOR");
            queryInserirNotaFiscalProdutos.AppendLine("                 FROM TBL_MATERIAIS_FORNECEDOR");
            queryInserirNotaFiscalProdutos.AppendLine("                 WHERE CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL");
            // The newest supplier code registered for the note's entity is used, and the material
            // code is the fallback when there is none.
            queryInserirNotaFiscalProdutos.AppendLine("                   AND CD_FORNECEDOR = TBL_NOTAS_EMITIDAS.CD_ENTIDADE");
            queryInserirNotaFiscalProdutos.AppendLine("                 ORDER BY DT_CADASTRO DESC), TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL) AS CD_MATERIAL_FORNECEDOR ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.CD_CME ,");
            queryInserirNotaFiscalProdutos.AppendLine("       CD_NCM ,");
            queryInserirNotaFiscalProdutos.AppendLine("       '' ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.DS_SITTRIBUTARIA ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_CFOP ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_NATUREZA ,");
            queryInserirNotaFiscalProdutos.AppendLine("       SUBSTRING(TBL_NOTAS_EMITIDAS_ITENS.DS_MATERIAL, 1, 120) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_UNIDADE ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_INFO_ADICIONAL_NFE ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.NR_QUANTIDADE ,");
            queryInserirNotaFiscalProdutos.AppendLine("       VL_UNITARIO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.VL_TOTAL ,");
            // Each tax base and value is stored amount plus adjustment, as for sales items; a null
            // adjustment makes the result null.
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.VL_BASE_ICMS + dbo.TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_BASE_ICMS AS VL_BASE_ICMS ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.VL_ICMS + dbo.TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_ICMS AS VL_ICMS ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.VL_BASE_ICMS_SUBST + dbo.TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_BASE_ICMS_SUBST AS VL_BASE_ICMS_SUBST ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.VL_ICMS_SUBST + dbo.TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_ICMS_SUBST AS VL_ICMS_SUBST ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.Vl_IPI + dbo.TBL_NOTAS_EMITIDAS_ITENS.VL_AJUSTE_IPI AS VL_IPI ,");
            queryInserirNotaFiscalProdutos.AppendLine("       Al_ICMS ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_NOTAS_EMITIDAS_ITENS.AL_IPI ,");
            // Unlike the sales version, the rate and tax value each come from one column, cast to
            // two decimals, with no federal, state and municipal parts added.
            queryInserirNotaFiscalProdutos.AppendLine("       CAST(dbo.TBL_NOTAS_EMITIDAS_ITENS.NR_ALIQUOTA_TRIBUTOS_NF AS DECIMAL(18, 2)) AS NR_ALIQUOTA_TRIBUTOS_NF ,");
            queryInserirNotaFiscalProdutos.AppendLine("       CAST(dbo.TBL_NOTAS_EMITIDAS_ITENS.VL_TRIBUTOS_NF AS DECIMAL(18, 2)) AS VL_TRIBUTOS_NF ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_TIPO_OPERACAO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_CHASSI ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_COR ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TBL_MATERIAIS_VEICULOS_NOVOS.DS_COR ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(NR_POTENCIA, 0) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(NR_CILINDRADAS, 0) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(dbo.TBL_MATERIAIS_VEICULOS_NOVOS.NR_PESO_LIQUIDO, 0) AS NR_PESO_LIQUIDO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(dbo.TBL_MATERIAIS_VEICULOS_NOVOS.NR_PESO_BRUTO, 0) AS NR_PESO_BRUTO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       TMP_NFE_DANFE.NR_SERIE ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_TIPO_COMBUSTIVEL ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_MOTOR ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(NR_CAPACIDADE_TRACAO, 0) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_DISTANCIA_EIXOS ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_ANO_MODELO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_ANO_FABRICACAO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_TIPO_PINTURA ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_TIPO_VEICULO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_ESPECIE_VEICULO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CONDICAO_CHASSI ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CONDICAO_VEICULO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CODIGO_MARCA ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CODIGO_COR ,");
            queryInserirNotaFiscalProdutos.AppendLine("       NR_CAPACIDADE_LOTACAO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       DS_RESTRICAO ,");
            queryInserirNotaFiscalProdutos.AppendLine("       ISNULL(X_VEICULOS_NOVOS_NFE, 0) ,");
            queryInserirNotaFiscalProdutos.AppendLine("       VL_DESCONTO_ITEM + VL_DESCONTO_RATEADO");
            // NOLOCK and the inner joins to material and company behave as in the sales version:
            // uncommitted changes can be read, and items without a material or company row are
            // left out.
            queryInserirNotaFiscalProdutos.AppendLine("FROM dbo.TBL_NOTAS_EMITIDAS_ITENS WITH (NOLOCK)");
            queryInserirNotaFiscalProdutos.AppendLine("INNER JOIN dbo.TBL_MATERIAIS WITH (NOLOCK) ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL = dbo.TBL_MATERIAIS.CD_MATERIAL");
            queryInserirNotaFiscalProdutos.AppendLine("INNER JOIN dbo.TBL_NOTAS_EMITIDAS WITH (NOLOCK) ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA = dbo.TBL_NOTAS_EMITIDAS.CD_NOTA");
            queryInserirNotaFiscalProdutos.AppendLine("INNER JOIN dbo.TBL_EMPRESAS WITH (NOLOCK) ON dbo.TBL_NOTAS_EMITIDAS.CD_EMPRESA = dbo.TBL_EMPRESAS.CD_EMPRESA");
            queryInserirNotaFiscalProdutos.AppendLine("LEFT OUTER JOIN dbo.TBL_CME ON dbo.TBL_NOTAS_EMITIDAS_ITENS.CD_CME = dbo.TBL_CME.CD_CME");
            queryInserirNotaFiscalProdutos.AppendLine("AND dbo.TBL_NOTAS_EMITIDAS.CD_EMPRESA = dbo.TBL_CME.CD_EMPRESA");
            queryInserirNotaFiscalProdutos.AppendLine("LEFT OUTER JOIN dbo.TBL_MATERIAIS_VEICULOS_NOVOS ON dbo.TBL_MATERIAIS.CD_MATERIAL = dbo.TBL_MATERIAIS_VEICULOS_NOVOS.CD_MATERIAL");
            // Only notes the user staged are copied, because the join requires a TMP_NFE_DANFE row
            // with this CD_USUARIO and launch; without that header step, nothing is inserted.
            queryInserirNotaFiscalProdutos.AppendLine("INNER JOIN TMP_NFE_DANFE ON TMP_NFE_DANFE.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA AND");
            queryInserirNotaFiscalProdutos.AppendLine($"                            TMP_NFE_DANFE.CD_USUARIO = {codigoUsuario}");
            
            _repositorio.Query(queryInserirNotaFiscalProdutos.ToString());
        }

        /// <summary>
        /// Adds service lines of the user's staged emitted notes to the shared item table, leaving
        /// out the fiscal fields that the sales version copies.
        /// </summary>
        public void InserirDadosServicosDanfeOutrasNotas(int codigoUsuario)
        {
            var queryInserirNotaFiscalServicos = new StringBuilder();
            queryInserirNotaFiscalServicos.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE_PRODUTOS_SERVICOS(CD_USUARIO    , CD_LANCAMENTO              , CD_MATERIAL, CD_CME, CD_NCM, DS_SITTRIBUTARIA, DS_CFOP, DS_NATUREZA, DS_MATERIAL,                    DS_UNIDADE, NR_QUANTIDADE                                          , VL_UNITARIO, VL_TOTAL                                          , DS_ENDERECO_ENTREGA_EMBALAGEM, DS_INFO_ADICIONAL_NFE, VL_DESCONTO_ITEM) ");
            // CME, NCM, tax situation and additional information are written as NULL and the
            // discount as 0. The service code goes into CD_MATERIAL and the description is cut to
            // 120 characters.
            queryInserirNotaFiscalServicos.AppendLine($"                                 SELECT        {codigoUsuario}, TMP_NFE_DANFE.CD_LANCAMENTO, CD_SERVICO,  NULL,   NULL,   NULL,             DS_CFOP, DS_NATUREZA, SUBSTRING(DS_SERVICO, 1, 120), DS_UNIDADE, SRE_NFE_OUTRAS_NOTAS_DANFE_SERVICOS.NR_QUANTIDADE, VL_UNITARIO, SRE_NFE_OUTRAS_NOTAS_DANFE_SERVICOS.VL_TOTAL, '',                            NULL,                  0 ");
            queryInserirNotaFiscalServicos.AppendLine("                                 FROM DBO.SRE_NFE_OUTRAS_NOTAS_DANFE_SERVICOS ");
            queryInserirNotaFiscalServicos.AppendLine("                                 INNER JOIN TMP_NFE_DANFE ON TMP_NFE_DANFE.CD_LANCAMENTO = SRE_NFE_OUTRAS_NOTAS_DANFE_SERVICOS.CD_LANCAMENTO AND");
            queryInserirNotaFiscalServicos.AppendLine($"                                                             TMP_NFE_DANFE.CD_USUARIO = {codigoUsuario}");

            _repositorio.Query(queryInserirNotaFiscalServicos.ToString());
        }

        /// <summary>
        /// Copies installments of the user's staged emitted notes, joined on CD_NOTA, and only
        /// where X_DETALHAR_PARCELAS_XML_NFE is 1. The document number comes from the staged
        /// header.
        /// </summary>
        public void InserirDadosParcelasDanfeOutrasNotas(int codigoUsuario)
        {
            var queryInserirNotaFiscalParcelas = new StringBuilder();
            queryInserirNotaFiscalParcelas.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE_PARCELAS(CD_LANCAMENTO              , CD_USUARIO     , VL_PARCELA, NR_PARCELA, DT_VENCIMENTO, NR_PARCELAS, NR_DOCUMENTO) ");
            queryInserirNotaFiscalParcelas.AppendLine($"                             SELECT    TMP_NFE_DANFE.CD_LANCAMENTO, {codigoUsuario}, VL_PARCELA, NR_PARCELA, DT_VENCIMENTO, NR_PARCELAS, TMP_NFE_DANFE.NR_DOCUMENTO       ");
            queryInserirNotaFiscalParcelas.AppendLine("                             FROM DBO.SEL_NOTAS_EMITIDAS_PARCELAS ");
            queryInserirNotaFiscalParcelas.AppendLine("                             INNER JOIN TMP_NFE_DANFE ON TMP_NFE_DANFE.CD_LANCAMENTO = SEL_NOTAS_EMITIDAS_PARCELAS.CD_NOTA AND");
            queryInserirNotaFiscalParcelas.AppendLine($"                                                         TMP_NFE_DANFE.CD_USUARIO = {codigoUsuario}");
            queryInserirNotaFiscalParcelas.AppendLine("                             WHERE (X_DETALHAR_PARCELAS_XML_NFE = 1)");

            _repositorio.Query(queryInserirNotaFiscalParcelas.ToString());
        }

        /// <summary>
        /// Copies every message of the user's staged emitted notes into the messages temp table,
        /// joined on CD_NOTA; like the other follow-up steps, it needs the header rows first.
        /// </summary>
        public void InserirDadosMensagensDanfeOutrasNotas(int codigoUsuario)
        {
            var queryInserirNotaFiscalMensagensPadroes = new StringBuilder();
            queryInserirNotaFiscalMensagensPadroes.AppendLine("INSERT INTO DBO.TMP_NFE_DANFE_MENSAGENS_PADRAO(CD_USUARIO    ,  CD_LANCAMENTO              , DS_MENSAGEM) ");
            queryInserirNotaFiscalMensagensPadroes.AppendLine($"                                    SELECT    {codigoUsuario},  TMP_NFE_DANFE.CD_LANCAMENTO, DS_MENSAGEM");
            queryInserirNotaFiscalMensagensPadroes.AppendLine("                                    FROM DBO.TBL_NOTAS_EMITIDAS_MENSAGENS");
            queryInserirNotaFiscalMensagensPadroes.AppendLine("                                    INNER JOIN TMP_NFE_DANFE ON TMP_NFE_DANFE.CD_LANCAMENTO = TBL_NOTAS_EMITIDAS_MENSAGENS.CD_NOTA AND");
            queryInserirNotaFiscalMensagensPadroes.AppendLine($"                                                                TMP_NFE_DANFE.CD_USUARIO = {codigoUsuario}");

            _repositorio.Query(queryInserirNotaFiscalMensagensPadroes.ToString());
        }
    }
}
