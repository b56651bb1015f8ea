/*
 * Builds, stores, transmits and cancels DCe documents, and prepares the data used to print them.
 * GerarXmlDce builds the envio or cancelamento XML from database records and saves it under a DCe
 * folder in the application's base directory; every path comes from ObterCaminhoArquivoDce.
 * TransmitirDce and CancelarDce pass a saved file to the Unimake DCe engine, write the returned
 * XML to disk and into TBL_DCE, and record the SEFAZ status. ChaveAcessoDce builds the 43-digit
 * key body and its check digit, using the same cDC routine that fills the ide block. AbrirXML and
 * PrepararDadosImpressaoDace read the stored XML back, for viewing and for the per-user print
 * tables. All database work goes through the one context obtained in the constructor, and the
 * environment is read from DceConfiguracoes on every generate, send or cancel.
 */
using Ninject;
using Mivorio.Empresarial;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.DCe;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using Mivorio.Empresarial.Entities.Cte.Enums;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Negocios.Unimake.Nfe;
using Mivorio.Empresarial.Negocios.Unimake.Nfe.DTo;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Padroes;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums.QRCode;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Mivorio.Empresarial.Negocios.Faturamento.DCe {
    /// <summary>
    /// Serviço responsável por orquestrar as operações de comunicação, geração de XML
    /// e transmissão de DCe junto à SEFAZ.
    /// </summary>
    public class DCeComunicacaoServico {
        #region Atributos Privados
        /// <summary>
        /// Every lookup service created in the constructor receives this context, and so do all the
        /// raw SQL commands issued here.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        private readonly RepositorioEmpresarial _repositorio;
        /// <summary>
        /// The empresa and filial codes select the emitter entity and the DceConfiguracoes row read
        /// in AmbienteDce. They stay fixed for the lifetime of the instance.
        /// </summary>
        private readonly Int32 _codigoEmpresa;
        private readonly Int32 _codigoFilial;
        /// <summary>
        /// Scopes the rows this instance deletes and inserts in the temporary print tables, so rows
        /// belonging to other users are left alone.
        /// </summary>
        private readonly Int32 _codigoUsuario;
        private readonly BuscaFilialServico _buscaFilialServico;
        private readonly BuscaFaturamentoServico _buscaFaturamentoServico;
        private readonly BuscaEntidadeServico _buscaEntidadeServico;
        private readonly MaterialRepositorio _materialRepositorio;
        private readonly BuscarConfiguracaoPadraoSistemaServico _configuracaoPadraoSistemaServico;
        /// <summary>
        /// Loaded once, in the constructor, from the system default configuration service.
        /// </summary>
        private ConfiguracoesPadraoSistema _configuracaoPadraoSistema;
        private readonly CriptografiaServico _criptografiaServico;
        #endregion

        #region Construtor
        /// <summary>
        /// Inicializa uma nova instância do <see cref="DCeComunicacaoServico"/> com os parâmetros de empresa, filial e usuário.
        /// </summary>
        /// <param name="codigoEmpresa">Código da empresa atual.</param>
        /// <param name="codigoFilial">Código da filial atual.</param>
        /// <param name="codigoUsuario">Código do usuário logado.</param>
        public DCeComunicacaoServico(Int32 codigoEmpresa, Int32 codigoFilial, Int32 codigoUsuario) {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoUsuario = codigoUsuario;
            // The context comes from the Ninject kernel and the same instance is passed to each
            // service below, so it has to be resolved first.
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _repositorio = new RepositorioEmpresarial();
            _buscaFilialServico = new BuscaFilialServico(_contexto);
            _buscaFaturamentoServico = new BuscaFaturamentoServico(_contexto);
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);
            _materialRepositorio = new MaterialRepositorio(_repositorio);
            _configuracaoPadraoSistemaServico = new BuscarConfiguracaoPadraoSistemaServico(_contexto);
            // The configuration is read eagerly, so constructing the service already queries the
            // database.
            _configuracaoPadraoSistema = _configuracaoPadraoSistemaServico.BuscarConfiguracaoPadraoSistema();
            _criptografiaServico = new CriptografiaServico();
        }
        #endregion

        #region Métodos CRUD / Operações no Banco de Dados

        /// <summary>
        /// Recupera dinamicamente o caminho físico do arquivo XML de DCe no sistema de arquivos.
        /// </summary>
        /// <param name="chaveAcessoDce">Chave de acesso de 44 dígitos do DCe.</param>
        /// <param name="tipoOperacao">Natureza do arquivo em questão (Envio, Assinada, Distribuicao ou Cancelamento).</param>
        /// <returns>O caminho absoluto do arquivo XML.</returns>
        public String ObterCaminhoArquivoDce(String chaveAcessoDce, String tipoOperacao) {
            // Both values stay empty for any tipoOperacao other than the four cases. The path then
            // becomes the DCe folder itself, with a file named only by the key.
            var tipoDiretorio = String.Empty;
            var sufixoArquivo = String.Empty;

            switch (tipoOperacao) {
                case "Envio":
                    tipoDiretorio = "Geradas";
                    sufixoArquivo = "-dce.xml";
                    break;
                case "Assinada":
                    tipoDiretorio = "Assinadas";
                    sufixoArquivo = "-dce_sign.xml";
                    break;
                case "Distribuicao":
                    tipoDiretorio = "Distribuicao";
                    sufixoArquivo = "-procDCe.xml";
                    break;
                case "Cancelamento":
                    tipoDiretorio = "Cancelamento";
                    sufixoArquivo = "-dce_cancel.xml";
                    break;
            }

            // Files live under a DCe folder in the application base directory. For example, key K
            // with "Assinada" resolves to BaseDirectory\DCe\Assinadas\K-dce_sign.xml.
            var caminhoPastaBase = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DCe", tipoDiretorio);

            // The folder is created on demand, so callers can write to the returned path at once.
            // This also happens when the caller only reads from it.
            if (!Directory.Exists(caminhoPastaBase)) {
                Directory.CreateDirectory(caminhoPastaBase);
            }

            var nomeArquivo = chaveAcessoDce + sufixoArquivo;

            return Path.Combine(caminhoPastaBase, nomeArquivo);
        }

        /// <summary>
        /// Grava o conteúdo do arquivo XML do DCe em formato VARBINARY no banco de dados.
        /// </summary>
        /// <param name="codigoLancamento">Código do lançamento do DCe.</param>
        /// <param name="caminhoArquivoXml">Caminho completo do XML físico.</param>
        /// <param name="documentoCancelado">Se verdadeiro, atualiza o campo de XML de cancelamento.</param>
        public void GravarXmlDatabase(Int32 codigoLancamento, String caminhoArquivoXml, Boolean documentoCancelado = false) {
            // A missing file is ignored without any message, and the stored column keeps its
            // previous value.
            if (!File.Exists(caminhoArquivoXml)) {
                return;
            }

            // The text is encoded as UTF-8 and passed as a binary parameter, so the bytes
            // stored are the same ones AbrirXML decodes as UTF-8 when it reads them back.
            var conteudoXml = Encoding.UTF8.GetBytes(File.ReadAllText(caminhoArquivoXml));
            // The flag only chooses the column. A later call for the same lancamento and column
            // replaces the bytes stored earlier.
            var colunaXml = documentoCancelado ? "IM_XML_CANCELAMENTO" : "IM_XML";
            _contexto.ExecutarComandoComParametro($"UPDATE DBO.TBL_DCE SET {colunaXml} = @XML WHERE CD_LANCAMENTO = {codigoLancamento}", LinqToDB.Data.DataParameter.VarBinary("@XML", conteudoXml));
        }

        /// <summary>
        /// Busca um XML de DCe no banco de dados, grava temporariamente no disco e o abre no visualizador padrão do Windows.
        /// </summary>
        /// <param name="codigoLancamento">Código do lançamento.</param>
        /// <param name="chaveAcessoDce">Chave de acesso do DCe.</param>
        /// <param name="operacaoCancelamento">Se verdadeiro, abre o XML de cancelamento.</param>
        public void AbrirXML(Int32 codigoLancamento, String chaveAcessoDce, Boolean operacaoCancelamento = false) {
            // Nothing happens when the lancamento has no DCe row.
            var documentoBanco = _buscaFaturamentoServico.ObterDce(codigoLancamento);

            if (documentoBanco == null) {
                return;
            }

            // The normal XML is always written to the Distribuicao path, whichever version the
            // column currently holds.
            var bytesXml = operacaoCancelamento ? documentoBanco.XmlCancelamento : documentoBanco.Xml;
            var caminhoGravacao = ObterCaminhoArquivoDce(chaveAcessoDce, operacaoCancelamento ? "Cancelamento" : "Distribuicao");

            // When the column is empty, the code falls through to any file already at that path,
            // so the viewer may still open a local copy from an earlier run.
            if (bytesXml != null && bytesXml.Length > 0) {
                var textoXml = Encoding.UTF8.GetString(bytesXml);
                // Any NUL characters decoded from the bytes are removed before the text is saved.
                textoXml = textoXml.Replace("\0", "");
                File.WriteAllText(caminhoGravacao, textoXml, Encoding.UTF8);
            }

            if (File.Exists(caminhoGravacao)) {
                // UseShellExecute hands the .xml path to the Windows shell, which opens it with
                // the program associated with that extension.
                var newProcess = new System.Diagnostics.ProcessStartInfo {
                    FileName = caminhoGravacao,
                    UseShellExecute = true,
                };
                System.Diagnostics.Process.Start(newProcess);
            } else {
                // Reached only when neither the database nor the disk supplied a file.
                System.Windows.Forms.MessageBox.Show(
                    "Arquivo XML não Existe neste Computador ou no Banco de Dados.",
                    System.Windows.Forms.Application.ProductName,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Exclamation
                );
            }
        }

        /// <summary>
        /// Persiste os dados de retorno da SEFAZ (CStat, NProt, DhRecbto e mensagem) na tabela de banco de dados do DCe.
        /// </summary>
        /// <param name="retornoSefaz">Objeto contendo os dados retornados pela SEFAZ.</param>
        /// <param name="codigoLancamento">Código do lançamento.</param>
        private void GravarRetornoDce(RetornoIteracaoDceDTo retornoSefaz, Int32 codigoLancamento) {
            // CStat is written as an unquoted number. The other fields are appended only when
            // present, so an empty protocol or message leaves the stored values unchanged.
            var sqlUpdate = new StringBuilder($"UPDATE TBL_DCE SET CD_STATUS_RETORNO_DCE = {retornoSefaz.CStat}");

            if (!String.IsNullOrEmpty(retornoSefaz.NProt)) {
                // When SEFAZ returns a protocol without a receipt time, the current local time is
                // used as the protocol date.
                var dataReciboFormatada = retornoSefaz.DhRecbto?.ToString("yyyy-MM-dd HH:mm:ss") ?? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Single quotes are doubled so the protocol text stays inside its SQL literal.
                // XMotivo below is treated the same way.
                sqlUpdate.Append($", NR_PROTOCOLO_DCE = '{retornoSefaz.NProt.Replace("'", "''")}', DT_PROTOCOLO = CONVERT(DATETIME, '{dataReciboFormatada}', 102)");
            }

            if (!String.IsNullOrEmpty(retornoSefaz.XMotivo)) {
                sqlUpdate.Append($", DS_STATUS_RETORNO_DCE = '{retornoSefaz.XMotivo.Replace("'", "''")}'");
            }

            // The WHERE clause is appended last, after the optional SET parts.
            sqlUpdate.Append($" WHERE CD_LANCAMENTO = {codigoLancamento}");
            _contexto.ExecutarComando(sqlUpdate.ToString());
        }

        /// <summary>
        /// Envia o arquivo XML do DCe para a SEFAZ correspondente.
        /// </summary>
        /// <param name="certificadoDigital">Certificado digital instalado para autenticação.</param>
        /// <param name="codigoLancamento">Código do lançamento.</param>
        /// <param name="caminhoArquivoXml">Caminho físico do arquivo assinado.</param>
        /// <param name="chaveAcessoDce">Chave de acesso do documento.</param>
        /// <returns>Resposta com o status do envio e retorno do protocolo de autorização.</returns>
        public RetornoIteracaoDceDTo TransmitirDce(X509Certificate2 certificadoDigital, Int32 codigoLancamento, String caminhoArquivoXml, String chaveAcessoDce) {
            // AmbienteDce may show a message box and fall back to homologation; its numeric value
            // is what the engine receives.
            var ambienteSefaz = (Int32)AmbienteDce();
            var conteudoXml = File.ReadAllText(caminhoArquivoXml);
            var motorDCe = new Mivorio.Empresarial.Negocios.Unimake.Nfe.DCe(certificadoDigital, ambienteSefaz);
            // The file is sent exactly as read. The response carries the signed XML, the status
            // fields and possibly a distribution XML, all used below.
            var respostaSefaz = motorDCe.EnviarDCe(conteudoXml);
            var caminhoArquivoAssinado = ObterCaminhoArquivoDce(chaveAcessoDce, "Assinada");
            // The signed XML is saved and stored in IM_XML whatever the status, so a rejected send
            // still leaves its signed copy in the database.
            File.WriteAllText(caminhoArquivoAssinado, respostaSefaz.XmlAssinado);
            GravarXmlDatabase(codigoLancamento, caminhoArquivoAssinado);
            // Status, protocol and message are recorded before the distribution check, so they are
            // saved for rejections too.
            GravarRetornoDce(respostaSefaz, codigoLancamento);
            // Only status 100 with a non-empty distribution XML writes the procDCe file. Its
            // GravarXmlDatabase call then overwrites the signed XML just stored in IM_XML.
            if (respostaSefaz.CStat == 100 && !String.IsNullOrEmpty(respostaSefaz.XmlDistribuicao)) {
                var caminhoArquivoProtocolo = ObterCaminhoArquivoDce(chaveAcessoDce, "Distribuicao");
                File.WriteAllText(caminhoArquivoProtocolo, respostaSefaz.XmlDistribuicao);
                GravarXmlDatabase(codigoLancamento, caminhoArquivoProtocolo);
            }

            return respostaSefaz;
        }

        /// <summary>
        /// Envia a solicitação de cancelamento do DCe para a SEFAZ.
        /// </summary>
        /// <param name="certificadoDigital">Certificado digital instalado.</param>
        /// <param name="caminhoArquivoXml">Caminho físico do XML de cancelamento.</param>
        /// <param name="codigoLancamento">Código do lançamento.</param>
        /// <param name="chaveAcessoDce">Chave de acesso do documento.</param>
        /// <returns>Resposta da SEFAZ com o resultado do cancelamento.</returns>
        public RetornoIteracaoDceDTo CancelarDce(X509Certificate2 certificadoDigital, String caminhoArquivoXml, Int32 codigoLancamento, String chaveAcessoDce) {
            // Environment and engine setup match TransmitirDce. The file passed in is expected to
            // be the event XML produced by GerarXmlDce with "Cancelamento".
            var ambienteSefaz = (Int32)AmbienteDce();
            var conteudoXml = File.ReadAllText(caminhoArquivoXml);
            var motorDCe = new Mivorio.Empresarial.Negocios.Unimake.Nfe.DCe(certificadoDigital, ambienteSefaz);
            var respostaSefaz = motorDCe.CancelarDCe(conteudoXml);

            // CD_STATUS_RETORNO_DCE is replaced for every status. The protocol columns change only
            // if this response carries a protocol.
            GravarRetornoDce(respostaSefaz, codigoLancamento);

            // 135 and 101 are the only statuses handled as success here. For them, the response
            // overwrites the request file at caminhoArquivoXml and is stored in
            // IM_XML_CANCELAMENTO, leaving IM_XML untouched.
            if (respostaSefaz.CStat == 135 || respostaSefaz.CStat == 101) {
                if (!String.IsNullOrEmpty(respostaSefaz.XmlDistribuicao)) {
                    File.WriteAllText(caminhoArquivoXml, respostaSefaz.XmlDistribuicao);
                    GravarXmlDatabase(codigoLancamento, caminhoArquivoXml, true);
                }
            }

            return respostaSefaz;
        }

        #endregion

        #region Métodos Auxiliares e Geração de XML

        /// <summary>
        /// Roteador que gera o arquivo XML de DCe, de envio ou cancelamento, e o salva em disco.
        /// </summary>
        /// <param name="chaveAcessoDce">Chave de acesso do DCe.</param>
        /// <param name="codigoLancamento">Código do lançamento.</param>
        /// <param name="tipoOperacao">Natureza da operação ("Envio" ou "Cancelamento").</param>
        /// <param name="numeroProtocolo">Número do protocolo da autorização de uso prévia (necessário para cancelamento).</param>
        /// <param name="justificativaCancelamento">Justificativa para cancelamento (necessário para cancelamento).</param>
        /// <param name="numeroSequencialEvento">Número sequencial do evento transmitido (padrão 1).</param>
        /// <returns>Caminho do arquivo XML salvo no disco.</returns>
        public String GerarXmlDce(String chaveAcessoDce, Int32 codigoLancamento, String tipoOperacao, String numeroProtocolo = "", String justificativaCancelamento = "", Int32 numeroSequencialEvento = 1) {
            // The path is computed, and its folder created, before the XML is built. For
            // "Cancelamento" this is the same file CancelarDce later overwrites with the response.
            var caminhoArquivoXml = ObterCaminhoArquivoDce(chaveAcessoDce, tipoOperacao);
            // Read once and passed to whichever builder runs, so its tpAmb element carries this
            // value.
            var ambienteSefaz = (Int32)AmbienteDce();
            XDocument xmlGerado = null;

            // Any other tipoOperacao leaves xmlGerado null, so nothing is saved, yet a path is
            // still returned.
            switch (tipoOperacao) {
                case "Envio":
                    xmlGerado = GerarXmlEnvioDCe(chaveAcessoDce, codigoLancamento, ambienteSefaz);
                    break;
                case "Cancelamento":
                    xmlGerado = GerarXmlCancelamentoDce(chaveAcessoDce, ambienteSefaz, numeroProtocolo, justificativaCancelamento, numeroSequencialEvento);
                    break;
            }

            xmlGerado?.Save(caminhoArquivoXml);

            // Only the envio XML goes to the database at generation time. The cancelamento request
            // stays on disk until CancelarDce stores the response.
            if (tipoOperacao == "Envio") {
                GravarXmlDatabase(codigoLancamento, caminhoArquivoXml);
            }

            return caminhoArquivoXml;
        }

        /// <summary>
        /// Constrói o documento XML de envio do DCe de acordo com o layout oficial 1.00 do Ambiente Nacional.
        /// </summary>
        /// <param name="chaveAcessoDce">Chave de acesso de 44 dígitos do DCe.</param>
        /// <param name="codigoLancamento">Código do lançamento do DCe.</param>
        /// <param name="ambienteSefaz">Ambiente de execução (1 = Produção, 2 = Homologação).</param>
        /// <returns>Documento XML completo e estruturado do DCe.</returns>
        private XDocument GerarXmlEnvioDCe(String chaveAcessoDce, Int32 codigoLancamento, Int32 ambienteSefaz) {
            // Every element is created in this namespace, so the document serializes with a single
            // default namespace.
            XNamespace xmlNamespace = "http://www.portalfiscal.inf.br/dce";
            _buscaFilialServico.BuscarEmpresa(_codigoEmpresa);
            // The DCe row, its items, the emitter, the recipient and the authorized list are all
            // loaded up front and captured by the local functions below. The DCe row must exist,
            // because its fields are read without a null check.
            var documentoDce = _buscaFaturamentoServico.ObterDce(codigoLancamento);
            var listaItensNota = _buscaFaturamentoServico.ObterItensDce(codigoLancamento);
            var entidadeEmitente = _buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);
            var cidadeEmitente = _buscaEntidadeServico.BuscarCidadeEntidade(entidadeEmitente.CodigoCidade);
            var entidadeDestinatario = _buscaEntidadeServico.BuscarEntidade(documentoDce.CodigoCliente);
            var listaEntidadesAutorizadas = _buscaFaturamentoServico.ObterEntidadeAutorizadasDce(codigoLancamento);
            var cidadeDestinatario = _buscaEntidadeServico.BuscarCidadeEntidade(entidadeDestinatario.CodigoCidade);
            // The date comes from the stored emission date, while the time and UTC offset come
            // from the current clock; for example, the stored date followed by "T14:05:09-03:00".
            var dataEmissaoFormatadaIso = documentoDce.DataEmissao.ToString("yyyy-MM-dd") + DateTimeOffset.Now.ToString("THH:mm:sszzz"); // Garante o offset exigido pela SEFAZ

            // ObterDetalhamentoItens adds to this total and ObterTotalizadores reads it, so the
            // items must be built before the total.
            var valorTotalDocumentoDCe = 0M;

            XElement ObterIdentificacaoNota() {
                // Enum.Parse maps the UF text to a CodigosEstados member by name and throws if the
                // text matches no member.
                var codigoUf = (Int32)(CodigosEstados)Enum.Parse(typeof(CodigosEstados), cidadeEmitente.Uf);
                // This is called with the same lancamento and length as in ChaveAcessoDce. The cDC
                // matches the code inside the key only when the encryption returns the same text
                // both times.
                var codigoAleatorio = ObterNumeroCriptografado(codigoLancamento.ToString(), 6);
                // The check digit is the 44th character of the key, so the key needs at least 44
                // characters or Substring throws.
                var digitoVerificador = chaveAcessoDce.Substring(43, 1);
                var numeroSerie = _buscaFaturamentoServico.ObterSerieNota(documentoDce.CodigoSerie).NumeroSerie;
                // mod is fixed at 99, the same model used when the key is built, and verProc
                // carries the executing assembly version.
                return new XElement(xmlNamespace + "ide",
                    new XElement(xmlNamespace + "cUF", codigoUf),
                    new XElement(xmlNamespace + "cDC", codigoAleatorio),
                    new XElement(xmlNamespace + "mod", "99"),
                    new XElement(xmlNamespace + "serie", numeroSerie),
                    new XElement(xmlNamespace + "nDC", documentoDce.NumeroDocumento),
                    new XElement(xmlNamespace + "dhEmi", dataEmissaoFormatadaIso),
                    new XElement(xmlNamespace + "tpEmis", "1"),
                    new XElement(xmlNamespace + "tpEmit", "2"),
                    new XElement(xmlNamespace + "nSiteAutoriz", "0"),
                    new XElement(xmlNamespace + "cDV", digitoVerificador),
                    new XElement(xmlNamespace + "tpAmb", ambienteSefaz),
                    new XElement(xmlNamespace + "verProc", Assembly.GetExecutingAssembly().GetName().Version.ToString())
                );
            }

            XElement ObterEmitente() {
                // A document longer than 11 digits after unformatting is written as CNPJ,
                // otherwise as CPF. The recipient and the authorized parties follow the same rule.
                var cnpjCpfEmitente = UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidadeEmitente.NumeroCPFCNPJ);
                // Optional children such as xCpl and fone are passed as null when empty. LINQ to
                // XML skips null content, so those tags are omitted rather than written empty.
                return new XElement(xmlNamespace + "emit",
                    cnpjCpfEmitente.Length > 11
                        ? new XElement(xmlNamespace + "CNPJ", cnpjCpfEmitente)
                        : new XElement(xmlNamespace + "CPF", cnpjCpfEmitente),
                    new XElement(xmlNamespace + "xNome", entidadeEmitente.Nome),
                    new XElement(xmlNamespace + "enderEmit",
                        new XElement(xmlNamespace + "xLgr", entidadeEmitente.Endereco),
                        new XElement(xmlNamespace + "nro", entidadeEmitente.NumeroEndereco),
                        !String.IsNullOrEmpty(entidadeEmitente.DescricaoComplemento) ? new XElement(xmlNamespace + "xCpl", entidadeEmitente.DescricaoComplemento) : null,
                        new XElement(xmlNamespace + "xBairro", entidadeEmitente.Bairro),
                        new XElement(xmlNamespace + "cMun", cidadeEmitente.CodigoRais),
                        new XElement(xmlNamespace + "xMun", cidadeEmitente.Nome),
                        new XElement(xmlNamespace + "UF", cidadeEmitente.Uf),
                        new XElement(xmlNamespace + "CEP", entidadeEmitente.CEP.ToString().Replace("-", "").Replace(".", "")),
                        new XElement(xmlNamespace + "cPais", "1058"),
                        new XElement(xmlNamespace + "xPais", "Brasil"),
                        !String.IsNullOrEmpty(entidadeEmitente.Telefone) ? new XElement(xmlNamespace + "fone", entidadeEmitente.Telefone.ToString().Replace("-", "").Replace(".", "")) : null
                    )
                );
            }

            XElement ObterDestinatario() {
                var cnpjCpfDestinatario = UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidadeDestinatario.NumeroCPFCNPJ);
                // In homologation (ambiente 2) the recipient name is replaced by the fixed test
                // text; any other value uses the registered name.
                var razaoSocialReceitaDestinatario = ambienteSefaz == 2 ? "DCE EMITIDA EM AMBIENTE DE HOMOLOGACAO" : entidadeDestinatario.Nome;
                // cPais and xPais become 9999 and Exterior only when the recipient city's UF is
                // "EX". The emitter always gets 1058 and Brasil.
                return new XElement(xmlNamespace + "dest",
                    cnpjCpfDestinatario.Length > 11
                        ? new XElement(xmlNamespace + "CNPJ", cnpjCpfDestinatario)
                        : new XElement(xmlNamespace + "CPF", cnpjCpfDestinatario),
                    new XElement(xmlNamespace + "xNome", razaoSocialReceitaDestinatario),
                    new XElement(xmlNamespace + "enderDest",
                        new XElement(xmlNamespace + "xLgr", entidadeDestinatario.Endereco),
                        new XElement(xmlNamespace + "nro", entidadeDestinatario.NumeroEndereco),
                        !String.IsNullOrEmpty(entidadeDestinatario.DescricaoComplemento) ? new XElement(xmlNamespace + "xCpl", entidadeDestinatario.DescricaoComplemento) : null,
                        new XElement(xmlNamespace + "xBairro", entidadeDestinatario.Bairro),
                        new XElement(xmlNamespace + "cMun", cidadeDestinatario.CodigoRais),
                        new XElement(xmlNamespace + "xMun", cidadeDestinatario.Nome),
                        new XElement(xmlNamespace + "UF", cidadeDestinatario.Uf),
                        new XElement(xmlNamespace + "CEP", entidadeDestinatario.CEP.ToString().Replace("-", "").Replace(".", "")),
                        new XElement(xmlNamespace + "cPais", cidadeDestinatario.Uf == "EX" ? "9999" : "1058"),
                        new XElement(xmlNamespace + "xPais", cidadeDestinatario.Uf == "EX" ? "Exterior" : "Brasil"),
                        !String.IsNullOrEmpty(entidadeDestinatario.Telefone) ? new XElement(xmlNamespace + "fone", entidadeDestinatario.Telefone.ToString().Replace("-", "").Replace(".", "")) : null,
                        !String.IsNullOrEmpty(entidadeDestinatario.Email) ? new XElement(xmlNamespace + "email", entidadeDestinatario.Email) : null
                    )
                );
            }

            // Returns an empty list when there are no authorized entities. An empty sequence adds
            // no content, so no autXML tags appear.
            IEnumerable<XElement> ObterAutorizadosAcesso() {
                var autorizados = new List<XElement>();

                if (listaEntidadesAutorizadas != null && listaEntidadesAutorizadas.Count > 0) {
                    foreach (var autorizado in listaEntidadesAutorizadas) {
                        var cnpjCpfAutorizado = UtilitarioTexto.RemoverFormatacaoCnpjCpf(autorizado.NumeroCpfCnpj);
                        autorizados.Add(
                            new XElement(xmlNamespace + "autXML",
                                cnpjCpfAutorizado.Length > 11
                                    ? new XElement(xmlNamespace + "CNPJ", cnpjCpfAutorizado)
                                    : new XElement(xmlNamespace + "CPF", cnpjCpfAutorizado)
                            )
                        );
                    }
                }

                return autorizados;
            }

            // Builds one det per item and, as a side effect, adds each ValorTotal to the running
            // total. The result is an object array, which XElement flattens into individual
            // children.
            Object[] ObterDetalhamentoItens() {
                var itensXml = new List<XElement>();

                if (listaItensNota != null && listaItensNota.Count > 0) {
                    foreach (var item in listaItensNota) {
                        // One material lookup is made per item. A missing material gets the
                        // placeholder description and NCM 00000000, and a material with an empty
                        // NCM also gets 00000000.
                        var materialMaster = _materialRepositorio.BuscarMaterial(item.CodigoMaterial);
                        valorTotalDocumentoDCe += item.ValorTotal;
                        var codigoNcm = materialMaster != null && !String.IsNullOrEmpty(materialMaster.CodigoNcm) ? materialMaster.CodigoNcm : "00000000";

                        // Numbers use the invariant culture, so decimals always use a dot: a
                        // quantity of 2.5 becomes 2.5000 and a value of 10 becomes 10.00. nItem
                        // comes straight from CodigoItem.
                        itensXml.Add(
                            new XElement(xmlNamespace + "det", new XAttribute("nItem", item.CodigoItem),
                                new XElement(xmlNamespace + "prod",
                                    new XElement(xmlNamespace + "xProd", materialMaster != null ? materialMaster.Descricao : "PRODUTO SEM DESCRICAO"),
                                    new XElement(xmlNamespace + "NCM", codigoNcm),
                                    new XElement(xmlNamespace + "qCom", item.Quantidade.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture)),
                                    new XElement(xmlNamespace + "vUnCom", item.ValorUnitario.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)),
                                    new XElement(xmlNamespace + "vProd", item.ValorTotal.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))
                                ),
                                !String.IsNullOrEmpty(item.Observacao) ? new XElement(xmlNamespace + "infAdProd", item.Observacao) : null
                            )
                        );
                    }
                }

                return itensXml.ToArray();
            }

            // Items of 10.00 and 5.50 give vDC 15.50; with no items, vDC is 0.00.
            XElement ObterTotalizadores() {
                return new XElement(xmlNamespace + "total",
                    new XElement(xmlNamespace + "vDC", valorTotalDocumentoDCe.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))
                );
            }

            XElement ObterTransporte() {
                // CNPJTransp defaults to the emitter document. It is replaced by the carrier's
                // only when the DCe has a positive carrier code and that entity exists with a
                // document.
                var cnpjEmitente = UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidadeEmitente.NumeroCPFCNPJ);
                if (documentoDce.CodigoTransportador != null && documentoDce.CodigoTransportador > 0) {
                    // The carrier is looked up directly through the context by entity code; only
                    // the first match is used.
                    var entidadeTransportador = _contexto.BuscarTodosRegistros<Entidade>(entidade => entidade.Codigo == documentoDce.CodigoTransportador).FirstOrDefault();
                    if (entidadeTransportador != null && !String.IsNullOrEmpty(entidadeTransportador.NumeroCPFCNPJ)) {
                        cnpjEmitente = UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidadeTransportador.NumeroCPFCNPJ);
                    }
                }
                return new XElement(xmlNamespace + "transp",
                    new XElement(xmlNamespace + "modTrans", documentoDce.ModalidadeTransporte), // 0=Correios, 1=Conta Propria, 2=Empresa Transportadora
                    new XElement(xmlNamespace + "CNPJTransp", cnpjEmitente)
                );
            }

            // Returning null drops infAdic entirely when the DCe has no observation.
            XElement ObterInformacoesComplementares() {
                return String.IsNullOrEmpty(documentoDce.Observacao)
                    ? null
                    : new XElement(xmlNamespace + "infAdic",
                        new XElement(xmlNamespace + "infCpl", documentoDce.Observacao)
                    );
            }

            // Always appended, with the same two fixed notices for every document.
            XElement ObterInformacoesAdicionaisIcms() {
                return new XElement(xmlNamespace + "infDec",
                    new XElement(xmlNamespace + "xObs1", "É contribuinte de ICMS qualquer pessoa física ou jurídica, que realize, com habitualidade ou em volume que caracterize intuito comercial, operações de circulação de mercadoria ou prestações de serviços de transportes interestadual e intermunicipal e de comunicação, ainda que as operações e prestações de iniciem no exterior (Lei Complementar nº 87/96, Art. 49)"),
                    new XElement(xmlNamespace + "xObs2", "Constitui crime contra a ordem tributária suprimir ou reduzir tributo, ou contribuição social e qualquer acessório: quando negar ou deixar de fornecer, quando obrigatório, nota fiscal ou documento equivalente, relativa a venda de mercadoria ou prestação de serviço, efetivamente realizada ou fornece-la em desacordo com a legislação. Sob pena de reclusão de 2 (dois) e 5 (cinco) anos, e multa (Lei 8.137/90, Art 1ª, V)")
                );
            }

            // Built before the document so that valorTotalDocumentoDCe is complete when
            // ObterTotalizadores runs. Calling ObterTotalizadores before this would write 0.00.
            var itensDetalhados = ObterDetalhamentoItens();

            // Children of infDCe appear in argument order: ide, emit, dest, autXML, det, total,
            // transp, infAdic and infDec. The Id attribute is "DCe" followed by the key.
            var arquivoXml = new XDocument(
                new XElement(xmlNamespace + "DCe",
                    new XElement(xmlNamespace + "infDCe",
                        new XAttribute("versao", "1.00"),
                        new XAttribute("Id", "DCe" + chaveAcessoDce),
                        ObterIdentificacaoNota(),
                        ObterEmitente(),
                        ObterDestinatario(),
                        ObterAutorizadosAcesso(),
                        itensDetalhados,
                        ObterTotalizadores(),
                        ObterTransporte(),
                        ObterInformacoesComplementares(),
                        ObterInformacoesAdicionaisIcms()
                    )
                )
            );

            return arquivoXml;
        }

        /// <summary>
        /// Constrói o documento XML de cancelamento do DCe de acordo com o layout oficial do Ambiente Nacional.
        /// </summary>
        private XDocument GerarXmlCancelamentoDce(String chaveAcessoDce, Int32 ambienteSefaz, String numeroProtocoloAutorizacao, String justificativaCancelamento, Int32 numeroSequencialEvento) {
            XNamespace xmlNamespace = "http://www.portalfiscal.inf.br/dce";
            var codigoOperacaoEvento = "110111"; // Evento de Cancelamento: 110111
            // For example, sequence 1 gives ID110111, then the key, then 001: 55 characters for a
            // 44-digit key.
            var identificadorEvento = $"ID{codigoOperacaoEvento}{chaveAcessoDce}{numeroSequencialEvento:D3}";
            // The emitter is looked up once and supplies both cOrgao and the author document.
            var entidadeEmitente = _buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);
            var cidadeEmitente = _buscaEntidadeServico.BuscarCidadeEntidade(entidadeEmitente.CodigoCidade);
            // As in the envio XML, this throws when the emitter UF names no CodigosEstados member.
            var codigoUfContribuinte = (Int32)(CodigosEstados)Enum.Parse(typeof(CodigosEstados), cidadeEmitente.Uf); // Código da UF do Contribuinte
            // The same unformatted emitter document fills both CNPJAutor and CNPJUsEmit.
            var cnpjCpfContribuinte = UtilitarioTexto.RemoverFormatacaoCnpjCpf(entidadeEmitente.NumeroCPFCNPJ);
            // dhEvento uses the current local time with its offset. nProt and xJust are written as
            // given, including the empty strings GerarXmlDce passes by default.
            var arquivoXml = new XDocument(
                new XElement(xmlNamespace + "eventoDCe",
                    new XAttribute("versao", "1.00"),
                    new XElement(xmlNamespace + "infEvento",
                        new XAttribute("Id", identificadorEvento),
                        new XElement(xmlNamespace + "cOrgao", codigoUfContribuinte),
                        new XElement(xmlNamespace + "tpAmb", ambienteSefaz),
                        new XElement(xmlNamespace + "tpEmit", "2"), // Contribuinte que envia o cancelamento
                        new XElement(xmlNamespace + "CNPJAutor", cnpjCpfContribuinte),
                        new XElement(xmlNamespace + "CNPJUsEmit", cnpjCpfContribuinte),
                        new XElement(xmlNamespace + "chDCe", chaveAcessoDce),
                        new XElement(xmlNamespace + "dhEvento", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")),
                        new XElement(xmlNamespace + "tpEvento", codigoOperacaoEvento),
                        new XElement(xmlNamespace + "nSeqEvento", numeroSequencialEvento),
                        new XElement(xmlNamespace + "detEvento",
                            new XAttribute("versaoEvento", "1.00"),
                            new XElement(xmlNamespace + "evCancDCe",
                                new XElement(xmlNamespace + "descEvento", "Cancelamento"),
                                new XElement(xmlNamespace + "nProt", numeroProtocoloAutorizacao),
                                new XElement(xmlNamespace + "xJust", justificativaCancelamento)
                            )
                        )
                    )
                )
            );

            return arquivoXml;
        }
        #endregion

        #region Helpers Estáticos

        /// <summary>
        /// Gera a chave de acesso completa do DCe e o seu dígito verificador (Módulo 11).
        /// </summary>
        public String ChaveAcessoDce(String ufOrigem, String anoMesEmissao, String documentoCnpj, String serieDocumento, String numeroDce, String tipoEmissao, String tipoEmitente, String numeroSiteAutorizacao, Int32 codigoLancamento, out String digitoVerificadorCalculado, out String codigoCriptografadoGerado) {
            digitoVerificadorCalculado = String.Empty;
            var modeloDocumentoFiscalDCe = 99L;

            // ufOrigem must be the name of a CodigosEstados member or Enum.Parse throws.
            var codigoUfOrigem = (Int32)(CodigosEstados)Enum.Parse(typeof(CodigosEstados), ufOrigem);
            // The cDC is six characters because tamanhoDesejado is 6, and the same value goes back
            // to the caller through the out parameter.
            codigoCriptografadoGerado = ObterNumeroCriptografado(codigoLancamento.ToString(), 6);

            // Each field is zero-padded to its width: UF 2, year-month 4, CNPJ 14, model 2, series
            // 3, number 9, one digit each for tpEmis, tpEmit and site, then the six-digit cDC, for
            // 43 characters in all. Non-numeric text makes Parse throw.
            var chaveAcessoReferenciada = $"{codigoUfOrigem:00}{int.Parse(anoMesEmissao):0000}{long.Parse(documentoCnpj):00000000000000}{modeloDocumentoFiscalDCe:00}{int.Parse(serieDocumento):000}{long.Parse(numeroDce):000000000}{int.Parse(tipoEmissao):0}{int.Parse(tipoEmitente):0}{int.Parse(numeroSiteAutorizacao):0}{codigoCriptografadoGerado}";

            // Padding never truncates, so an oversized field makes the body longer than 43
            // characters and surfaces here as an ArgumentException.
            digitoVerificadorCalculado = CalcularDigitoModulo11Dce(chaveAcessoReferenciada);

            // Returns the 44-character key; its last digit is the value also returned through
            // digitoVerificadorCalculado.
            return chaveAcessoReferenciada + digitoVerificadorCalculado;
        }

        /// <summary>
        /// Gera o código numérico (cDC) a partir do texto criptografado, evitando sequências não permitidas.
        /// </summary>
        private String ObterNumeroCriptografado(String textoCriptografar, Int32 tamanhoDesejado = 8, String numeroNotaExclusao = "") {
            // The encrypted text is turned into digits by appending each character's numeric code.
            // For example, "A1z" gives 65, 49 and 122, so "6549122".
            var textoCriptografado = _criptografiaServico.clsCrypto(textoCriptografar, true);
            var textoOrdinal = new StringBuilder();

            foreach (var caractere in textoCriptografado) {
                textoOrdinal.Append((Int32)caractere);
            }

            // Left padding covers short output and Substring keeps the first N digits: "6549122"
            // at size 6 becomes "654912", and empty text becomes "000000".
            var resultado = textoOrdinal.ToString().PadLeft(tamanhoDesejado, '0').Substring(0, tamanhoDesejado);
            var sequenciasProibidasSefaz = new string[] {
                "00000000", "11111111", "22222222", "33333333", "44444444",
                "55555555", "66666666", "77777777", "88888888", "99999999",
                "12345678", "23456789", "34567890", "45678901", "56789012",
                "67890123", "78901234", "89012345", "90123456", "01234567",
                numeroNotaExclusao
            };

            // While the result equals any listed entry, it is increased by one and cut back to
            // size. For example, "999999" plus one is "1000000", which Substring turns into
            // "100000".
            while (sequenciasProibidasSefaz.Contains(resultado)) {
                resultado = (Int64.Parse(resultado) + 1).ToString().PadLeft(tamanhoDesejado, '0').Substring(0, tamanhoDesejado);
            }

            return resultado;
        }

        /// <summary>
        /// Calcula o dígito verificador da chave de acesso do DCe usando o módulo 11 de peso 2 a 9.
        /// </summary>
        public static String CalcularDigitoModulo11Dce(String chave) {
            // The input must be exactly 43 characters and each must be a digit, since Int32.Parse
            // throws on anything else.
            if (chave.Length != 43) {
                throw new ArgumentException("A chave para cálculo deve conter exatamente 43 posições.");
            }

            // The weights run from 2 to 9 and then restart. Through j, they are applied starting
            // at the rightmost digit and moving left.
            var pesosArray = new Int32[] { 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4, 5, 6, 7, 8, 9, 2, 3, 4 };
            var somaPonderada = 0;
            for (int i = chave.Length - 1, j = 0; i >= 0; i--, j++) {
                somaPonderada += (Int32.Parse(chave[i].ToString()) * pesosArray[j]);
            }

            // Remainders 0 and 1 give 0; otherwise the digit is 11 minus the remainder. A weighted
            // sum of 101 leaves 2 and gives 9; a sum of 100 leaves 1 and gives 0.
            var resto = somaPonderada % 11;
            return (resto == 0 || resto == 1) ? "0" : (11 - resto).ToString();
        }

        /// <summary>
        /// Obtém o ambiente de transmissão de DCe configurado para a filial atual.
        /// </summary>
        public EAmbiente AmbienteDce() {
            // Takes the first configuration row matching this filial and empresa.
            var configuracoesDce = _contexto.BuscarTodosRegistros<DceConfiguracoes>(config => config.CodigoFilial == _codigoFilial && config.CodigoEmpresa == _codigoEmpresa).FirstOrDefault();

            // A missing row and the enum's default value both count as unconfigured. The user is
            // warned on every call and Homologacao is returned, so the operation continues in that
            // environment.
            if (configuracoesDce == null || configuracoesDce.NumeroAmbiente == default(EAmbiente)) {
                MessageBox.Show(
                    "Ambiente DCe não está Configurado para a Filial Atual.\n[ AMBIENTE DE HOMOLOGAÇÃO ]",
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                return EAmbiente.Homologacao;
            }

            return configuracoesDce.NumeroAmbiente;
        }

        #endregion

        #region Dados QR Code/Código de Barra
        /// <summary>
        /// Extrai o nó do QR Code do DCe do XML assinado, gera a imagem e retorna seus bytes.
        /// </summary>
        /// <param name="xmlAssinado">Conteúdo do XML assinado do DCe.</param>
        /// <returns>Bytes da imagem do QR Code ou nulo caso não encontrado.</returns>
        public Byte[] ExtrairEGerarQrCodeDce(String xmlAssinado) {
            // XDocument.Parse throws on malformed text. qrCodDCe is searched in the root element's
            // namespace.
            var xmlDocumento = XDocument.Parse(xmlAssinado);

            var noQrCodigo = xmlDocumento.Descendants(xmlDocumento.Root.Name.Namespace + "qrCodDCe")
                .FirstOrDefault();

            // Returns null when the tag is missing or blank; ObterHexQrCode turns that into SQL
            // NULL.
            if (noQrCodigo == null || String.IsNullOrWhiteSpace(noQrCodigo.Value)) {
                return null;
            }

            using (var memoryStream = new MemoryStream()) {
                // The tag's text is encoded at size 200 with the default correction level and
                // returned as PNG bytes.
                var imagemQrCode = UtilitarioImagem.GerarQRCode(noQrCodigo.Value, 200, default(ENivelCorrecaoQrCode), "");
                imagemQrCode.Save(memoryStream, ImageFormat.Png);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Prepara dados extraídos do XML no banco e popula as tabelas temporárias de impressão do DCe.
        /// </summary>
        /// <param name="codigoLancamento">Código do lançamento do DCe.</param>
        public void PrepararDadosImpressaoDace(Int32 codigoLancamento) {
            // No print rows are touched when the lancamento has no DCe.
            var documentoDceImpressao = _buscaFaturamentoServico.ObterDce(codigoLancamento);
            if (documentoDceImpressao == null) {
                return;
            }

            // The QR code comes from whatever XML IM_XML holds at that moment. Both images become
            // SQL hex literals, or the word NULL, for direct insertion.
            var hexQrCode = ObterHexQrCode(documentoDceImpressao.Xml);
            var hexCodigoBarras = ObterHexCodigoBarras(documentoDceImpressao.NumeroChaveDce);

            var protocoloDceSemaspas = String.IsNullOrEmpty(documentoDceImpressao.NumeroProtocoloDce) ? "NULL" : $"'{documentoDceImpressao.NumeroProtocoloDce.Replace("'", "''")}'";
            // A 44-character key is split into 11 groups of four separated by spaces, e.g. "1234
            // 5678 ..."; any other length gives NULL.
            var chaveDceFormatadaSemAspas = String.IsNullOrEmpty(documentoDceImpressao.NumeroChaveDce) || documentoDceImpressao.NumeroChaveDce.Length != 44
                ? "NULL"
                : $"'{String.Join(" ", Enumerable.Range(0, 11).Select(indice => documentoDceImpressao.NumeroChaveDce.Substring(indice * 4, 4))).Replace("'", "''")}'";

            // Only modalities 0, 1 and 2 get a description; any other value stores an empty
            // string.
            var descricaoModalidade = documentoDceImpressao.ModalidadeTransporte switch {
                0 => "0 - Transporte pelos Correios",
                1 => "1 - Trasporte por Conta Própria",
                2 => "2 - Transporte por Empresa Transportadora",
                _ => "",
            };

            // The user's previous rows in both temporary tables are removed first, so each call
            // replaces that user's print data instead of adding to it.
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_DCE_IMPRESSAO WHERE CD_USUARIO = {_codigoUsuario}");
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_DCE_IMPRESSAO_ITENS WHERE CD_USUARIO = {_codigoUsuario}");

            // Header data is copied from SEL_TMP_DCE_IMPRESSAO for the lancamento, with the user
            // code, formatted key, protocol, modality text and image literals spliced into the
            // SELECT list.
            _contexto.ExecutarComando($@" INSERT INTO DBO.TMP_DCE_IMPRESSAO (CD_USUARIO     , CD_LANCAMENTO, CD_SERIE, NR_DOCUMENTO, NR_CHAVE_DCE, NR_CHAVE_DCE_FORMATADA, NR_PROTOCOLO_DCE    , NR_MODALIDADE_TRANSPORTE         , DT_EMISSAO, VL_TOTAL, DS_OBS, IM_QRCODE          , IM_CODIGO_BARRAS         , NR_CPFCNPJ_EMITENTE, DS_ENTIDADE_EMITENTE, DS_CIDADE_EMITENTE, DS_UF_EMITENTE, DS_ENDERECO_EMITENTE, NR_NUMERO_EMITENTE, NR_CPFCNPJ_DESTINATARIO, DS_ENTIDADE_DESTINATARIO, DS_CIDADE_DESTINATARIO, DS_UF_DESTINATARIO, DS_ENDERECO_DESTINATARIO, NR_NUMERO_DESTINATARIO, NR_CPFCNPJ_TRANSPORTADOR, DS_ENTIDADE_TRANSPORTADOR)
                                          SELECT                            {_codigoUsuario}, CD_LANCAMENTO, CD_SERIE, NR_DOCUMENTO, NR_CHAVE_DCE, {chaveDceFormatadaSemAspas}   , {protocoloDceSemaspas}, '{descricaoModalidade}', DT_EMISSAO, VL_TOTAL, DS_OBS, {hexQrCode}, {hexCodigoBarras}, NR_CPFCNPJ_EMITENTE, DS_ENTIDADE_EMITENTE, DS_CIDADE_EMITENTE, DS_UF_EMITENTE, DS_ENDERECO_EMITENTE, NR_NUMERO_EMITENTE, NR_CPFCNPJ_DESTINATARIO, DS_ENTIDADE_DESTINATARIO, DS_CIDADE_DESTINATARIO, DS_UF_DESTINATARIO, DS_ENDERECO_DESTINATARIO, NR_NUMERO_DESTINATARIO, NR_CPFCNPJ_TRANSPORTADOR, DS_ENTIDADE_TRANSPORTADOR FROM DBO.SEL_TMP_DCE_IMPRESSAO WHERE CD_LANCAMENTO = {codigoLancamento}");
            // The LEFT JOIN keeps items whose material row is not found, giving them a null
            // description.
            _contexto.ExecutarComando($@" INSERT INTO DBO.TMP_DCE_IMPRESSAO_ITENS (CD_USUARIO     , CD_LANCAMENTO      , CD_ITEM      , CD_MATERIAL      , DS_MATERIAL          , NR_QUANTIDADE      , VL_TOTAL)
                                          SELECT                                  {_codigoUsuario}, ITENS.CD_LANCAMENTO, ITENS.CD_ITEM, ITENS.CD_MATERIAL, MATERIAIS.DS_MATERIAL, ITENS.NR_QUANTIDADE, ITENS.VL_TOTAL 
                                          FROM DBO.TBL_DCE_ITENS ITENS 
                                            LEFT JOIN DBO.TBL_MATERIAIS MATERIAIS ON MATERIAIS.CD_MATERIAL = ITENS.CD_MATERIAL 
                                          WHERE ITENS.CD_LANCAMENTO = {codigoLancamento}");
        }

        /// <summary>
        /// Gera a string hexadecimal do QR Code extraído do Xml do documento DCe.
        /// </summary>
        /// <param name="xmlDceEmBytes">Array de bytes contendo o Xml do DCe.</param>
        /// <returns>Representação hexadecimal da imagem do QR Code.</returns>
        private String ObterHexQrCode(Byte[] xmlDceEmBytes) {
            // A null XML column yields the SQL keyword NULL instead of a literal.
            if (xmlDceEmBytes == null) {
                return "NULL";
            }

            var xmlTexto = Encoding.UTF8.GetString(xmlDceEmBytes);
            var qrCodeBytes = ExtrairEGerarQrCodeDce(xmlTexto);

            // BitConverter writes bytes as dash-separated pairs, so removing the dashes and adding
            // 0x gives a binary literal. For example, bytes 1A and 2B become 0x1A2B.
            return qrCodeBytes == null ? "NULL" : "0x" + BitConverter.ToString(qrCodeBytes).Replace("-", "");
        }

        /// <summary>
        /// Gera a string hexadecimal do código de barras no formato Code 128 para a chave do DCe.
        /// </summary>
        /// <param name="numeroChaveDce">Chave de acesso do DCe.</param>
        /// <returns>Representação hexadecimal da imagem do código de barras.</returns>
        private String ObterHexCodigoBarras(String numeroChaveDce) {
            // Uses the same literal format as ObterHexQrCode; a null result from the generator
            // becomes NULL.
            var codigoBarrasBytes = UtilitarioImagem.GerarCodigoBarrasFormato128(numeroChaveDce);
            return codigoBarrasBytes == null ? "NULL" : "0x" + BitConverter.ToString(codigoBarrasBytes).Replace("-", "");
        }

        #endregion
    }
}
