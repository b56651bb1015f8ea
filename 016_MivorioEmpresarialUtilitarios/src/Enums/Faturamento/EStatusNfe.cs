/*
 * Maps each numeric NF-e return status to a named member whose Description attribute holds the
 * Portuguese message text, with Nenhum (0) as the empty default. The member values are the return
 * codes themselves, so an integer code converts with a plain cast: (EStatusNfe)100 is Autorizado.
 * One outer region holds every code. Inside it, the success, processing and service-status codes
 * come first, then a nested region of urgent codes, then a nested region of rejections. Only
 * members in the rejection region carry the Rejeicao marker attribute next to their Description,
 * so reflection can separate them from the others without parsing message text.
 */
using Mivorio.Empresarial.Utilitarios.Atributos;
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// The underlying type is the default int, and the values are sparse, from 0 up to 999.
    /// Enum.GetValues returns members sorted by value, not in declaration order, so 218 and 301,
    /// declared in the urgent region, sort after 217 and 299. A cast from an integer that no member
    /// declares, such as 266, still succeeds but yields an undefined value: Enum.IsDefined reports
    /// false and ToString prints the digits.
    /// </summary>
    public enum EStatusNfe
    {
        /// <summary>
        /// Zero is the default of any enum, so an unassigned field or a default(EStatusNfe) already
        /// equals Nenhum. It is the only member whose Description is empty, and it has no Rejeicao
        /// marker.
        /// </summary>
        [Description("")]
        Nenhum = 0,

        #region Códigos de retorno da NFe 4.00
        /// <summary>
        /// First real return code and the only plain authorization status; its late-authorization
        /// counterpart is 150 further down. Like every member before the rejection region, it has a
        /// Description but no Rejeicao marker.
        /// </summary>
        [Description("Autorizado o uso da NF-e")]
        Autorizado = 100,

        /// <summary>
        /// Cancellation accepted (101) and number-range voiding accepted (102) sit next to 100 as
        /// the other non-rejection outcomes for a single document. The late-cancellation variants
        /// are 151 and 155, declared in the urgent region.
        /// </summary>
        [Description("Cancelamento de NF-e homologado")]
        Cancelado = 101,

        /// <summary>
        /// Counterpart of the rejections 206 and 256, which report a number or range that is
        /// already voided.
        /// </summary>
        [Description("Inutilização de número homologado")]
        Inutilizado = 102,

        /// <summary>
        /// Codes 103 to 106 form a contiguous run that tracks a submitted batch (lote) from
        /// received through processing to processed or not found. None of them is marked as a
        /// rejection, not even 106.
        /// </summary>
        [Description("Lote recebido com sucesso")]
        LoteRecebido = 103,

        /// <summary>
        /// 104 sits between 103 and 105 numerically, but a processing lifecycle would meet 105
        /// before 104. Any ordering by value therefore differs from the order in which these states
        /// occur.
        /// </summary>
        [Description("Lote processado")]
        LoteProcessado = 104,

        /// <summary>
        /// Shares the batch-tracking run 103–106; a caller comparing statuses must match the exact
        /// member, because the values carry no flag bits.
        /// </summary>
        [Description("Lote em processamento")]
        LoteEmProcessamento = 105,

        /// <summary>
        /// Last member of the 103–106 batch run. Although the text reports a failure to locate the
        /// batch, it is declared outside the rejection region, so it carries no Rejeicao marker.
        /// </summary>
        [Description("Lote não localizado")]
        LoteNaoLocalizado = 106,

        /// <summary>
        /// Codes 107 to 109 report service availability rather than anything about a document. 107
        /// and the later 113 and 114 mention SVC in their text, while 108 and 109 differ only in
        /// the expected length of the outage.
        /// </summary>
        [Description("Serviço SVC em Operação")]
        ServicoSvcEmOperacao = 107,

        /// <summary>
        /// 108 and 109 are the two paralysis states. Their descriptions differ only in the
        /// bracketed or trailing qualifier, and their names keep that distinction as CurtoPrazo
        /// versus SemPrevisao.
        /// </summary>
        [Description("Serviço Paralisado Momentaneamente (curto prazo)")]
        ServicoParalisadoCurtoPrazo = 108,

        [Description("Serviço Paralisado sem Previsão")]
        ServicoParalisadoSemPrevisao = 109,

        /// <summary>
        /// Use denied (110) is declared among the non-rejection codes without the marker. The
        /// related 301 also has no marker, while 303, whose text also begins with "Uso Denegado",
        /// is declared in the rejection region and does carry it.
        /// </summary>
        [Description("Uso Denegado")]
        UsoDenegado = 110,

        /// <summary>
        /// 111 and 112 are a pair for registry lookups, split by whether one or several matches
        /// were found; the names end in UmaOcorrencia and MaisOcorrencias to match.
        /// </summary>
        [Description("Consulta cadastro com uma ocorrência")]
        ConsultaCadastroUmaOcorrencia = 111,

        [Description("Consulta cadastro com mais de uma ocorrência")]
        ConsultaCadastroMaisOcorrencias = 112,

        /// <summary>
        /// 113 and 114 close the run that starts at 100. No member has a value from 115 to 127, so
        /// casting any of those yields an undefined value.
        /// </summary>
        [Description("SVC em processo de desativação")]
        SvcEmDesativacao = 113,

        [Description("SVC desabilitada pela SEFAZ de Origem")]
        SvcDesabilitada = 114,

        /// <summary>
        /// Event-batch processed, the event counterpart of 104 for documents. The next declared
        /// values, 135 and 136, leave 129–134 undefined.
        /// </summary>
        [Description("Lote de Evento Processado")]
        LoteEventoProcessado = 128,

        /// <summary>
        /// 135 and 136 differ only in whether the registered event is linked to a document. Both
        /// count as registered, and neither carries the Rejeicao marker.
        /// </summary>
        [Description("Evento registrado e vinculado a NF-e")]
        EventoVinculado = 135,

        /// <summary>
        /// Last member before the urgent region opens; its description starts with the same words
        /// as 135 and splits on "mas não vinculado".
        /// </summary>
        [Description("Evento registrado, mas não vinculado a NF-e")]
        EventoNaoVinculado = 136,

        #region Códigos de retorno Urgentes do Ofício-Circular
        /// <summary>
        /// Nested region with five members (150, 151, 155, 218, 301) that are declared out of
        /// numeric order relative to the rejection region below. None of them carries the Rejeicao
        /// marker, including 218 and 301, whose values fall inside the numeric span the rejection
        /// codes use.
        /// </summary>
        [Description("Autorizado o uso da NF-e, autorização fora do prazo")]
        AutorizadoUsoNfeForaPrazo = 150,

        /// <summary>
        /// 151 and 155 both describe late cancellation, with 151 naming the NF-e explicitly in its
        /// text. 152 to 154 are undefined.
        /// </summary>
        [Description("Cancelamento de NF-e homologado fora de prazo")]
        CancelamentoNfeHomologadoForaPrazo = 151,

        /// <summary>
        /// Name and description are a shorter form of 151's; the two members have distinct values
        /// and never alias each other.
        /// </summary>
        [Description("Cancelamento homologado fora de prazo")]
        CancelamentoHomologadoForaPrazo = 155,

        /// <summary>
        /// 218 is declared here rather than between 217 and 219 in the rejection region. Without
        /// the Rejeicao marker, it is treated as a non-rejection status by anything that checks the
        /// marker, even though its neighbours 217 and 219 are rejections.
        /// </summary>
        [Description("NF-e já está cancelada na base de dados da SEFAZ")]
        NfeCanceladaNaBaseSefaz = 218,

        /// <summary>
        /// Declared in the urgent region without the marker, unlike 302 and 303, which follow in
        /// the rejection region. 301 closes the nested region, and the rejection region below
        /// restarts numbering at 201.
        /// </summary>
        [Description("Uso Denegado: Irregularidade fiscal do emitente")]
        DenegadoIrregularidadeFiscalEmitente = 301,
        #endregion

        #region Códigos de retorno de NF-e Rejeitadas
        /// <summary>
        /// Every member from here to 999 carries the Rejeicao attribute together with its
        /// Description, so reflection finds the marker without reading the text. Most descriptions
        /// start with "Rejeição:", but a few, such as 539 and 846–849, do not; the marker, not the
        /// prefix, is what groups them.
        /// </summary>
        [Rejeicao, Description("Rejeição: Número máximo de numeração a inutilizar ultrapassou o limite")]
        RejeicaoNumeroMaximoDeNumeracaoAInutilizarUltrapassouOLimite = 201,

        /// <summary>
        /// Member names are Pascal-cased transcriptions of the description, with accents dropped
        /// and punctuation removed. This keeps names unique only where descriptions differ, which
        /// is why identical texts later get A/B suffixes.
        /// </summary>
        [Rejeicao, Description("Rejeição: Falha no reconhecimento da autoria ou integridade do arquivo digital")]
        RejeicaoFalhaNoReconhecimentoDaAutoriaOuIntegridadeDoArquivoDigital = 202,

        [Rejeicao, Description("Rejeição: Emissor não habilitado para emissão de NF-e")]
        RejeicaoEmissorNaoHabilitadoParaEmissaoDeNfE = 203,

        /// <summary>
        /// Compare 539 further down, which covers a duplicate that differs in the access key. Both
        /// are marked rejections with distinct values, so a caller handling duplicates has to test
        /// for each.
        /// </summary>
        [Rejeicao, Description("Rejeição: Duplicidade de NF-e")]
        RejeicaoDuplicidadeDeNfE = 204,

        /// <summary>
        /// Reports a document already denied at SEFAZ; the non-rejection 110 and 301 are the denial
        /// statuses themselves.
        /// </summary>
        [Rejeicao, Description("Rejeição: NF-e está denegada na base de dados da SEFAZ")]
        RejeicaoNfEEstaDenegadaNaBaseDeDadosDaSefaz = 205,

        /// <summary>
        /// Rejection counterpart of 102: voiding fails because the number is already voided. 256 is
        /// the range form of the same situation.
        /// </summary>
        [Rejeicao, Description("Rejeição: NF-e já está inutilizada na Base de dados da SEFAZ")]
        RejeicaoNfEJaEstaInutilizadaNaBaseDeDadosDaSefaz = 206,

        /// <summary>
        /// 207 to 211 form a run of invalid-identifier rejections for emitter, recipient and
        /// substitute (CNPJ and IE). The names keep the subject, Emitente, Destinatario or
        /// Substituto, so each value maps to one party.
        /// </summary>
        [Rejeicao, Description("Rejeição: CNPJ do emitente inválido")]
        RejeicaoCnpjDoEmitenteInvalido = 207,

        [Rejeicao, Description("Rejeição: CNPJ do destinatário inválido")]
        RejeicaoCnpjDoDestinatarioInvalido = 208,

        [Rejeicao, Description("Rejeição: IE do emitente inválida")]
        RejeicaoIeDoEmitenteInvalida = 209,

        [Rejeicao, Description("Rejeição: IE do destinatário inválida")]
        RejeicaoIeDoDestinatarioInvalida = 210,

        [Rejeicao, Description("Rejeição: IE do substituto inválida")]
        RejeicaoIeDoSubstitutoInvalida = 211,

        /// <summary>
        /// The names spell NF-e as NfE, for example RejeicaoDataDeEmissaoNfE..., because the hyphen
        /// is removed and the following letter is capitalized. The same rule applies throughout the
        /// region.
        /// </summary>
        [Rejeicao, Description("Rejeição: Data de emissão NF-e posterior a data de recebimento")]
        RejeicaoDataDeEmissaoNfEPosteriorADataDeRecebimento = 212,

        /// <summary>
        /// Paired later with 593 (queried CNPJ-Base) and 631 (recipient CNPJ-Base); all three
        /// compare a base CNPJ against the digital certificate and differ only in which party is
        /// compared.
        /// </summary>
        [Rejeicao, Description("Rejeição: CNPJ-Base do Autor difere do CNPJ-Base do Certificado Digital")]
        RejeicaoCnpjBaseDoAutorDifereDoCnpjBaseDoCertificadoDigital = 213,

        /// <summary>
        /// 214 and 215 have identical descriptions, so their names get the suffixes A and B to stay
        /// distinct. A display built from the Description cannot tell the two apart; only the value
        /// or name can.
        /// </summary>
        [Rejeicao, Description("Rejeição: Tamanho da mensagem excedeu o limite estabelecido")]
        RejeicaoTamanhoMensagemExcedeuLimiteEstabelecidoA = 214,

        /// <summary>
        /// Second of the identical-text pair 214/215; it must keep its B suffix, because C# rejects
        /// two members with the same name.
        /// </summary>
        [Rejeicao, Description("Rejeição: Tamanho da mensagem excedeu o limite estabelecido")]
        RejeicaoTamanhoMensagemExcedeuLimiteEstabelecidoB = 215,

        [Rejeicao, Description("Rejeição: Chave de Acesso difere da cadastrada")]
        RejeicaoChaveDeAcessoDifereDaCadastrada = 216,

        /// <summary>
        /// The next declared rejection is 219, because 218 was declared earlier in the urgent
        /// region. A maintainer adding code 218 here would get a duplicate name or an alias of the
        /// existing NfeCanceladaNaBaseSefaz value.
        /// </summary>
        [Rejeicao, Description("Rejeição: NF-e não consta na base de dados da SEFAZ")]
        RejeicaoNfENaoConstaNaBaseDeDadosDaSefaz = 217,

        [Rejeicao, Description("Rejeição: Circulação da NF-e verificada")]
        RejeicaoCirculacaoDaNfEVerificada = 219,

        /// <summary>
        /// 220 and 221 both block cancellation for timing or delivery reasons; the later 501 is
        /// another cancellation-deadline rejection with its own value.
        /// </summary>
        [Rejeicao, Description("Rejeição: Prazo de Cancelamento superior ao previsto na Legislação")]
        RejeicaoPrazoDeCancelamentoSuperiorAoPrevistoNaLegislacao = 220,

        [Rejeicao, Description("Rejeição: Confirmado o recebimento da NF-e pelo destinatário")]
        RejeicaoConfirmadoORecebimentoDaNfEPeloDestinatario = 221,

        [Rejeicao, Description("Rejeição: Protocolo de Autorização de Uso difere do cadastrado")]
        RejeicaoProtocoloDeAutorizacaoDeUsoDifereDoCadastrado = 222,

        [Rejeicao, Description("Rejeição: CNPJ do transmissor do lote difere do CNPJ do transmissor da consulta")]
        RejeicaoCnpjDoTransmissorDoLoteDifereDoCnpjDoTransmissorDaConsulta = 223,

        /// <summary>
        /// Range-related rejections are spread across 201, 224, 241, 256 and 563; none share a
        /// value, so range validation must recognise each member separately.
        /// </summary>
        [Rejeicao, Description("Rejeição: A faixa inicial é maior que a faixa final")]
        RejeicaoAFaixaInicialEMaiorQueAFaixaFinal = 224,

        [Rejeicao, Description("Rejeição: Falha no Schema XML do lote de NFe")]
        RejeicaoFalhaNoSchemaXmlDoLoteDeNfe = 225,

        [Rejeicao, Description("Rejeição: Código da UF do Emitente diverge da UF autorizadora")]
        RejeicaoCodigoDaUfDoEmitenteDivergeDaUfAutorizadora = 226,

        /// <summary>
        /// The description contains an en dash, as do several later ones; these characters are kept
        /// literally in the attribute string and are dropped from the member name.
        /// </summary>
        [Rejeicao, Description("Rejeição: Erro na Chave de Acesso - Campo Id – falta a literal NFe")]
        RejeicaoErroNaChaveDeAcessoCampoIdFaltaALiteralNfe = 227,

        [Rejeicao, Description("Rejeição: Data de Emissão muito atrasada")]
        RejeicaoDataDeEmissaoMuitoAtrasada = 228,

        [Rejeicao, Description("Rejeição: IE do emitente não informada")]
        RejeicaoIeDoEmitenteNaoInformada = 229,

        [Rejeicao, Description("Rejeição: IE do emitente não cadastrada")]
        RejeicaoIeDoEmitenteNaoCadastrada = 230,

        [Rejeicao, Description("Rejeição: IE do emitente não vinculada ao CNPJ")]
        RejeicaoIeDoEmitenteNaoVinculadaAoCnpj = 231,

        [Rejeicao, Description("Rejeição: IE do destinatário não informada")]
        RejeicaoIeDoDestinatarioNaoInformada = 232,

        [Rejeicao, Description("Rejeição: IE do destinatário não cadastrada")]
        RejeicaoIeDoDestinatarioNaoCadastrada = 233,

        [Rejeicao, Description("Rejeição: IE do destinatário não vinculada ao CNPJ")]
        RejeicaoIeDoDestinatarioNaoVinculadaAoCnpj = 234,

        [Rejeicao, Description("Rejeição: Inscrição SUFRAMA inválida")]
        RejeicaoInscricaoSuframaInvalida = 235,

        /// <summary>
        /// Access-key check-digit failures appear under several values, including 236, 253, 342,
        /// 547 and 548. Each refers to a different key (the document's own, a composite, an
        /// indirect-export or a referenced one), so they are not interchangeable.
        /// </summary>
        [Rejeicao, Description("Rejeição: Chave de Acesso com dígito verificador inválido")]
        RejeicaoChaveDeAcessoComDigitoVerificadorInvalido = 236,

        [Rejeicao, Description("Rejeição: CPF do destinatário inválido")]
        RejeicaoCpfDoDestinatarioInvalido = 237,

        /// <summary>
        /// 238 and 239 are the pair for the header version: one is higher than current, the other
        /// unsupported. Together with 242 and 243 they cover header and XML structure failures.
        /// </summary>
        [Rejeicao, Description("Rejeição: Cabeçalho - Versão do arquivo XML superior a Versão vigente")]
        RejeicaoCabecalhoVersaoDoArquivoXmlSuperiorAVersaoVigente = 238,

        [Rejeicao, Description("Rejeição: Cabeçalho - Versão do arquivo XML não suportada")]
        RejeicaoCabecalhoVersaoDoArquivoXmlNaoSuportada = 239,

        [Rejeicao, Description("Rejeição: Cancelamento/Inutilização - Irregularidade Fiscal do Emitente")]
        RejeicaoCancelamentoInutilizacaoIrregularidadeFiscalDoEmitente = 240,

        [Rejeicao, Description("Rejeição: Um número da faixa já foi utilizado")]
        RejeicaoUmNumeroDaFaixaJaFoiUtilizado = 241,

        [Rejeicao, Description("Rejeição: Cabeçalho - Falha no Schema XML")]
        RejeicaoCabecalhoFalhaNoSchemaXml = 242,

        /// <summary>
        /// Malformed XML is distinct from the schema failures 225, 242, 516, 517, 545, 565, 567 and
        /// 568; a handler for XML structure errors has to cover all of those values.
        /// </summary>
        [Rejeicao, Description("Rejeição: XML Mal Formado")]
        RejeicaoXmlMalFormado = 243,

        /// <summary>
        /// 244 to 246 continue the CNPJ checks; 245 and 246 are the CNPJ "not registered"
        /// counterparts of the CPF forms 621 and 623.
        /// </summary>
        [Rejeicao, Description("Rejeição: CNPJ do Certificado Digital difere do CNPJ da Matriz e do CNPJ do Emitente")]
        RejeicaoCnpjDoCertificadoDigitalDifereDoCnpjDaMatrizEDoCnpjDoEmitente = 244,

        [Rejeicao, Description("Rejeição: CNPJ Emitente não cadastrado")]
        RejeicaoCnpjEmitenteNaoCadastrado = 245,

        [Rejeicao, Description("Rejeição: CNPJ Destinatário não cadastrado")]
        RejeicaoCnpjDestinatarioNaoCadastrado = 246,

        /// <summary>
        /// 247 to 250 all report a UF mismatch with the authorizing UF, each naming a different
        /// source (emitter acronym, receipt, access key, generic). 658 later adds the recipient UF
        /// from the access key.
        /// </summary>
        [Rejeicao, Description("Rejeição: Sigla da UF do Emitente diverge da UF autorizadora")]
        RejeicaoSiglaDaUfDoEmitenteDivergeDaUfAutorizadora = 247,

        [Rejeicao, Description("Rejeição: UF do Recibo diverge da UF autorizadora")]
        RejeicaoUfDoReciboDivergeDaUfAutorizadora = 248,

        [Rejeicao, Description("Rejeição: UF da Chave de Acesso diverge da UF autorizadora")]
        RejeicaoUfDaChaveDeAcessoDivergeDaUfAutorizadora = 249,

        [Rejeicao, Description("Rejeição: UF diverge da UF autorizadora")]
        RejeicaoUfDivergeDaUfAutorizadora = 250,

        [Rejeicao, Description("Rejeição: UF/Município destinatário não pertence a SUFRAMA")]
        RejeicaoUfMunicipioDestinatarioNaoPertenceASuframa = 251,

        /// <summary>
        /// Environment mismatch, to set beside 373 and 598, which reject homologation-environment
        /// documents whose item or recipient text does not match the required phrase.
        /// </summary>
        [Rejeicao, Description("Rejeição: Ambiente informado diverge do Ambiente de recebimento")]
        RejeicaoAmbienteInformadoDivergeDoAmbienteDeRecebimento = 252,

        [Rejeicao, Description("Rejeição: Digito Verificador da chave de acesso composta inválida")]
        RejeicaoDigitoVerificadorDaChaveDeAcessoCompostaInvalida = 253,

        /// <summary>
        /// 254, 255, 268, 269, 686 and 687 all constrain a complementary NF-e and its referenced
        /// note; they are independent values with no shared range.
        /// </summary>
        [Rejeicao, Description("Rejeição: NF-e complementar não possui NF referenciada")]
        RejeicaoNfEComplementarNaoPossuiNfReferenciada = 254,

        [Rejeicao, Description("Rejeição: NF-e complementar possui mais de uma NF referenciada")]
        RejeicaoNfEComplementarPossuiMaisDeUmaNfReferenciada = 255,

        [Rejeicao, Description("Rejeição: Uma NF-e da faixa já está inutilizada na Base de dados da SEFAZ")]
        RejeicaoUmaNfEDaFaixaJaEstaInutilizadaNaBaseDeDadosDaSefaz = 256,

        /// <summary>
        /// 257 to 264 cover requester and consultation identity checks; the CNPJ, IE and CPF
        /// variants come in pairs of "invalid" and "not registered as contributor in the UF".
        /// </summary>
        [Rejeicao, Description("Rejeição: Solicitante não habilitado para emissão da NF-e")]
        RejeicaoSolicitanteNaoHabilitadoParaEmissaoDaNfE = 257,

        [Rejeicao, Description("Rejeição: CNPJ da consulta inválido")]
        RejeicaoCnpjDaConsultaInvalido = 258,

        [Rejeicao, Description("Rejeição: CNPJ da consulta não cadastrado como contribuinte na UF")]
        RejeicaoCnpjDaConsultaNaoCadastradoComoContribuinteNaUf = 259,

        [Rejeicao, Description("Rejeição: IE da consulta inválida")]
        RejeicaoIeDaConsultaInvalida = 260,

        [Rejeicao, Description("Rejeição: IE da consulta não cadastrada como contribuinte na UF")]
        RejeicaoIeDaConsultaNaoCadastradaComoContribuinteNaUf = 261,

        [Rejeicao, Description("Rejeição: CPF da consulta inválido")]
        RejeicaoCpfDaConsultaInvalido = 262,

        [Rejeicao, Description("Rejeição: CPF da consulta não cadastrado como contribuinte na UF")]
        RejeicaoCpfDaConsultaNaoCadastradoComoContribuinteNaUf = 263,

        [Rejeicao, Description("Rejeição: Sigla da UF da consulta difere da UF do Web Service")]
        RejeicaoSiglaDaUfDaConsultaDifereDaUfDoWebService = 264,

        /// <summary>
        /// No member has the value 266, so the next declared value after 265 is 267. A cast of 266
        /// is undefined.
        /// </summary>
        [Rejeicao, Description("Rejeição: Série utilizada não permitida no Web Service")]
        RejeicaoSerieUtilizadaNaoPermitidaNoWebService = 265,

        [Rejeicao, Description("Rejeição: Chave de Acesso referenciada inexistente")]
        RejeicaoChaveDeAcessoReferenciadaInexistente = 267,

        [Rejeicao, Description("Rejeição: NF Complementar referencia outra NF-e Complementar")]
        RejeicaoNfComplementarReferenciaOutraNfEComplementar = 268,

        [Rejeicao, Description("Rejeição: CNPJ Emitente da NF Complementar difere do CNPJ da NF Referenciada")]
        RejeicaoCnpjEmitenteDaNfComplementarDifereDoCnpjDaNfReferenciada = 269,

        /// <summary>
        /// 270 to 279 validate municipality codes in alternating pairs of "nonexistent" and
        /// "differs from UF" for each location (ICMS trigger, emitter, recipient, pickup,
        /// delivery).
        /// </summary>
        [Rejeicao, Description("Rejeição: Código Município do Fato Gerador de ICMS inexistente")]
        RejeicaoCodigoMunicipioDoFatoGeradorDeIcmsInexistente = 270,

        [Rejeicao, Description("Rejeição: Código Município do Fato Gerador: difere da UF do emitente")]
        RejeicaoCodigoMunicipioDoFatoGeradorDifereDaUfDoEmitente = 271,

        [Rejeicao, Description("Rejeição: Código Município do Emitente inexistente")]
        RejeicaoCodigoMunicipioDoEmitenteInexistente = 272,

        [Rejeicao, Description("Rejeição: Código Município do Emitente: difere da UF do emitente")]
        RejeicaoCodigoMunicipioDoEmitenteDifereDaUfDoEmitente = 273,

        [Rejeicao, Description("Rejeição: Código Município do Destinatário inexistente")]
        RejeicaoCodigoMunicipioDoDestinatarioInexistente = 274,

        [Rejeicao, Description("Rejeição: Código Município do Destinatário: difere da UF do Destinatário")]
        RejeicaoCodigoMunicipioDoDestinatarioDifereDaUfDoDestinatario = 275,

        /// <summary>
        /// 276 and 278 share the same description, so they are told apart by the A and B suffixes.
        /// 277 lies between them.
        /// </summary>
        [Rejeicao, Description("Rejeição: Código Município do Local de Retirada inexistente")]
        RejeicaoCodigoMunicipioLocalRetiradaInexistenteA = 276,

        [Rejeicao, Description("Rejeição: Código Município do Local de Retirada: difere da UF do Local de Retirada")]
        RejeicaoCodigoMunicipioDoLocalDeRetiradaDifereDaUfDoLocalDeRetirada = 277,

        /// <summary>
        /// Second of the identical-text pair with 276. In this pair, 279 concerns the delivery
        /// location even though 278's text mentions pickup; by text alone, only 276 and 278
        /// collide.
        /// </summary>
        [Rejeicao, Description("Rejeição: Código Município do Local de Retirada inexistente")]
        RejeicaoCodigoMunicipioLocalRetiradaInexistenteB = 278,

        [Rejeicao, Description("Rejeição: Código Município do Local de Entrega: difere da UF do Local de Entrega")]
        RejeicaoCodigoMunicipioDoLocalDeEntregaDifereDaUfDoLocalDeEntrega = 279,

        /// <summary>
        /// Transmitter-certificate rejections 280 to 286 line up one to one with the
        /// signature-certificate rejections 290 to 296, each exactly 10 higher. For example, 283
        /// (transmitter chain error) corresponds to 293 (signature chain error).
        /// </summary>
        [Rejeicao, Description("Rejeição: Certificado Transmissor inválido")]
        RejeicaoCertificadoTransmissorInvalido = 280,

        /// <summary>
        /// The description ends at "Data Validade" with no further wording, and the name keeps
        /// exactly those words.
        /// </summary>
        [Rejeicao, Description("Rejeição: Certificado Transmissor Data Validade")]
        RejeicaoCertificadoTransmissorDataValidade = 281,

        [Rejeicao, Description("Rejeição: Certificado Transmissor sem CNPJ")]
        RejeicaoCertificadoTransmissorSemCnpj = 282,

        [Rejeicao, Description("Rejeição: Certificado Transmissor - erro Cadeia de Certificação")]
        RejeicaoCertificadoTransmissorErroCadeiaDeCertificacao = 283,

        [Rejeicao, Description("Rejeição: Certificado Transmissor revogado")]
        RejeicaoCertificadoTransmissorRevogado = 284,

        [Rejeicao, Description("Rejeição: Certificado Transmissor difere ICP-Brasil")]
        RejeicaoCertificadoTransmissorDifereIcpBrasil = 285,

        /// <summary>
        /// Last of the transmitter certificate run; 286 + 10 = 296 is its signature counterpart
        /// below.
        /// </summary>
        [Rejeicao, Description("Rejeição: Certificado Transmissor erro no acesso a LCR")]
        RejeicaoCertificadoTransmissorErroNoAcessoALcr = 286,

        /// <summary>
        /// 287 and 288 resume the municipality-code checks for ISSQN and transport triggers,
        /// interleaved between the two certificate runs.
        /// </summary>
        [Rejeicao, Description("Rejeição: Código Município do Fato Gerador de ISSQN inexistente")]
        RejeicaoCodigoMunicipioDoFatoGeradorDeIssqnInexistente = 287,

        [Rejeicao, Description("Rejeição: Código Município do Fato Gerador do Transporte inexistente")]
        RejeicaoCodigoMunicipioDoFatoGeradorDoTransporteInexistente = 288,

        [Rejeicao, Description("Rejeição: Código da UF informada diverge da UF solicitada")]
        RejeicaoCodigoDaUfInformadaDivergeDaUfSolicitada = 289,

        /// <summary>
        /// First of the signature-certificate run, 10 above the matching transmitter code 280; the
        /// descriptions differ only in "Transmissor" versus "Assinatura".
        /// </summary>
        [Rejeicao, Description("Rejeição: Certificado Assinatura inválido")]
        RejeicaoCertificadoAssinaturaInvalido = 290,

        [Rejeicao, Description("Rejeição: Certificado Assinatura Data Validade")]
        RejeicaoCertificadoAssinaturaDataValidade = 291,

        [Rejeicao, Description("Rejeição: Certificado Assinatura sem CNPJ")]
        RejeicaoCertificadoAssinaturaSemCnpj = 292,

        [Rejeicao, Description("Rejeição: Certificado Assinatura - erro Cadeia de Certificação")]
        RejeicaoCertificadoAssinaturaErroCadeiaDeCertificacao = 293,

        [Rejeicao, Description("Rejeição: Certificado Assinatura revogado")]
        RejeicaoCertificadoAssinaturaRevogado = 294,

        [Rejeicao, Description("Rejeição: Certificado Assinatura difere ICP-Brasil")]
        RejeicaoCertificadoAssinaturaDifereIcpBrasil = 295,

        /// <summary>
        /// Closes the signature-certificate run; 297 and 298 then cover the signature value itself
        /// rather than the certificate.
        /// </summary>
        [Rejeicao, Description("Rejeição: Certificado Assinatura erro no acesso a LCR")]
        RejeicaoCertificadoAssinaturaErroNoAcessoALcr = 296,

        [Rejeicao, Description("Rejeição: Assinatura difere do calculado")]
        RejeicaoAssinaturaDifereDoCalculado = 297,

        [Rejeicao, Description("Rejeição: Assinatura difere do padrão do Sistema")]
        RejeicaoAssinaturaDifereDoPadraoDoSistema = 298,

        /// <summary>
        /// Header-area encoding (299) is separate from data-area encoding (402); both name UTF-8,
        /// but they are distinct members.
        /// </summary>
        [Rejeicao, Description("Rejeição: XML da área de cabeçalho com codificação diferente de UTF-8")]
        RejeicaoXmlDaAreaDeCabecalhoComCodificacaoDiferenteDeUtf8 = 299,

        /// <summary>
        /// No member uses 300, and 301 was declared in the urgent region, so the rejection values
        /// jump from 299 to 302 here.
        /// </summary>
        [Rejeicao, Description("Rejeição: Irregularidade fiscal do destinatário")]
        RejeicaoIrregularidadeFiscalDoDestinatario = 302,

        /// <summary>
        /// Its description begins "Uso Denegado:" rather than "Rejeição:", yet it carries the
        /// Rejeicao marker because of where it is declared. The 301 denial in the urgent region
        /// does not carry the marker.
        /// </summary>
        [Rejeicao, Description("Uso Denegado: Destinatário não habilitado a operar na UF")]
        RejeicaoDenegadoDestinatarioNaoHabilitadoOperarNaUf = 303,

        [Rejeicao, Description("Rejeição: Pedido de Cancelamento para NF-e com evento da Suframa")]
        RejeicaoPedidoDeCancelamentoParaNfEComEventoDaSuframa = 304,

        [Rejeicao, Description("Rejeição: Destinatário bloqueado na UF")]
        RejeicaoDestinatarioBloqueadoNaUf = 305,

        [Rejeicao, Description("Rejeição: IE do destinatário não está ativa na UF")]
        RejeicaoIeDoDestinatarioNaoEstaAtivaNaUf = 306,

        [Rejeicao, Description("Rejeição: Emitente bloqueado pela UF de destino, em operação com consumidor final")]
        RejeicaoEmitenteBloqueadoPelaUfDeDestinoEmOperacaoComConsumidorFinal = 307,

        /// <summary>
        /// Values 308 to 314 are not declared; the run resumes at 315.
        /// </summary>
        [Rejeicao, Description("Rejeição: Data de Emissão anterior ao início da autorização de Nota Fiscal na UF")]
        RejeicaoDataDeEmissaoAnteriorAoInicioDaAutorizacaoDeNotaFiscalNaUf = 315,

        [Rejeicao, Description("Rejeição: Chave de Acesso referenciada com a mesma Chave de Acesso da Nota Fiscal atual")]
        RejeicaoChaveDeAcessoReferenciadaComAMesmaChaveDeAcessoDaNotaFiscalAtual = 316,

        [Rejeicao, Description("Rejeição: NF modelo 1 referenciada com data de emissão inválida")]
        RejeicaoNfModelo1ReferenciadaComDataDeEmissaoInvalida = 317,

        /// <summary>
        /// 318 to 320 constrain a producer counter-note (Contranota de Produtor); 922 later adds a
        /// further reference rule for the same document kind.
        /// </summary>
        [Rejeicao, Description("Rejeição: Contranota de Produtor sem Nota Fiscal referenciada")]
        RejeicaoContranotaDeProdutorSemNotaFiscalReferenciada = 318,

        [Rejeicao, Description("Rejeição: Contranota de Produtor não pode referenciar somente Nota Fiscal de entrada")]
        RejeicaoContranotaDeProdutorNaoPodeReferenciarSomenteNotaFiscalDeEntrada = 319,

        [Rejeicao, Description("Rejeição: Contranota de Produtor referencia somente NF de outro emitente")]
        RejeicaoContranotaDeProdutorReferenciaSomenteNfDeOutroEmitente = 320,

        /// <summary>
        /// Return-goods rules (devolução) span 321, 327, 328, 354 and 546, each checking a
        /// different field.
        /// </summary>
        [Rejeicao, Description("Rejeição: NF-e de devolução de mercadoria não possui documento fiscal referenciado")]
        RejeicaoNfEDeDevolucaoDeMercadoriaNaoPossuiDocumentoFiscalReferenciado = 321,

        [Rejeicao, Description("Rejeição: NF de produtor referenciada com data de emissão inválida")]
        RejeicaoNfDeProdutorReferenciadaComDataDeEmissaoInvalida = 322,

        /// <summary>
        /// 323 to 326 cover download authorization as two pairs: CNPJ invalid or already
        /// authorized, and CPF invalid or already authorized.
        /// </summary>
        [Rejeicao, Description("Rejeição: CNPJ autorizado para download inválido")]
        RejeicaoCnpjAutorizadoParaDownloadInvalido = 323,

        [Rejeicao, Description("Rejeição: CNPJ do destinatário já autorizado para download")]
        RejeicaoCnpjDoDestinatarioJaAutorizadoParaDownload = 324,

        [Rejeicao, Description("Rejeição: CPF autorizado para download inválido")]
        RejeicaoCpfAutorizadoParaDownloadInvalido = 325,

        [Rejeicao, Description("Rejeição: CPF do destinatário já autorizado para download")]
        RejeicaoCpfDoDestinatarioJaAutorizadoParaDownload = 326,

        [Rejeicao, Description("Rejeição: CFOP inválido para Nota Fiscal com finalidade de devolução de mercadoria")]
        RejeicaoCfopInvalidoParaNotaFiscalComFinalidadeDeDevolucaoDeMercadoria = 327,

        [Rejeicao, Description("Rejeição: CFOP de devolução de mercadoria para NF e que não tem finalidade de devolução de mercadoria")]
        RejeicaoCfopDeDevolucaoDeMercadoriaParaNfEQueNaoTemFinalidadeDeDevolucaoDeMercadoria = 328,

        /// <summary>
        /// 329 to 335 are import-declaration checks, followed by export checks from 336 to 346.
        /// Drawback appears in both blocks, as 334/335 for import and 338/339 for export.
        /// </summary>
        [Rejeicao, Description("Rejeição: Número da DI /DSI inválido")]
        RejeicaoNumeroDaDiDsiInvalido = 329,

        [Rejeicao, Description("Rejeição: Informar o Valor da AFRMM na importação por via marítima")]
        RejeicaoInformarOValorDaAfrmmNaImportacaoPorViaMaritima = 330,

        [Rejeicao, Description("Rejeição: Informar o CNPJ do adquirente ou do encomendante nesta forma de importação")]
        RejeicaoInformarOCnpjDoAdquirenteOuDoEncomendanteNestaFormaDeImportacao = 331,

        [Rejeicao, Description("Rejeição: CNPJ do adquirente ou do encomendante da importação inválido")]
        RejeicaoCnpjDoAdquirenteOuDoEncomendanteDaImportacaoInvalido = 332,

        [Rejeicao, Description("Rejeição: Informar a UF do adquirente ou do encomendante nesta forma de importação")]
        RejeicaoInformarAUfDoAdquirenteOuDoEncomendanteNestaFormaDeImportacao = 333,

        [Rejeicao, Description("Rejeição: Número do processo de drawback não informado na importação")]
        RejeicaoNumeroDoProcessoDeDrawbackNaoInformadoNaImportacao = 334,

        [Rejeicao, Description("Rejeição: Número do processo de drawback na importação inválido")]
        RejeicaoNumeroDoProcessoDeDrawbackNaImportacaoInvalido = 335,

        [Rejeicao, Description("Rejeição: Informado o grupo de exportação no item em operação que não é com exterior")]
        RejeicaoInformadoOGrupoDeExportacaoNoItemEmOperacaoQueNaoEComExterior = 336,

        [Rejeicao, Description("Rejeição: Não informado o grupo de exportação no item")]
        RejeicaoNaoInformadoOGrupoDeExportacaoNoItem = 337,

        [Rejeicao, Description("Rejeição: Número do processo de drawback não informado na exportação")]
        RejeicaoNumeroDoProcessoDeDrawbackNaoInformadoNaExportacao = 338,

        [Rejeicao, Description("Rejeição: Número do processo de drawback na exportação inválido")]
        RejeicaoNumeroDoProcessoDeDrawbackNaExportacaoInvalido = 339,

        [Rejeicao, Description("Rejeição: Não informado o grupo de exportação indireta no item")]
        RejeicaoNaoInformadoOGrupoDeExportacaoIndiretaNoItem = 340,

        [Rejeicao, Description("Rejeição: Número do registro de exportação inválido")]
        RejeicaoNumeroDoRegistroDeExportacaoInvalido = 341,

        [Rejeicao, Description("Rejeição: Chave de Acesso informada na Exportação Indireta com DV inválido")]
        RejeicaoChaveDeAcessoInformadaNaExportacaoIndiretaComDvInvalido = 342,

        /// <summary>
        /// The literal 55 from the description survives in the name (…DiferenteDe55), since digits
        /// are valid identifier characters after the first position.
        /// </summary>
        [Rejeicao, Description("Rejeição: Modelo da NF-e informada na Exportação Indireta diferente de 55")]
        RejeicaoModeloDaNfEInformadaNaExportacaoIndiretaDiferenteDe55 = 343,

        [Rejeicao, Description("Rejeição: Duplicidade de NF-e informada na Exportação Indireta (Chave de Acesso informada mais de uma vez)")]
        RejeicaoDuplicidadeDeNfEInformadaNaExportacaoIndiretaChaveDeAcessoInformadaMaisDeUmaVez = 344,

        [Rejeicao, Description("Rejeição: Chave de Acesso informada na Exportação Indireta não consta como NF-e referenciada")]
        RejeicaoChaveDeAcessoInformadaNaExportacaoIndiretaNaoConstaComoNfEReferenciada = 345,

        [Rejeicao, Description("Rejeição: Somatório das quantidades informadas na Exportação Indireta não corresponde a quantidade total do item")]
        RejeicaoSomatorioDasQuantidadesInformadasNaExportacaoIndiretaNaoCorrespondeAQuantidadeTotalDoItem = 346,

        [Rejeicao, Description("Rejeição: Informada IE do substituto tributário em operação com Exterior")]
        RejeicaoInformadaIeDoSubstitutoTributarioEmOperacaoComExterior = 347,

        /// <summary>
        /// No member has 348, so 347 is followed directly by 349. 349 and 350 cover the RECOPI
        /// number.
        /// </summary>
        [Rejeicao, Description("Rejeição: Número RECOPI não informado")]
        RejeicaoNumeroRecopiNaoInformado = 349,

        [Rejeicao, Description("Rejeição: Número RECOPI inválido")]
        RejeicaoNumeroRecopiInvalido = 350,

        /// <summary>
        /// 351 is not declared. 352 and 353 both validate ICMS in CST 51 and differ in the quantity
        /// compared.
        /// </summary>
        [Rejeicao, Description("Rejeição: Valor do ICMS Diferido no CST=51 difere do produto Valor ICMS Operação e percentual diferimento")]
        RejeicaoValorDoIcmsDiferidoNoCst51DifereDoProdutoValorIcmsOperacaoEPercentualDiferimento = 352,

        [Rejeicao, Description("Rejeição: Valor do ICMS no CST=51 não corresponde a diferença do ICMS operação e ICMS diferido")]
        RejeicaoValorDoIcmsNoCst51NaoCorrespondeADiferencaDoIcmsOperacaoEIcmsDiferido = 353,

        [Rejeicao, Description("Rejeição: Informado grupo de devolução de tributos para NF-e que não tem finalidade de devolução de mercadoria")]
        RejeicaoInformadoGrupoDeDevolucaoDeTributosParaNfEQueNaoTemFinalidadeDeDevolucaoDeMercadoria = 354,

        [Rejeicao, Description("Rejeição: Informar o local de saída do Pais no caso da exportação")]
        RejeicaoInformarOLocalDeSaidaDoPaisNoCasoDaExportacao = 355,

        [Rejeicao, Description("Rejeição: Informar o local de saída do Pais somente no caso da exportação")]
        RejeicaoInformarOLocalDeSaidaDoPaisSomenteNoCasoDaExportacao = 356,

        [Rejeicao, Description("Rejeição: Chave de Acesso do grupo de Exportação Indireta inexistente")]
        RejeicaoChaveDeAcessoDoGrupoDeExportacaoIndiretaInexistente = 357,

        [Rejeicao, Description("Rejeição: Chave de Acesso do grupo de Exportação Indireta cancelada ou denegada")]
        RejeicaoChaveDeAcessoDoGrupoDeExportacaoIndiretaCanceladaOuDenegada = 358,

        [Rejeicao, Description("Rejeição: NF-e de venda a Órgão Público sem informar a Nota de Empenho")]
        RejeicaoNfEDeVendaAOrgaoPublicoSemInformarANotaDeEmpenho = 359,

        [Rejeicao, Description("Rejeição: NF-e com Nota de Empenho inválida para a UF.")]
        RejeicaoNfEComNotaDeEmpenhoInvalidaParaAUf = 360,

        [Rejeicao, Description("Rejeição: NF-e com Nota de Empenho inexistente na UF.")]
        RejeicaoNfEComNotaDeEmpenhoInexistenteNaUf = 361,

        /// <summary>
        /// 362 to 368 mix a fuel-sale rule with ISS total checks; the ISS totals continue at 605 to
        /// 607.
        /// </summary>
        [Rejeicao, Description("Rejeição: Venda de combustível sem informação do Transportador")]
        RejeicaoVendaDeCombustivelSemInformacaoDoTransportador = 362,

        [Rejeicao, Description("Rejeição: IE do substituto tributário idêntica à IE do emitente ou do destinatário")]
        RejeicaoIeDoSubstitutoTributarioIdenticaAIeDoEmitenteOuDoDestinatario = 363,

        [Rejeicao, Description("Rejeição: Total do valor da dedução do ISS difere do somatório dos itens")]
        RejeicaoTotalDoValorDaDeducaoDoIssDifereDoSomatorioDosItens = 364,

        [Rejeicao, Description("Rejeição: Total de outras retenções difere do somatório dos itens")]
        RejeicaoTotalDeOutrasRetencoesDifereDoSomatorioDosItens = 365,

        [Rejeicao, Description("Rejeição: Total do desconto incondicionado ISS difere do somatório dos itens")]
        RejeicaoTotalDoDescontoIncondicionadoIssDifereDoSomatorioDosItens = 366,

        [Rejeicao, Description("Rejeição: Total do desconto condicionado ISS difere do somatório dos itens")]
        RejeicaoTotalDoDescontoCondicionadoIssDifereDoSomatorioDosItens = 367,

        [Rejeicao, Description("Rejeição: Total de ISS retido difere do somatório dos itens")]
        RejeicaoTotalDeIssRetidoDifereDoSomatorioDosItens = 368,

        [Rejeicao, Description("Rejeição: Não informado o grupo avulsa na emissão pelo Fisco")]
        RejeicaoNaoInformadoOGrupoAvulsaNaEmissaoPeloFisco = 369,

        [Rejeicao, Description("Rejeição: Nota Fiscal Avulsa com tipo de emissão inválido")]
        RejeicaoNotaFiscalAvulsaComTipoDeEmissaoInvalido = 370,

        /// <summary>
        /// 371 is skipped, and 374 after 373. The long description of 373 includes the required
        /// homologation phrase in upper case, and the name repeats it word for word.
        /// </summary>
        [Rejeicao, Description("Rejeição: Destinatário com identificação de estrangeiro com caracteres inválidos")]
        RejeicaoDestinatarioComIdentificacaoDeEstrangeiroComCaracteresInvalidos = 372,

        [Rejeicao, Description("Rejeição: Descrição do primeiro item diferente de NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL")]
        RejeicaoDescricaoDoPrimeiroItemDiferenteDeNotaFiscalEmitidaEmAmbienteDeHomologacaoSemValorFiscal = 373,

        [Rejeicao, Description("Rejeição: NF-e com lançamento relativo a Cupom Fiscal referencia uma NFC-e")]
        RejeicaoNfEComLancamentoRelativoACupomFiscalReferenciaUmaNfcE = 375,

        [Rejeicao, Description("Rejeição: Data do Desembaraço Aduaneiro inválida")]
        RejeicaoDataDoDesembaracoAduaneiroInvalida = 376,

        [Rejeicao, Description("Rejeição: Código de País do destinatário Inexistente")]
        RejeicaoCodigoDePaisDoDestinatarioInexistente = 377,

        /// <summary>
        /// 378 is undefined. The encerrante pair is 379 and 380, and 381 to 386 are undefined
        /// before 387.
        /// </summary>
        [Rejeicao, Description("Rejeição: Grupo de Encerrante na NF-e (modelo 55) para CFOP diferente de venda de combustível para consumidor final")]
        RejeicaoGrupoDeEncerranteNaNfEModelo55ParaCfopDiferenteDeVendaDeCombustivelParaConsumidorFinal = 379,

        [Rejeicao, Description("Rejeição: Valor do Encerrante final não é superior ao Encerrante inicial")]
        RejeicaoValorDoEncerranteFinalNaoESuperiorAoEncerranteInicial = 380,

        [Rejeicao, Description("Rejeição: Código de Enquadramento Legal do IPI inválido")]
        RejeicaoCodigoDeEnquadramentoLegalDoIpiInvalido = 387,

        [Rejeicao, Description("Rejeição: Código de Situação Tributária do IPI incompatível com o Código de Enquadramento Legaldo IPI")]
        RejeicaoCodigoDeSituacaoTributariaDoIpiIncompativelComOCodigoDeEnquadramentoLegaldoIpi = 388,

        /// <summary>
        /// 389 and the later 739 both concern ISSQN location codes, one for municipality and one
        /// for country.
        /// </summary>
        [Rejeicao, Description("Rejeição: Código Município ISSQN inexistente")]
        RejeicaoCodigoMunicipioIssqnInexistente = 389,

        [Rejeicao, Description("Rejeição: NF-e com o grupo de Informações Suplementares")]
        RejeicaoNfEComOGrupoDeInformacoesSuplementares = 393,

        /// <summary>
        /// Value 401 is declared twice, here and on the next member, so the two names are aliases
        /// of a single value. Comparisons, a cast from 401 and switch labels cannot tell them
        /// apart, and a lookup from the value back to a field, and so to its Description, can land
        /// on either name.
        /// </summary>
        [Rejeicao, Description("Rejeição: CPF do remetente inválido")]
        RejeicaoCpfDoRemetenteInvalido = 401,

        /// <summary>
        /// Same value as the member above. Enum.GetValues lists 401 only once, while GetNames lists
        /// both names.
        /// </summary>
        [Rejeicao, Description("Rejeição: CPF do emitente inválido")]
        RejeicaoCpfDoEmitenteInvalido = 401,

        /// <summary>
        /// Data-area counterpart of 299.
        /// </summary>
        [Rejeicao, Description("Rejeição: XML da área de dados com codificação diferente de UTF-8")]
        RejeicaoXmlDaAreaDeDadosComCodificacaoDiferenteDeUtf8 = 402,

        [Rejeicao, Description("Rejeição: O grupo de informações da NF-e avulsa é de uso exclusivo do Fisco")]
        RejeicaoOGrupoDeInformacoesDaNfEAvulsaEDeUsoExclusivoDoFisco = 403,

        /// <summary>
        /// 404 and 587 both concern XML namespaces; 588 then deals with edit characters between
        /// tags.
        /// </summary>
        [Rejeicao, Description("Rejeição: Uso de prefixo de namespace não permitido")]
        RejeicaoUsoDePrefixoDeNamespaceNaoPermitido = 404,

        [Rejeicao, Description("Rejeição: Código do país do emitente: dígito inválido")]
        RejeicaoCodigoDoPaisDoEmitenteDigitoInvalido = 405,

        [Rejeicao, Description("Rejeição: Código do país do destinatário: dígito inválido")]
        RejeicaoCodigoDoPaisDoDestinatarioDigitoInvalido = 406,

        /// <summary>
        /// 403 and 407 both restrict the standalone (avulsa) document, and 369 and 370 complete
        /// that group.
        /// </summary>
        [Rejeicao, Description("Rejeição: O CPF só pode ser informado no campo emitente para a NF-e avulsa")]
        RejeicaoOCpfSoPodeSerInformadoNoCampoEmitenteParaANfEAvulsa = 407,

        [Rejeicao, Description("Rejeição: Evento não disponível para Autor pessoa física")]
        RejeicaoEventoNaoDisponivelParaAutorPessoaFisica = 408,

        /// <summary>
        /// 409 to 411 describe the SOAP header element nfeCabecMsg. The names keep the field names
        /// cUF and versaoDados in lower-case-joined form, such as Cuf and Versaodados.
        /// </summary>
        [Rejeicao, Description("Rejeição: Campo cUF inexistente no elemento nfeCabecMsg do SOAP Header")]
        RejeicaoCampoCufInexistenteNoElementoNfecabecmsgDoSoapHeader = 409,

        [Rejeicao, Description("Rejeição: UF informada no campo cUF não é atendida pelo Web Service")]
        RejeicaoUfInformadaNoCampoCufNaoEAtendidaPeloWebService = 410,

        [Rejeicao, Description("Rejeição: Campo versaoDados inexistente no elemento nfeCabecMsg do SOAP Header")]
        RejeicaoCampoVersaodadosInexistenteNoElementoNfecabecmsgDoSoapHeader = 411,

        /// <summary>
        /// 412 to 415 are undefined, and so are 419 and 421 to 433 after this block.
        /// </summary>
        [Rejeicao, Description("Rejeição: Falha na descompactação da área de dados")]
        RejeicaoFalhaNaDescompactacaoDaAreaDeDados = 416,

        [Rejeicao, Description("Rejeição: Total do ICMS superior ao valor limite estabelecido")]
        RejeicaoTotalDoIcmsSuperiorAoValorLimiteEstabelecido = 417,

        [Rejeicao, Description("Rejeição: Total do ICMS ST superior ao valor limite estabelecido")]
        RejeicaoTotalDoIcmsStSuperiorAoValorLimiteEstabelecido = 418,

        /// <summary>
        /// Rejection for cancelling an already cancelled document; the non-rejection 218 in the
        /// urgent region has similar wording but a different value and no marker.
        /// </summary>
        [Rejeicao, Description("Rejeição: Cancelamento para NF-e já cancelada")]
        RejeicaoCancelamentoParaNfEJaCancelada = 420,

        /// <summary>
        /// 434, 435 and 438 cover the intermediary indicator, and 436 sits among them as a
        /// payment-method code check.
        /// </summary>
        [Rejeicao, Description("Rejeição: NF-e nem indicativo intermediador")]
        RejeicaoNfENemIndicativoIntermediador = 434,

        [Rejeicao, Description("Rejeição: NF-e não pode ter o indicativo do intermediador")]
        RejeicaoNfENaoPodeTerOIndicativoDoIntermediador = 435,

        [Rejeicao, Description("Rejeição: Código do meio de pagamento inexistente")]
        RejeicaoCodigoDoMeioDePagamentoInexistente = 436,

        [Rejeicao, Description("Rejeição: Obrigatória as informações do intermediador da transação para operação por site de terceiros")]
        RejeicaoObrigatoriaAsInformacoesDoIntermediadorDaTransacaoParaOperacaoPorSiteDeTerceiros = 438,

        /// <summary>
        /// The name keeps the description's 99 (…MeioDePagamento99Outros); 442 is the opposite
        /// case, where a description is given but not allowed.
        /// </summary>
        [Rejeicao, Description("Rejeição: Descrição do pagamento obrigatória para meio de pagamento 99 - outros")]
        RejeicaoDescricaoDoPagamentoObrigatoriaParaMeioDePagamento99Outros = 441,

        [Rejeicao, Description("Rejeição: Descrição do pagamento não permitida")]
        RejeicaoDescricaoDoPagamentoNaoPermitida = 442,

        [Rejeicao, Description("Rejeição: Informado CEST Inexistente")]
        RejeicaoInformadoCestInexistente = 446,

        /// <summary>
        /// Model checks are spread across 343, 450, 618 and 679; each constrains a different model
        /// field.
        /// </summary>
        [Rejeicao, Description("Rejeição: Modelo da NF-e diferente de 55")]
        RejeicaoModeloDaNfEDiferenteDe55 = 450,

        [Rejeicao, Description("Rejeição: Processo de emissão informado inválido")]
        RejeicaoProcessoDeEmissaoInformadoInvalido = 451,

        /// <summary>
        /// 452 and 555 share a description apart from trailing punctuation and case, and are
        /// distinguished by the A and B suffixes in their names.
        /// </summary>
        [Rejeicao, Description("Rejeição: Tipo Autorizador do Recibo diverge do Órgão Autorizador")]
        RejeicaoTipoAutorizadorReciboDivergeOrgaoAutorizadorA = 452,

        [Rejeicao, Description("Rejeição: Ano de inutilização não pode ser superior ao Ano atual")]
        RejeicaoAnoDeInutilizacaoNaoPodeSerSuperiorAoAnoAtual = 453,

        [Rejeicao, Description("Rejeição: Ano de inutilização não pode ser inferior a 2006")]
        RejeicaoAnoInutilizacaoNaoPodeSerInferiorDoisMilSeis = 454,

        [Rejeicao, Description("Rejeição: Órgão Autor do evento diferente da UF da Chave de Acesso")]
        RejeicaoOrgaoAutorDoEventoDiferenteDaUfDaChaveDeAcesso = 455,

        [Rejeicao, Description("Rejeição: Informado campos de percentual de GLP e/ou GLGNn e/ou GLGNi para produto diferente de GLP")]
        RejeicaoInformadoCamposDePercentualDeGlpEOuGlgnnEOuGlgniParaProdutoDiferenteDeGlp = 462,

        [Rejeicao, Description("Rejeição: Número de Controle da FCI inexistente")]
        RejeicaoNumeroDeControleDaFciInexistente = 465,

        /// <summary>
        /// 466 to 468 concern event authors and EPEC. EPEC also appears at 484, 485, 661, 662 and
        /// 691.
        /// </summary>
        [Rejeicao, Description("Rejeição: Evento com Tipo de Autor incompatível")]
        RejeicaoEventoComTipoDeAutorIncompativel = 466,

        [Rejeicao, Description("Rejeição: Dados da NF-e divergentes do EPEC")]
        RejeicaoDadosDaNfEDivergentesDoEpec = 467,

        [Rejeicao, Description("Rejeição: NF-e com Tipo Emissão = 4, sem EPEC correspondente")]
        RejeicaoNfEComTipoEmissao4SemEpecCorrespondente = 468,

        [Rejeicao, Description("Rejeição: Informado NCM=00 indevidamente")]
        RejeicaoInformadoNcm00Indevidamente = 471,

        /// <summary>
        /// 476 and 477 check consistency within a batch against its first NF-e or first event; 560
        /// adds the same kind of check for the base CNPJ.
        /// </summary>
        [Rejeicao, Description("Rejeição: Código da UF diverge da UF da primeira NF-e do Lote")]
        RejeicaoCodigoDaUfDivergeDaUfDaPrimeiraNfEDoLote = 476,

        [Rejeicao, Description("Rejeição: Código do órgão diverge do órgão do primeiro evento do Lote")]
        RejeicaoCodigoDoOrgaoDivergeDoOrgaoDoPrimeiroEventoDoLote = 477,

        [Rejeicao, Description("Rejeição: Local da entrega não informado para faturamento direto de veículos novos")]
        RejeicaoLocalDaEntregaNaoInformadoParaFaturamentoDiretoDeVeiculosNovos = 478,

        [Rejeicao, Description("Rejeição: Data de Emissão anterior a data de credenciamento ou anterior a Data de Abertura do estabelecimento")]
        RejeicaoDataDeEmissaoAnteriorADataDeCredenciamentoOuAnteriorADataDeAberturaDoEstabelecimento = 479,

        [Rejeicao, Description("Rejeição: Código Município do Emitente diverge do cadastrado na UF")]
        RejeicaoCodigoMunicipioDoEmitenteDivergeDoCadastradoNaUf = 480,

        [Rejeicao, Description("Rejeição: Código Regime Tributário do emitente diverge do cadastro na SEFAZ")]
        RejeicaoCodigoRegimeTributarioDoEmitenteDivergeDoCadastroNaSefaz = 481,

        [Rejeicao, Description("Rejeição: Código do Município do Destinatário diverge do cadastrado na UF")]
        RejeicaoCodigoDoMunicipioDoDestinatarioDivergeDoCadastradoNaUf = 482,

        [Rejeicao, Description("Rejeição: Valor do desconto maior que valor do produto")]
        RejeicaoValorDoDescontoMaiorQueValorDoProduto = 483,

        /// <summary>
        /// The description mentions position 35 of the access key, and the name keeps both numbers
        /// (…De4Posicao35…).
        /// </summary>
        [Rejeicao, Description("Rejeição: Chave de Acesso com tipo de emissão diferente de 4 (posição 35 da Chave de Acesso)")]
        RejeicaoChaveDeAcessoComTipoDeEmissaoDiferenteDe4Posicao35DaChaveDeAcesso = 484,

        [Rejeicao, Description("Rejeição: Duplicidade de numeração do EPEC (Modelo, CNPJ, Série e Número)")]
        RejeicaoDuplicidadeDeNumeracaoDoEpecModeloCnpjSerieENumero = 485,

        [Rejeicao, Description("Rejeição: Não informado o Grupo de Autorização para UF que exige a identificação do Escritório de Contabilidade na Nota Fiscal")]
        RejeicaoNaoInformadoOGrupoDeAutorizacaoParaUfQueExigeAIdentificacaoDoEscritorioDeContabilidadeNaNotaFiscal = 486,

        [Rejeicao, Description("Rejeição: Escritório de Contabilidade não cadastrado na SEFAZ")]
        RejeicaoEscritorioDeContabilidadeNaoCadastradoNaSefaz = 487,

        [Rejeicao, Description("Rejeição: Vendas do Emitente incompatíveis com o Porte da Empresa")]
        RejeicaoVendasDoEmitenteIncompativeisComOPorteDaEmpresa = 488,

        [Rejeicao, Description("Rejeição: CNPJ informado inválido (DV ou zeros)")]
        RejeicaoCnpjInformadoInvalidoDvOuZeros = 489,

        [Rejeicao, Description("Rejeição: CPF informado inválido (DV ou zeros)")]
        RejeicaoCpfInformadoInvalidoDvOuZeros = 490,

        /// <summary>
        /// 491 to 494 cover event fields and a missing access key. The names keep tpEvento and
        /// verEvento as Tpevento and Vereventos.
        /// </summary>
        [Rejeicao, Description("Rejeição: O tpEvento informado inválido")]
        RejeicaoOTpeventoInformadoInvalido = 491,

        [Rejeicao, Description("Rejeição: O verEvento informado inválido")]
        RejeicaoOVereventoInformadoInvalido = 492,

        [Rejeicao, Description("Rejeição: Evento não atende o Schema XML específico")]
        RejeicaoEventoNaoAtendeOSchemaXmlEspecifico = 493,

        [Rejeicao, Description("Rejeição: Chave de Acesso inexistente")]
        RejeicaoChaveDeAcessoInexistente = 494,

        /// <summary>
        /// Values 495 to 500 are undefined, so 494 is followed by 501.
        /// </summary>
        [Rejeicao, Description("Rejeição: Pedido de Cancelamento intempestivo (NF-e autorizada a mais de 7 dias)")]
        RejeicaoPedidoDeCancelamentoIntempestivoNfEAutorizadaAMaisDe7Dias = 501,

        [Rejeicao, Description("Rejeição: Erro na Chave de Acesso - Campo Id não corresponde à concatenação dos campos correspondentes")]
        RejeicaoErroNaChaveDeAcessoCampoIdNaoCorrespondeAConcatenacaoDosCamposCorrespondentes = 502,

        /// <summary>
        /// The name keeps the series range 900–999 as the digits 900999, because the dash cannot
        /// appear in an identifier.
        /// </summary>
        [Rejeicao, Description("Rejeição: Série utilizada fora da faixa permitida no SCAN (900-999)")]
        RejeicaoSerieUtilizadaForaDaFaixaPermitidaNoScan900999 = 503,

        [Rejeicao, Description("Rejeição: Data de Entrada/Saída posterior ao permitido")]
        RejeicaoDataDeEntradaSaidaPosteriorAoPermitido = 504,

        [Rejeicao, Description("Rejeição: Data de Entrada/Saída anterior ao permitido")]
        RejeicaoDataDeEntradaSaidaAnteriorAoPermitido = 505,

        [Rejeicao, Description("Rejeição: Data de Saída menor que a Data de Emissão")]
        RejeicaoDataDeSaidaMenorQueADataDeEmissao = 506,

        [Rejeicao, Description("Rejeição: O CNPJ do destinatário/remetente não deve ser informado em operação com o exterior")]
        RejeicaoOCnpjDoDestinatarioRemetenteNaoDeveSerInformadoEmOperacaoComOExterior = 507,

        [Rejeicao, Description("Rejeição: CST incompatível na operação com Não Contribuinte")]
        RejeicaoCstIncompativelNaOperacaoComNaoContribuinte = 508,

        /// <summary>
        /// The description uses curly quotes around the municipality code; the quotes are dropped
        /// from the name, which keeps the digits.
        /// </summary>
        [Rejeicao, Description("Rejeição: Informado código de município diferente de “9999999” para operação com o exterior")]
        RejeicaoInformadoCodigoDeMunicipioDiferenteDe9999999ParaOperacaoComOExterior = 509,

        /// <summary>
        /// 510 and 511 are complementary rules on the destination country code for exterior and
        /// non-exterior operations; 926 is a later variant of 510.
        /// </summary>
        [Rejeicao, Description("Rejeição: Operação com Exterior e Código País destinatário é 1058 (Brasil) ou não informado")]
        RejeicaoOperacaoComExteriorECodigoPaisDestinatarioE1058BrasilOuNaoInformado = 510,

        [Rejeicao, Description("Rejeição: Não é de Operação com Exterior e Código País destinatário difere de 1058 (Brasil)")]
        RejeicaoNaoEDeOperacaoComExteriorECodigoPaisDestinatarioDifereDe1058Brasil = 511,

        [Rejeicao, Description("Rejeição: CNPJ do Local de Retirada inválido")]
        RejeicaoCnpjDoLocalDeRetiradaInvalido = 512,

        [Rejeicao, Description("Rejeição: Código Município do Local de Retirada deve ser 9999999 para UF retirada = EX")]
        RejeicaoCodigoMunicipioDoLocalDeRetiradaDeveSer9999999ParaUfRetiradaEx = 513,

        [Rejeicao, Description("Rejeição: CNPJ do Local de Entrega inválido")]
        RejeicaoCnpjDoLocalDeEntregaInvalido = 514,

        [Rejeicao, Description("Rejeição: Código Município do Local de Entrega deve ser 9999999 para UF entrega = EX")]
        RejeicaoCodigoMunicipioDoLocalDeEntregaDeveSer9999999ParaUfEntregaEx = 515,

        /// <summary>
        /// 516 and 517 are message-level schema failures, and 565 and 568 are their batch-level
        /// counterparts.
        /// </summary>
        [Rejeicao, Description("Rejeição: Falha no schema XML – inexiste a tag raiz esperada para a mensagem")]
        RejeicaoFalhaNoSchemaXmlInexisteATagRaizEsperadaParaAMensagem = 516,

        [Rejeicao, Description("Rejeição: Falha no schema XML – inexiste atributo versao na tag raiz da mensagem")]
        RejeicaoFalhaNoSchemaXmlInexisteAtributoVersaoNaTagRaizDaMensagem = 517,

        /// <summary>
        /// 518 to 523 relate the CFOP to the operation direction and the UFs; 731 to 733 later
        /// relate the CFOP to idDest.
        /// </summary>
        [Rejeicao, Description("Rejeição: CFOP de entrada para NF-e de saída")]
        RejeicaoCfopDeEntradaParaNfEDeSaida = 518,

        [Rejeicao, Description("Rejeição: CFOP de saída para NF-e de entrada")]
        RejeicaoCfopDeSaidaParaNfEDeEntrada = 519,

        [Rejeicao, Description("Rejeição: CFOP de Operação com Exterior e UF destinatário difere de EX")]
        RejeicaoCfopDeOperacaoComExteriorEUfDestinatarioDifereDeEx = 520,

        [Rejeicao, Description("Rejeição: Operação Interna e UF do emitente difere da UF do destinatário/remetente contribuinte do ICMS")]
        RejeicaoOperacaoInternaEUfDoEmitenteDifereDaUfDoDestinatarioRemetenteContribuinteDoIcms = 521,

        [Rejeicao, Description("Rejeição: Chave de Acesso referenciada com UF inválida")]
        RejeicaoChaveDeAcessoReferenciadaComUfInvalida = 522,

        [Rejeicao, Description("Rejeição: CFOP não é de Operação Estadual e UF emitente igual a UF destinatário.")]
        RejeicaoCfopNaoEDeOperacaoEstadualEUfEmitenteIgualAUfDestinatario = 523,

        [Rejeicao, Description("Rejeição: Chave de Acesso referenciada com Ano-Mês inválido")]
        RejeicaoChaveDeAcessoReferenciadaComAnoMesInvalido = 524,

        [Rejeicao, Description("Rejeição: CFOP de Importação e não informado dados da DI")]
        RejeicaoCfopDeImportacaoENaoInformadoDadosDaDi = 525,

        [Rejeicao, Description("Rejeição: Ano-Mês da Chave de Acesso com atraso superior a 6 meses em relação ao Ano-Mês atual")]
        RejeicaoAnoMesDaChaveDeAcessoComAtrasoSuperiorA6MesesEmRelacaoAoAnoMesAtual = 526,

        [Rejeicao, Description("Rejeição: Operação de Exportação com informação de ICMS incompatível")]
        RejeicaoOperacaoDeExportacaoComInformacaoDeIcmsIncompativel = 527,

        /// <summary>
        /// 528 is the ICMS value check for base times rate; 964 is the variant for retention.
        /// </summary>
        [Rejeicao, Description("Rejeição: Valor do ICMS difere do produto BC e Alíquota")]
        RejeicaoValorDoIcmsDifereDoProdutoBcEAliquota = 528,

        [Rejeicao, Description("Rejeição: CST incompatível na operação com Contribuinte Isento de Inscrição Estadual")]
        RejeicaoCstIncompativelNaOperacaoComContribuinteIsentoDeInscricaoEstadual = 529,

        [Rejeicao, Description("Rejeição: Operação com tributação de ISSQN sem informar a Inscrição Municipal")]
        RejeicaoOperacaoComTributacaoDeIssqnSemInformarAInscricaoMunicipal = 530,

        [Rejeicao, Description("Rejeição 528: Valor do ICMS difere do produto BC e Alíquota")]
        RejeicaoValorIcmsDifereProdutoBcAliquota = 531,

        /// <summary>
        /// 532 to 538 compare document totals against item sums for ICMS, ST, freight, insurance,
        /// discount and IPI; 564 and 601 to 610 extend the same pattern.
        /// </summary>
        [Rejeicao, Description("Rejeição: Total do ICMS difere do somatório dos itens")]
        RejeicaoTotalDoIcmsDifereDoSomatorioDosItens = 532,

        [Rejeicao, Description("Rejeição: Total da BC ICMS-ST difere do somatório dos itens")]
        RejeicaoTotalDaBcIcmsStDifereDoSomatorioDosItens = 533,

        [Rejeicao, Description("Rejeição: Total do ICMS-ST difere do somatório dos itens")]
        RejeicaoTotalDoIcmsStDifereDoSomatorioDosItens = 534,

        [Rejeicao, Description("Rejeição: Total do Frete difere do somatório dos itens")]
        RejeicaoTotalDoFreteDifereDoSomatorioDosItens = 535,

        [Rejeicao, Description("Rejeição: Total do Seguro difere do somatório dos itens")]
        RejeicaoTotalDoSeguroDifereDoSomatorioDosItens = 536,

        [Rejeicao, Description("Rejeição: Total do Desconto difere do somatório dos itens")]
        RejeicaoTotalDoDescontoDifereDoSomatorioDosItens = 537,

        [Rejeicao, Description("Rejeição: Total do IPI difere do somatório dos itens")]
        RejeicaoTotalDoIpiDifereDoSomatorioDosItens = 538,

        /// <summary>
        /// This description has no "Rejeição:" prefix, and the name has no Rejeicao prefix, but the
        /// Rejeicao attribute still marks it. It is the access-key variant of the duplicate in 204.
        /// </summary>
        [Rejeicao, Description("Duplicidade de NF-e com diferença na Chave de Acesso")]
        DuplicidadeNfeDiferencaChaveAcesso = 539,

        /// <summary>
        /// 540 to 544 validate pickup, delivery and carrier identifiers in CPF, CNPJ and IE order.
        /// </summary>
        [Rejeicao, Description("Rejeição: CPF do Local de Retirada inválido")]
        RejeicaoCpfDoLocalDeRetiradaInvalido = 540,

        [Rejeicao, Description("Rejeição: CPF do Local de Entrega inválido")]
        RejeicaoCpfDoLocalDeEntregaInvalido = 541,

        [Rejeicao, Description("Rejeição: CNPJ do Transportador inválido")]
        RejeicaoCnpjDoTransportadorInvalido = 542,

        [Rejeicao, Description("Rejeição: CPF do Transportador inválido")]
        RejeicaoCpfDoTransportadorInvalido = 543,

        [Rejeicao, Description("Rejeição: IE do Transportador inválida")]
        RejeicaoIeDoTransportadorInvalida = 544,

        /// <summary>
        /// The name keeps versaoDados and SOAPHeader as Versaodados and Soapheader. 567 is the same
        /// failure reported for a batch.
        /// </summary>
        [Rejeicao, Description("Rejeição: Falha no schema XML – versão informada na versaoDados do SOAPHeader diverge da versão da mensagem")]
        RejeicaoFalhaNoSchemaXmlVersaoInformadaNaVersaodadosDoSoapheaderDivergeDaVersaoDaMensagem = 545,

        [Rejeicao, Description("Rejeição: NF-e de devolução com valor do ICMS superior a NF-e devolvida")]
        RejeicaoNfEDeDevolucaoComValorDoIcmsSuperiorANfEDevolvida = 546,

        /// <summary>
        /// 547 and 548 both reject a referenced key with a bad check digit; the texts differ only
        /// in wording, and both are marked with distinct values.
        /// </summary>
        [Rejeicao, Description("Rejeição: Dígito Verificador da Chave de Acesso da NF-e Referenciada inválido")]
        RejeicaoDigitoVerificadorDaChaveDeAcessoDaNfEReferenciadaInvalido = 547,

        [Rejeicao, Description("Rejeição: Chave de Acesso referenciada com Dígito Verificador inválido")]
        RejeicaoChaveDeAcessoReferenciadaComDigitoVerificadorInvalido = 548,

        [Rejeicao, Description("Rejeição: CNPJ da NF referenciada inválido.")]
        RejeicaoCnpjDaNfReferenciadaInvalido = 549,

        [Rejeicao, Description("Rejeição: CNPJ da NF referenciada de produtor inválido.")]
        RejeicaoCnpjDaNfReferenciadaDeProdutorInvalido = 550,

        [Rejeicao, Description("Rejeição: CPF da NF referenciada de produtor inválido.")]
        RejeicaoCpfDaNfReferenciadaDeProdutorInvalido = 551,

        [Rejeicao, Description("Rejeição: IE da NF referenciada de produtor inválido.")]
        RejeicaoIeDaNfReferenciadaDeProdutorInvalido = 552,

        /// <summary>
        /// 553 concerns a referenced CT-e key rather than an NF-e; 554 returns to a referenced key
        /// with an invalid CNPJ.
        /// </summary>
        [Rejeicao, Description("Rejeição: Dígito Verificador da Chave de Acesso do CT-e Referenciado inválido")]
        RejeicaoDigitoVerificadorDaChaveDeAcessoDoCtEReferenciadoInvalido = 553,

        [Rejeicao, Description("Rejeição: Chave de Acesso referenciada com CNPJ inválido")]
        RejeicaoChaveDeAcessoReferenciadaComCnpjInvalido = 554,

        /// <summary>
        /// B member of the 452/555 pair. Its description ends with a period and uses lower case,
        /// which 452's does not.
        /// </summary>
        [Rejeicao, Description("Rejeição: Tipo autorizador do recibo diverge do Órgão Autorizador.")]
        RejeicaoTipoAutorizadorReciboDivergeOrgaoAutorizadorB = 555,

        /// <summary>
        /// 556 to 558 and 569 to 571 govern contingency justification, dates and emission types.
        /// </summary>
        [Rejeicao, Description("Rejeição: Justificativa de entrada em contingência não deve ser informada para tipo de emissão normal.")]
        RejeicaoJustificativaDeEntradaEmContingenciaNaoDeveSerInformadaParaTipoDeEmissaoNormal = 556,

        [Rejeicao, Description("Rejeição: A Justificativa de entrada em contingência deve ser informada.")]
        RejeicaoAJustificativaDeEntradaEmContingenciaDeveSerInformada = 557,

        [Rejeicao, Description("Rejeição: Data de entrada em contingência posterior a data de recebimento.")]
        RejeicaoDataDeEntradaEmContingenciaPosteriorADataDeRecebimento = 558,

        [Rejeicao, Description("Rejeição: UF do Transportador não informada")]
        RejeicaoUfDoTransportadorNaoInformada = 559,

        [Rejeicao, Description("Rejeição: CNPJ base do emitente difere do CNPJ base da primeira NF-e do lote recebido")]
        RejeicaoCnpjBaseDoEmitenteDifereDoCnpjBaseDaPrimeiraNfEDoLoteRecebido = 560,

        [Rejeicao, Description("Rejeição: Mês de Emissão informado na Chave de Acesso difere do Mês de Emissão da NF-e")]
        RejeicaoMesDeEmissaoInformadoNaChaveDeAcessoDifereDoMesDeEmissaoDaNfE = 561,

        [Rejeicao, Description("Rejeição: Código Numérico informado na Chave de Acesso difere do Código Numérico da NF-e")]
        RejeicaoCodigoNumericoInformadoNaChaveDeAcessoDifereDoCodigoNumericoDaNfE = 562,

        /// <summary>
        /// 566 is not declared, so 565 comes directly after 564.
        /// </summary>
        [Rejeicao, Description("Rejeição: Já existe pedido de Inutilização com a mesma faixa de inutilização")]
        RejeicaoJaExistePedidoDeInutilizacaoComAMesmaFaixaDeInutilizacao = 563,

        [Rejeicao, Description("Rejeição: Total do Produto / Serviço difere do somatório dos itens")]
        RejeicaoTotalDoProdutoServicoDifereDoSomatorioDosItens = 564,

        [Rejeicao, Description("Rejeição: Falha no schema XML – inexiste a tag raiz esperada para o lote de NF-e")]
        RejeicaoFalhaNoSchemaXmlInexisteATagRaizEsperadaParaOLoteDeNfE = 565,

        [Rejeicao, Description("Rejeição: Falha no schema XML – versão informada na versaoDados do SOAPHeader diverge da versão do lote de NF-e")]
        RejeicaoFalhaNoSchemaXmlVersaoInformadaNaVersaodadosDoSoapheaderDivergeDaVersaoDoLoteDeNfE = 567,

        [Rejeicao, Description("Rejeição: Falha no schema XML – inexiste atributo versao na tag raiz do lote de NF-e")]
        RejeicaoFalhaNoSchemaXmlInexisteAtributoVersaoNaTagRaizDoLoteDeNfE = 568,

        [Rejeicao, Description("Rejeição: Data de entrada em contingência muito atrasada")]
        RejeicaoDataDeEntradaEmContingenciaMuitoAtrasada = 569,

        /// <summary>
        /// The digits 3, 6 and 7 are merged into one token in the name (…Emissao36Ou7…), because
        /// the commas were removed.
        /// </summary>
        [Rejeicao, Description("Rejeição: Tipo de Emissão 3, 6 ou 7 só é válido nas contingências SCAN/SVC")]
        RejeicaoTipoDeEmissao36Ou7SoEValidoNasContingenciasScanSvc = 570,

        [Rejeicao, Description("Rejeição: O tpEmis informado diferente de 3 para contingência SCAN")]
        RejeicaoOTpemisInformadoDiferenteDe3ParaContingenciaScan = 571,

        /// <summary>
        /// The curly-quoted concatenation formula in the description reduces to the field names in
        /// the identifier.
        /// </summary>
        [Rejeicao, Description("Rejeição: Erro Atributo ID do evento não corresponde a concatenação dos campos (“ID” + tpEvento + chNFe + nSeqEvento)")]
        RejeicaoErroAtributoIdDoEventoNaoCorrespondeAConcatenacaoDosCamposIdTpeventoChnfeNseqevento = 572,

        [Rejeicao, Description("Rejeição: Duplicidade de Evento")]
        RejeicaoDuplicidadeDeEvento = 573,

        [Rejeicao, Description("Rejeição: O autor do evento diverge do emissor da NF-e")]
        RejeicaoOAutorDoEventoDivergeDoEmissorDaNfE = 574,

        [Rejeicao, Description("Rejeição: O autor do evento diverge do destinatário da NF-e")]
        RejeicaoOAutorDoEventoDivergeDoDestinatarioDaNfE = 575,

        [Rejeicao, Description("Rejeição: O autor do evento não é um órgão autorizado a gerar o evento")]
        RejeicaoOAutorDoEventoNaoEUmOrgaoAutorizadoAGerarOEvento = 576,

        [Rejeicao, Description("Rejeição: A data do evento não pode ser menor que a data de emissão da NF-e")]
        RejeicaoADataDoEventoNaoPodeSerMenorQueADataDeEmissaoDaNfE = 577,

        [Rejeicao, Description("Rejeição: A data do evento não pode ser maior que a data do processamento")]
        RejeicaoADataDoEventoNaoPodeSerMaiorQueADataDoProcessamento = 578,

        [Rejeicao, Description("Rejeição: A data do evento não pode ser menor que a data de autorização para NF-e não emitida em contingência")]
        RejeicaoADataDoEventoNaoPodeSerMenorQueADataDeAutorizacaoParaNfENaoEmitidaEmContingencia = 579,

        [Rejeicao, Description("Rejeição: O evento exige uma NF-e autorizada")]
        RejeicaoOEventoExigeUmaNfEAutorizada = 580,

        [Rejeicao, Description("Rejeição: Usar somente o namespace padrão da NF-e")]
        RejeicaoUsarSomenteONamespacePadraoDaNfE = 587,

        [Rejeicao, Description("Rejeição: Não é permitida a presença de caracteres de edição no início/fim da mensagem ou entre as tags da mensagem")]
        RejeicaoNaoEPermitidaAPresencaDeCaracteresDeEdicaoNoInicioFimDaMensagemOuEntreAsTagsDaMensagem = 588,

        /// <summary>
        /// 581 to 586 are undefined, so 580 is followed by 587 above this member.
        /// </summary>
        [Rejeicao, Description("Rejeição: Número do NSU informado superior ao maior NSU da base de dados da SEFAZ")]
        RejeicaoNumeroDoNsuInformadoSuperiorAoMaiorNsuDaBaseDeDadosDaSefaz = 589,

        /// <summary>
        /// 590 and 591 are mirror images over the CRT value: CST given for CRT=1, and CSOSN given
        /// for CRT other than 1.
        /// </summary>
        [Rejeicao, Description("Rejeição: Informado CST para emissor do Simples Nacional (CRT=1)")]
        RejeicaoInformadoCstParaEmissorDoSimplesNacionalCrt1 = 590,

        [Rejeicao, Description("Rejeição: Informado CSOSN para emissor que não é do Simples Nacional (CRT diferente de 1)")]
        RejeicaoInformadoCsosnParaEmissorQueNaoEDoSimplesNacionalCrtDiferenteDe1 = 591,

        [Rejeicao, Description("Rejeição: A NF-e deve ter pelo menos um item de produto sujeito ao ICMS")]
        RejeicaoANfEDeveTerPeloMenosUmItemDeProdutoSujeitoAoIcms = 592,

        [Rejeicao, Description("Rejeição: CNPJ-Base consultado difere do CNPJ-Base do Certificado Digital")]
        RejeicaoCnpjBaseConsultadoDifereDoCnpjBaseDoCertificadoDigital = 593,

        [Rejeicao, Description("Rejeição: O número de sequencia do evento informado é maior que o permitido")]
        RejeicaoONumeroDeSequenciaDoEventoInformadoEMaiorQueOPermitido = 594,

        [Rejeicao, Description("Rejeição: Obrigatória a informação da justificativa do evento.")]
        RejeicaoObrigatoriaAInformacaoDaJustificativaDoEvento = 595,

        /// <summary>
        /// The bracketed "[prazo vigente]" is stored literally in the description; nothing in this
        /// enum substitutes a real deadline.
        /// </summary>
        [Rejeicao, Description("Rejeição: Evento apresentado fora do prazo: [prazo vigente]")]
        RejeicaoEventoApresentadoForaDoPrazoPrazoVigente = 596,

        [Rejeicao, Description("Rejeição: CFOP de Importação e não informado dados de IPI")]
        RejeicaoCfopDeImportacaoENaoInformadoDadosDeIpi = 597,

        /// <summary>
        /// The recipient-name counterpart of 373. Its name is the longest in the enum because it
        /// transcribes the whole required phrase.
        /// </summary>
        [Rejeicao, Description("Rejeição: NF-e emitida em ambiente de homologação com Razão Social do destinatário diferente de NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL")]
        RejeicaoNfEEmitidaEmAmbienteDeHomologacaoComRazaoSocialDoDestinatarioDiferenteDeNfEEmitidaEmAmbienteDeHomologacaoSemValorFiscal = 598,

        [Rejeicao, Description("Rejeição: CFOP de Importação e não informado dados de II")]
        RejeicaoCfopDeImportacaoENaoInformadoDadosDeIi = 599,

        [Rejeicao, Description("Rejeição: CSOSN incompatível na operação com Não Contribuinte")]
        RejeicaoCsosnIncompativelNaOperacaoComNaoContribuinte = 600,

        /// <summary>
        /// 601 to 610 continue the totals checks, split for PIS and COFINS into items subject to
        /// ICMS (602, 603) and to ISSQN (608, 609).
        /// </summary>
        [Rejeicao, Description("Rejeição: Total do II difere do somatório dos itens")]
        RejeicaoTotalDoIiDifereDoSomatorioDosItens = 601,

        [Rejeicao, Description("Rejeição: Total do PIS difere do somatório dos itens sujeitos ao ICMS")]
        RejeicaoTotalDoPisDifereDoSomatorioDosItensSujeitosAoIcms = 602,

        [Rejeicao, Description("Rejeição: Total do COFINS difere do somatório dos itens sujeitos ao ICMS")]
        RejeicaoTotalDoCofinsDifereDoSomatorioDosItensSujeitosAoIcms = 603,

        [Rejeicao, Description("Rejeição: Total do vOutro difere do somatório dos itens")]
        RejeicaoTotalDoVoutroDifereDoSomatorioDosItens = 604,

        [Rejeicao, Description("Rejeição: Total do vISS difere do somatório do vProd dos itens sujeitos ao ISSQN")]
        RejeicaoTotalDoVissDifereDoSomatorioDoVprodDosItensSujeitosAoIssqn = 605,

        [Rejeicao, Description("Rejeição: Total do vBC do ISS difere do somatório dos itens")]
        RejeicaoTotalDoVbcDoIssDifereDoSomatorioDosItens = 606,

        [Rejeicao, Description("Rejeição: Total do ISS difere do somatório dos itens")]
        RejeicaoTotalDoIssDifereDoSomatorioDosItens = 607,

        [Rejeicao, Description("Rejeição: Total do PIS difere do somatório dos itens sujeitos ao ISSQN")]
        RejeicaoTotalDoPisDifereDoSomatorioDosItensSujeitosAoIssqn = 608,

        [Rejeicao, Description("Rejeição: Total do COFINS difere do somatório dos itens sujeitos ao ISSQN")]
        RejeicaoTotalDoCofinsDifereDoSomatorioDosItensSujeitosAoIssqn = 609,

        [Rejeicao, Description("Rejeição: Total da NF difere do somatório dos Valores compõe o valor Total da NF.")]
        RejeicaoTotalDaNfDifereDoSomatorioDosValoresCompoeOValorTotalDaNf = 610,

        [Rejeicao, Description("Rejeição: cEAN inválido")]
        RejeicaoCeanInvalido = 611,

        [Rejeicao, Description("Rejeição: GTIN da unidade tributável (cEANTrib) inválido")]
        RejeicaoGtinDaUnidadeTributavelCeantribInvalido = 612,

        /// <summary>
        /// 613 and 620 share a description and are told apart by the A and B suffixes, with 614 to
        /// 619 declared between them.
        /// </summary>
        [Rejeicao, Description("Rejeição: Chave de Acesso difere da existente em BD")]
        RejeicaoChaveAcessoDifereExistenteBancoDadosA = 613,

        [Rejeicao, Description("Rejeição: Chave de Acesso inválida (Código UF inválido)")]
        RejeicaoChaveDeAcessoInvalidaCodigoUfInvalido = 614,

        /// <summary>
        /// 614 to 619 each name one invalid component of the access key: UF code, year, month,
        /// CNPJ, model and number.
        /// </summary>
        [Rejeicao, Description("Rejeição: Chave de Acesso inválida (Ano menor que 06 ou Ano maior que Ano corrente)")]
        RejeicaoChaveDeAcessoInvalidaAnoMenorQue06OuAnoMaiorQueAnoCorrente = 615,

        [Rejeicao, Description("Rejeição: Chave de Acesso inválida (Mês menor que 1 ou Mês maior que 12)")]
        RejeicaoChaveDeAcessoInvalidaMesMenorQue1OuMesMaiorQue12 = 616,

        [Rejeicao, Description("Rejeição: Chave de Acesso inválida (CNPJ zerado ou dígito inválido)")]
        RejeicaoChaveDeAcessoInvalidaCnpjZeradoOuDigitoInvalido = 617,

        [Rejeicao, Description("Rejeição: Chave de Acesso inválida (modelo diferente de 55 e 65)")]
        RejeicaoChaveDeAcessoInvalidaModeloDiferenteDe55E65 = 618,

        [Rejeicao, Description("Rejeição: Chave de Acesso inválida (número NF = 0)")]
        RejeicaoChaveDeAcessoInvalidaNumeroNf0 = 619,

        /// <summary>
        /// B member of the identical-text pair with 613.
        /// </summary>
        [Rejeicao, Description("Rejeição: Chave de Acesso difere da existente em BD")]
        RejeicaoChaveAcessoDifereExistenteBancoDadosB = 620,

        /// <summary>
        /// 621 to 624 are the CPF forms of the "not registered" and "IE not linked" rejections that
        /// 230, 231, 233 and 234 express for CNPJ.
        /// </summary>
        [Rejeicao, Description("Rejeição: CPF Emitente não cadastrado")]
        RejeicaoCpfEmitenteNaoCadastrado = 621,

        [Rejeicao, Description("Rejeição: IE emitente não vinculada ao CPF")]
        RejeicaoIeEmitenteNaoVinculadaAoCpf = 622,

        [Rejeicao, Description("Rejeição: CPF Destinatário não cadastrado")]
        RejeicaoCpfDestinatarioNaoCadastrado = 623,

        [Rejeicao, Description("Rejeição: IE Destinatário não vinculada ao CPF")]
        RejeicaoIeDestinatarioNaoVinculadaAoCpf = 624,

        [Rejeicao, Description("Rejeição: Inscrição SUFRAMA deve ser informada na venda com isenção para ZFM")]
        RejeicaoInscricaoSuframaDeveSerInformadaNaVendaComIsencaoParaZfm = 625,

        [Rejeicao, Description("Rejeição: CFOP de operação isenta para ZFM diferente do previsto")]
        RejeicaoCfopDeOperacaoIsentaParaZfmDiferenteDoPrevisto = 626,

        [Rejeicao, Description("Rejeição: O valor do ICMS desonerado deve ser informado")]
        RejeicaoOValorDoIcmsDesoneradoDeveSerInformado = 627,

        [Rejeicao, Description("Rejeição: Total da NF superior ao valor limite estabelecido pela SEFAZ")]
        RejeicaoTotalDaNfSuperiorAoValorLimiteEstabelecidoPelaSefaz = 628,

        [Rejeicao, Description("Rejeição: Valor do Produto difere do produto Valor Unitário de Comercialização e Quantidade Comercial")]
        RejeicaoValorDoProdutoDifereDoProdutoValorUnitarioDeComercializacaoEQuantidadeComercial = 629,

        [Rejeicao, Description("Rejeição: Valor do Produto difere do produto Valor Unitário de Tributação e Quantidade Tributável")]
        RejeicaoValorDoProdutoDifereDoProdutoValorUnitarioDeTributacaoEQuantidadeTributavel = 630,

        [Rejeicao, Description("Rejeição: CNPJ-Base do Destinatário difere do CNPJ-Base do Certificado Digital")]
        RejeicaoCnpjBaseDoDestinatarioDifereDoCnpjBaseDoCertificadoDigital = 631,

        [Rejeicao, Description("Rejeição: Solicitação fora de prazo, a NF-e não está mais disponível para download")]
        RejeicaoSolicitacaoForaDePrazoANfENaoEstaMaisDisponivelParaDownload = 632,

        [Rejeicao, Description("Rejeição: NF-e indisponível para download devido a ausência de Manifestação do Destinatário")]
        RejeicaoNfEIndisponivelParaDownloadDevidoAAusenciaDeManifestacaoDoDestinatario = 633,

        [Rejeicao, Description("Rejeição: Destinatário da NF-e não tem o mesmo CNPJ raiz do solicitante do download")]
        RejeicaoDestinatarioDaNfENaoTemOMesmoCnpjRaizDoSolicitanteDoDownload = 634,

        /// <summary>
        /// Values 636 to 649 are undefined, so 635 is followed by 650.
        /// </summary>
        [Rejeicao, Description("Rejeição: NF-e com mesmo número e série já transmitida e aguardando processamento")]
        RejeicaoNfEComMesmoNumeroESerieJaTransmitidaEAguardandoProcessamento = 635,

        [Rejeicao, Description("Rejeição: Evento de 'Ciência da Emissão' para NF-e Cancelada ou Denegada")]
        RejeicaoEventoDeCienciaDaEmissaoParaNfECanceladaOuDenegada = 650,

        [Rejeicao, Description("Rejeição: Evento de 'Desconhecimento da Operação' para NF-e Cancelada ou Denegada")]
        RejeicaoEventoDeDesconhecimentoDaOperacaoParaNfECanceladaOuDenegada = 651,

        /// <summary>
        /// "[nItem:999]" in the description is a placeholder kept verbatim; the same form recurs in
        /// many later members.
        /// </summary>
        [Rejeicao, Description("Rejeição: informado indicador de desoneração inválido para a ZFM [nItem:999]")]
        RejeicaoInformadoIndicadorDeDesoneracaoInvalidoParaAZfmNitem999 = 652,

        [Rejeicao, Description("Rejeição: NF-e Cancelada, arquivo indisponível para download")]
        RejeicaoNfECanceladaArquivoIndisponivelParaDownload = 653,

        [Rejeicao, Description("Rejeição: NF-e Denegada, arquivo indisponível para download")]
        RejeicaoNfEDenegadaArquivoIndisponivelParaDownload = 654,

        [Rejeicao, Description("Rejeição: Evento de Ciência da Emissão informado após a manifestação final do destinatário")]
        RejeicaoEventoDeCienciaDaEmissaoInformadoAposAManifestacaoFinalDoDestinatario = 655,

        [Rejeicao, Description("Rejeição: Consumo Indevido")]
        RejeicaoConsumoIndevido = 656,

        /// <summary>
        /// The description holds the placeholder text exactly as written, brackets included, and
        /// the name repeats Nocor999 twice to match.
        /// </summary>
        [Rejeicao, Description("Rejeição: Data de Pagamento inválida [nOcor:999 [nOcor:999]")]
        RejeicaoDataDePagamentoInvalidaNocor999Nocor999 = 657,

        [Rejeicao, Description("Rejeição: UF do destinatário da Chave de Acesso diverge da UF autorizadora")]
        RejeicaoUfDoDestinatarioDaChaveDeAcessoDivergeDaUfAutorizadora = 658,

        [Rejeicao, Description("Rejeição: CFOP de Combustível e não informado grupo de combustível")]
        RejeicaoCfopDeCombustivelENaoInformadoGrupoDeCombustivel = 660,

        [Rejeicao, Description("Rejeição: NF-e já existente para o número do EPEC informado")]
        RejeicaoNfEJaExistenteParaONumeroDoEpecInformado = 661,

        [Rejeicao, Description("Rejeição: Numeração do EPEC está inutilizada na Base de Dados da SEFAZ")]
        RejeicaoNumeracaoDoEpecEstaInutilizadaNaBaseDeDadosDaSefaz = 662,

        /// <summary>
        /// 664 to 677 are undefined; the next value declared is 678.
        /// </summary>
        [Rejeicao, Description("Rejeição: Alíquota do ICMS com valor superior a 4 por cento na operação de saída interestadual com produtos importados")]
        RejeicaoAliquotaDoIcmsComValorSuperiorA4PorCentoNaOperacaoDeSaidaInterestadualComProdutosImportados = 663,

        [Rejeicao, Description("Rejeição: NF referenciada com UF diferente da NF-e complementar")]
        RejeicaoNfReferenciadaComUfDiferenteDaNfEComplementar = 678,

        [Rejeicao, Description("Rejeição: Modelo da NF-e referenciada diferente de 55/65")]
        RejeicaoModeloDaNfEReferenciadaDiferenteDe5565 = 679,

        [Rejeicao, Description("Rejeição: Chave de Acesso referenciada em duplicidade na NF-e")]
        RejeicaoChaveDeAcessoReferenciadaEmDuplicidadeNaNfE = 680,

        [Rejeicao, Description("Rejeição: Duplicidade de NF Modelo 1 referenciada (CNPJ, Modelo, Série e Número)")]
        RejeicaoDuplicidadeDeNfModelo1ReferenciadaCnpjModeloSerieENumero = 681,

        [Rejeicao, Description("Rejeição: Duplicidade de NF de Produtor referenciada (IE, Modelo, Série e Número)")]
        RejeicaoDuplicidadeDeNfDeProdutorReferenciadaIeModeloSerieENumero = 682,

        [Rejeicao, Description("Rejeição: Chave de Acesso referenciada com Número inválido")]
        RejeicaoChaveDeAcessoReferenciadaComNumeroInvalido = 683,

        [Rejeicao, Description("Rejeição: Duplicidade de Cupom Fiscal referenciado (Modelo, Número de Ordem e COO)")]
        RejeicaoDuplicidadeDeCupomFiscalReferenciadoModeloNumeroDeOrdemECoo = 684,

        [Rejeicao, Description("Rejeição: Total do Valor Aproximado dos Tributos difere do somatório dos itens")]
        RejeicaoTotalDoValorAproximadoDosTributosDifereDoSomatorioDosItens = 685,

        [Rejeicao, Description("Rejeição: NF Complementar referencia uma NF-e cancelada")]
        RejeicaoNfComplementarReferenciaUmaNfECancelada = 686,

        [Rejeicao, Description("Rejeição: NF Complementar referencia uma NF-e denegada")]
        RejeicaoNfComplementarReferenciaUmaNfEDenegada = 687,

        [Rejeicao, Description("Rejeição: NF referenciada de Produtor com IE inexistente")]
        RejeicaoNfReferenciadaDeProdutorComIeInexistente = 688,

        [Rejeicao, Description("Rejeição: NF referenciada de Produtor com IE não vinculada ao CNPJ/CPF informado")]
        RejeicaoNfReferenciadaDeProdutorComIeNaoVinculadaAoCnpjCpfInformado = 689,

        [Rejeicao, Description("Rejeição: Pedido de Cancelamento para NF-e com CT-e")]
        RejeicaoPedidoDeCancelamentoParaNfEComCtE = 690,

        [Rejeicao, Description("Rejeição: Chave de Acesso da NF-e diverge da Chave de Acesso do EPEC")]
        RejeicaoChaveDeAcessoDaNfEDivergeDaChaveDeAcessoDoEpec = 691,

        /// <summary>
        /// 692 and 694 are undefined. 693 and 695 to 699 cover ICMS for interstate operations and
        /// the destination UF.
        /// </summary>
        [Rejeicao, Description("Rejeição: Alíquota de ICMS superior a definida para a operação interestadual")]
        RejeicaoAliquotaDeIcmsSuperiorADefinidaParaAOperacaoInterestadual = 693,

        [Rejeicao, Description("Rejeição: Informado indevidamente o grupo de ICMS para a UF de destino")]
        RejeicaoInformadoIndevidamenteOGrupoDeIcmsParaAUfDeDestino = 695,

        [Rejeicao, Description("Rejeição: Operação com não contribuinte deve indicar operação com consumidor final")]
        RejeicaoOperacaoComNaoContribuinteDeveIndicarOperacaoComConsumidorFinal = 696,

        [Rejeicao, Description("Rejeição: Alíquota interestadual do ICMS com origem diferente do previsto")]
        RejeicaoAliquotaInterestadualDoIcmsComOrigemDiferenteDoPrevisto = 697,

        [Rejeicao, Description("Rejeição: Alíquota interestadual do ICMS incompatível com as UF envolvidas na operação")]
        RejeicaoAliquotaInterestadualDoIcmsIncompativelComAsUfEnvolvidasNaOperacao = 698,

        [Rejeicao, Description("Rejeição: Percentual do ICMS Interestadual para a UF de destino difere do previsto para o ano da Data de Emissão")]
        RejeicaoPercentualDoIcmsInterestadualParaAUfDeDestinoDifereDoPrevistoParaOAnoDaDataDeEmissao = 699,

        [Rejeicao, Description("Rejeição: Total da quantidade tributada do ICMS monofásico próprio difere do somatório dos itens")]
        RejeicaoTotalDaQuantidadeTributadaDoIcmsMonofasicoProprioDifereDoSomatorioDosItens = 700,

        [Rejeicao, Description("Rejeição: Não informado Nota Fiscal referenciada (Lançamento relativo a Cupom Fiscal)")]
        RejeicaoNaoInformadoNotaFiscalReferenciadaLancamentoRelativoACupomFiscal = 701,

        /// <summary>
        /// 702 and 704 to 709 are undefined; 703 is the date-time form of the date check in 212.
        /// </summary>
        [Rejeicao, Description("Rejeição: Data-Hora de Emissão posterior ao horário de recebimento")]
        RejeicaoDataHoraDeEmissaoPosteriorAoHorarioDeRecebimento = 703,

        [Rejeicao, Description("Rejeição: NF-e com formato de DANFE inválido")]
        RejeicaoNfEComFormatoDeDanfeInvalido = 710,

        [Rejeicao, Description("Rejeição: NF-e com contingência off-line")]
        RejeicaoNfEComContingenciaOffLine = 711,

        [Rejeicao, Description("Rejeição: Tipo de Emissão diferente de 6 ou 7 para contingência da SVC acessada")]
        RejeicaoTipoDeEmissaoDiferenteDe6Ou7ParaContingenciaDaSvcAcessada = 713,

        [Rejeicao, Description("Rejeição: NF-e sem a identificação do destinatário")]
        RejeicaoNfESemAIdentificacaoDoDestinatario = 719,

        [Rejeicao, Description("Rejeição: Na operação com Exterior deve ser informada tag idEstrangeiro")]
        RejeicaoNaOperacaoComExteriorDeveSerInformadaTagIdestrangeiro = 720,

        [Rejeicao, Description("Rejeição: Informado idEstrangeiro e Operação não é com consumidor final.")]
        RejeicaoInformadoIdestrangeiroEOperacaoNaoEComConsumidorFinal = 721,

        [Rejeicao, Description("Rejeição: CFOP de Transporte Inexistente")]
        RejeicaoCfopDeTransporteInexistente = 722,

        [Rejeicao, Description("Rejeição: Total da quantidade tributada do ICMS monofásico sujeito a retenção difere do somatório dos itens")]
        RejeicaoTotalDaQuantidadeTributadaDoIcmsMonofasicoSujeitoARetencaoDifereDoSomatorioDosItens = 723,

        [Rejeicao, Description("Rejeição: NF-e sem o nome do destinatário")]
        RejeicaoNfESemONomeDoDestinatario = 724,

        [Rejeicao, Description("Rejeição: NF-e sem a informação de endereço do destinatário")]
        RejeicaoNfESemAInformacaoDeEnderecoDoDestinatario = 726,

        [Rejeicao, Description("Rejeição: Operação com Exterior e UF diferente de EX")]
        RejeicaoOperacaoComExteriorEUfDiferenteDeEx = 727,

        [Rejeicao, Description("Rejeição: NF-e sem informação da IE do destinatário")]
        RejeicaoNfESemInformacaoDaIeDoDestinatario = 728,

        /// <summary>
        /// 731 to 733 come from descriptions written as "idDest &lt;&gt; n". The identifiers drop
        /// the "&lt;&gt;" and keep only the digit, so the condition is read from the Description,
        /// not the name.
        /// </summary>
        [Rejeicao, Description("Rejeição: CFOP de operação com Exterior e idDest <> 3")]
        RejeicaoCfopDeOperacaoComExteriorEIddest3 = 731,

        [Rejeicao, Description("Rejeição: CFOP de operação interestadual e idDest <> 2")]
        RejeicaoCfopDeOperacaoInterestadualEIddest2 = 732,

        [Rejeicao, Description("Rejeição: CFOP de operação interna e idDest <> 1")]
        RejeicaoCfopDeOperacaoInternaEIddest1 = 733,

        /// <summary>
        /// 734 to 738 and 740 to 743 are undefined.
        /// </summary>
        [Rejeicao, Description("Rejeição: Código de País do ISSQN Inexistente")]
        RejeicaoCodigoDePaisDoIssqnInexistente = 739,

        [Rejeicao, Description("Rejeição: Total da quantidade tributada do ICMS monofásico retido anteriormente difere do somatório dos itens")]
        RejeicaoTotalDaQuantidadeTributadaDoIcmsMonofasicoRetidoAnteriormenteDifereDoSomatorioDosItens = 744,

        [Rejeicao, Description("Rejeição: NF-e sem grupo do PIS")]
        RejeicaoNfESemGrupoDoPis = 745,

        [Rejeicao, Description("Rejeição: Não permitido o preenchimento do grupo de UF de origem do combustível")]
        RejeicaoNaoPermitidoOPreenchimentoDoGrupoDeUfDeOrigemDoCombustivel = 747,

        [Rejeicao, Description("Rejeição: NF-e sem grupo da COFINS")]
        RejeicaoNfESemGrupoDaCofins = 748,

        [Rejeicao, Description("Rejeição: Código de Produto ANP inexistente")]
        RejeicaoCodigoDeProdutoAnpInexistente = 761,

        /// <summary>
        /// 764 and 776 both reject synchronous-response requests (indSinc=1), one for a batch with
        /// more than one NF-e and one for a UF without that service.
        /// </summary>
        [Rejeicao, Description("Rejeição: Solicitada resposta síncrona para Lote com mais de uma NF-e (indSinc=1)")]
        RejeicaoSolicitadaRespostaSincronaParaLoteComMaisDeUmaNfEIndsinc1 = 764,

        [Rejeicao, Description("Rejeição: Lote só poderá conter NF-e ou NFC-e")]
        RejeicaoLoteSoPoderaConterNfEOuNfcE = 765,

        [Rejeicao, Description("Rejeição: NF-e não deve possuir o grupo de Formas de Pagamento")]
        RejeicaoNfENaoDevePossuirOGrupoDeFormasDePagamento = 768,

        [Rejeicao, Description("Rejeição: Obrigatório o preenchimento da Quantidade tributada retida anteriormente [nItem:999]")]
        RejeicaoObrigatorioOPreenchimentoDaQuantidadeTributadaRetidaAnteriormenteNitem999 = 769,

        [Rejeicao, Description("Rejeição: CFOP Inexistente")]
        RejeicaoCfopInexistente = 770,

        [Rejeicao, Description("Rejeição: Informado idEstrangeiro em operação interestadual")]
        RejeicaoInformadoIdestrangeiroEmOperacaoInterestadual = 771,

        [Rejeicao, Description("Rejeição: Operação Interestadual e UF de destino igual à UF de origem")]
        RejeicaoOperacaoInterestadualEUfDeDestinoIgualAUfDeOrigem = 772,

        [Rejeicao, Description("Rejeição: Operação Interna e UF de destino difere da UF do emitente")]
        RejeicaoOperacaoInternaEUfDeDestinoDifereDaUfDoEmitente = 773,

        [Rejeicao, Description("Rejeição: Solicitada resposta síncrona para UF que não disponibiliza este atendimento (indSinc=1)")]
        RejeicaoSolicitadaRespostaSincronaParaUfQueNaoDisponibilizaEsteAtendimentoIndsinc1 = 776,

        [Rejeicao, Description("Rejeição: Obrigatória a informação do NCM completo")]
        RejeicaoObrigatoriaAInformacaoDoNcmCompleto = 777,

        /// <summary>
        /// 777 and 778 are the NCM completeness and existence checks; 471 covers NCM=00, and 817,
        /// 840, 891 and 895 relate NCM to other fields.
        /// </summary>
        [Rejeicao, Description("Rejeição: Informado NCM inexistente")]
        RejeicaoInformadoNcmInexistente = 778,

        [Rejeicao, Description("Rejeição: Operação com Exterior para destinatário Contribuinte de ICMS")]
        RejeicaoOperacaoComExteriorParaDestinatarioContribuinteDeIcms = 790,

        [Rejeicao, Description("Rejeição: NF-e com indicação de destinatário isento de IE, com a informação da IE do destinatário")]
        RejeicaoNfEComIndicacaoDeDestinatarioIsentoDeIeComAInformacaoDaIeDoDestinatario = 791,

        [Rejeicao, Description("Rejeição: Informada a IE do destinatário para operação com destinatário no Exterior")]
        RejeicaoInformadaAIeDoDestinatarioParaOperacaoComDestinatarioNoExterior = 792,

        [Rejeicao, Description("Rejeição: Valor do ICMS relativo ao Fundo de Combate à Pobreza na UF de destino difere do calculado")]
        RejeicaoValorDoIcmsRelativoAoFundoDeCombateAPobrezaNaUfDeDestinoDifereDoCalculado = 793,

        [Rejeicao, Description("Rejeição: NF-e com indicativo de NFC-e com entrega a domicílio")]
        RejeicaoNfEComIndicativoDeNfcEComEntregaADomicilio = 794,

        /// <summary>
        /// 793 and 798 to 800 cover FCP and interstate ICMS values for the destination; 815 and 816
        /// add per-item calculated versions.
        /// </summary>
        [Rejeicao, Description("Rejeição: Total do ICMS desonerado difere do somatório dos itens")]
        RejeicaoTotalDoIcmsDesoneradoDifereDoSomatorioDosItens = 795,

        [Rejeicao, Description("Rejeição: CNPJ recebedor do pagamento inválido [nOcor:999]")]
        RejeicaoCnpjRecebedorDoPagamentoInvalidoNocor999 = 796,

        [Rejeicao, Description("Rejeição: Valor total do ICMS relativo Fundo de Combate à Pobreza (FCP) da UF de destino difere do somatório do valor dos itens")]
        RejeicaoValorTotalDoIcmsRelativoFundoDeCombateAPobrezaFcpDaUfDeDestinoDifereDoSomatorioDoValorDosItens = 798,

        [Rejeicao, Description("Rejeição: Valor total do ICMS Interestadual da UF de destino difere do somatório dos itens")]
        RejeicaoValorTotalDoIcmsInterestadualDaUfDeDestinoDifereDoSomatorioDosItens = 799,

        [Rejeicao, Description("Rejeição: Valor total do ICMS Interestadual da UF do remetente difere do somatório dos itens")]
        RejeicaoValorTotalDoIcmsInterestadualDaUfDoRemetenteDifereDoSomatorioDosItens = 800,

        [Rejeicao, Description("Rejeição: A SEFAZ do destinatário não permite Contribuinte Isento de Inscrição Estadual em operações interestaduais.")]
        RejeicaoASefazDoDestinatarioNaoPermiteContribuinteIsentoDeInscricaoEstadualEmOperacoesInterestaduais = 805,

        [Rejeicao, Description("Rejeição: Operação com ICMS-ST sem informação do CEST.")]
        RejeicaoOperacaoComIcmsStSemInformacaoDoCest = 806,

        [Rejeicao, Description("Rejeição: Regime Tributário SN, com excesso de sublimite não é permitido para Emitentes desta UF")]
        RejeicaoRegimeTributarioSnComExcessoDeSublimiteNaoEPermitidoParaEmitentesDestaUf = 812,

        [Rejeicao, Description("Rejeição: Nota Fiscal com grupo de comércio exterior")]
        RejeicaoNotaFiscalComGrupoDeComercioExterior = 814,

        /// <summary>
        /// The description keeps "XXX" placeholders for the informed and calculated values; the
        /// name preserves them as Xxx.
        /// </summary>
        [Rejeicao, Description("Rejeição: Valor do ICMS Interestadual para UF de Destino difere do calculado [nItem:999] (Valor Informado: XXX, Valor Calculado:XXX)")]
        RejeicaoValorDoIcmsInterestadualParaUfDeDestinoDifereDoCalculadoNitem999ValorInformadoXxxValorCalculadoXxx = 815,

        [Rejeicao, Description("Rejeição: Valor do ICMS Interestadual para UF do Remetente difere do calculado [nItem:999] (Valor Informado: XXX, Valor Calculado:XXX)")]
        RejeicaoValorDoIcmsInterestadualParaUfDoRemetenteDifereDoCalculadoNitem999ValorInformadoXxxValorCalculadoXxx = 816,

        [Rejeicao, Description("Rejeição: Unidade Tributável incompatível com o NCM informado na operação com Comércio Exterior [nItem:nnn]")]
        RejeicaoUnidadeTributavelIncompativelComONcmInformadoNaOperacaoComComercioExteriorNitemNnn = 817,

        [Rejeicao, Description("Rejeição: NCM de medicamento e não informado o grupo de medicamento (med)")]
        RejeicaoNcmDeMedicamentoENaoInformadoOGrupoDeMedicamentoMed = 840,

        [Rejeicao, Description("Rejeição: Código do tipo de veiculo inexistente")]
        RejeicaoCodigoDoTipoDeVeiculoInexistente = 841,

        [Rejeicao, Description("Rejeição: Código da espécie de Veículo inexistente")]
        RejeicaoCodigoDaEspecieDeVeiculoInexistente = 842,

        [Rejeicao, Description("Rejeição: Código da espécie de veículo incompatível com o tempo do veículo")]
        RejeicaoCodigoDaEspecieDeVeiculoIncompativelComOTempoDoVeiculo = 843,

        [Rejeicao, Description("Rejeição: Código de Item da Lista de Serviços Inexistente")]
        RejeicaoCodigoDeItemDaListaDeServicosInexistente = 844,

        [Rejeicao, Description("Rejeição: O Grupo transportador não pode ser preenchido para a modalidade do frete informada")]
        RejeicaoOGrupoTransportadorNaoPodeSerPreenchidoParaAModalidadeDoFreteInformada = 845,

        /// <summary>
        /// 846 to 849 lack the "Rejeição:" prefix in both text and name, yet carry the Rejeicao
        /// marker. They form two pairs, remetente and destinatário, each split into "próprio and
        /// differs" and "not próprio and equal".
        /// </summary>
        [Rejeicao, Description("Transporte próprio por conta do Remetente e CNPJ Base ou CPF do Transportador difere do CNPJ Base ou CPF do Remetente")]
        TransporteProprioPorContaRemetenteCnpjBaseOuCpfTransportadorDifereCnpjBaseOuCpfRemetente = 846,

        [Rejeicao, Description("Transporte não é próprio por conta do Remetente e CNPJ base ou CPF do Transportador igual ao CNPJ base ou CPF do Remetente")]
        TransporteNaoProprioPorContaRemetenteCnpjBaseOuCpfTransportadorIgualCnpjBaseOuCpfRemetente = 847,

        [Rejeicao, Description("Transporte próprio por conta do Destinatário e CNPJ base ou CPF do transportador difere do CNPJ base ou CPF do Destinatário")]
        TransporteProprioPorContaDestinatarioCnpjBaseOuCpfTransportadorDifereCnpjBaseOuCpfDestinatario = 848,

        [Rejeicao, Description("Transporte não é próprio por conta do Destinatário e CNPJ base ou CPF do transportador igual ao CNPJ base ou CPF do Destinatário")]
        TransporteNaoProprioPorContaDestinatarioCnpjBaseOuCpfTransportadorIgualCnpjBaseOuCpfDestinatario = 849,

        /// <summary>
        /// 850 to 852 check installment due dates, sums and numbers; 897 to 902 and 905 continue
        /// the invoice checks.
        /// </summary>
        [Rejeicao, Description("Rejeição: Data de vencimento da parcela não informada ou menor que a Data de vencimento da parcela anterior")]
        RejeicaoDataDeVencimentoDaParcelaNaoInformadaOuMenorQueADataDeVencimentoDaParcelaAnterior = 850,

        [Rejeicao, Description("Rejeição: Soma do valor das parcelas difere do Valor Líquido da Fatura")]
        RejeicaoSomaDoValorDasParcelasDifereDoValorLiquidoDaFatura = 851,

        [Rejeicao, Description("Rejeição: Número da parcela inválido ou não informado")]
        RejeicaoNumeroDaParcelaInvalidoOuNaoInformado = 852,

        /// <summary>
        /// No "Rejeição:" prefix in text or name, and still marked. It is the only invoice-group
        /// member whose name begins with Dados.
        /// </summary>
        [Rejeicao, Description("Dados de cobrança não devem ser informados para pagamento à vista")]
        DadosDeCobrancaNaoDevemSerInformadosParaPagamentoAVista = 853,

        [Rejeicao, Description("Rejeição: Unidade Tributável (tag: uTrib) incompatível com produto informado")]
        RejeicaoUnidadeTributavelIncompativelComProdutoInformado = 854,

        [Rejeicao, Description("Rejeição: Somatório percentuais de GLP derivado do petróleo, GLGNn e GLGNi diferente de 100")]
        RejeicaoSomatorioPercentuaisDeGlpDerivadoDoPetroleoGlgnnEGlgniDiferenteDe100 = 855,

        [Rejeicao, Description("Rejeição: Campo valor de partida não preenchido para produto GLP")]
        RejeicaoCampoValorDePartidaNaoPreenchidoParaProdutoGlp = 856,

        /// <summary>
        /// "[nItem: nnn]" is another placeholder form, with a space and nnn instead of 999; it is
        /// kept as Nnn in this name and the later ones.
        /// </summary>
        [Rejeicao, Description("Rejeição: Grupo de Tributação informado indevidamente [nItem: nnn]")]
        RejeicaoGrupoDeTributacaoInformadoIndevidamenteNitemNnn = 858,

        [Rejeicao, Description("Rejeição: Total do FCP retido anteriormente por Substituição Tributária difere do somatório dos itens")]
        RejeicaoTotalDoFcpRetidoAnteriormentePorSubstituicaoTributariaDifereDoSomatorioDosItens = 859,

        [Rejeicao, Description("Rejeição: Valor do FCP informado difere de base de cálculo*alíquota [nItem: nnn]")]
        RejeicaoValorDoFcpInformadoDifereDeBaseDeCalculoAliquotaNitemNnn = 860,

        [Rejeicao, Description("Rejeição: Total do FCP difere do somatório dos itens")]
        RejeicaoTotalDoFcpDifereDoSomatorioDosItens = 861,

        [Rejeicao, Description("Rejeição: Total do FCP ST difere do somatório dos itens")]
        RejeicaoTotalDoFcpStDifereDoSomatorioDosItens = 862,

        [Rejeicao, Description("Rejeição: Total do IPI devolvido difere do somatório dos itens")]
        RejeicaoTotalDoIpiDevolvidoDifereDoSomatorioDosItens = 863,

        [Rejeicao, Description("Rejeição: NF-e com indicativo de Operação presencial, fora do estabelecimento e não informada NF-e referenciada")]
        RejeicaoNfEComIndicativoDeOperacaoPresencialForaDoEstabelecimentoENaoInformadaNfEReferenciada = 864,

        [Rejeicao, Description("Rejeição: Ausência de troco quando o valor dos pagamentos informados for maior que o total da nota")]
        RejeicaoAusenciaDeTrocoQuandoOValorDosPagamentosInformadosForMaiorQueOTotalDaNota = 866,

        [Rejeicao, Description("Rejeição: Grupos Transportador, Veículo Transporte e Reboque não devem ser informados")]
        RejeicaoGruposTransportadorVeiculoTransporteEReboqueNaoDevemSerInformados = 868,

        [Rejeicao, Description("Rejeição: Valor do troco incorreto")]
        RejeicaoValorDoTrocoIncorreto = 869,

        [Rejeicao, Description("Rejeição: Data de validade incompatível com data de fabricação.")]
        RejeicaoDataValidadeIncompativelComDataFabricacao = 870,

        [Rejeicao, Description("Rejeição: O campo Meio de Pagamento deve ser preenchido com a opção Sem Pagamento")]
        RejeicaoOCampoMeioDePagamentoDeveSerPreenchidoComAOpcaoSemPagamento = 871,

        [Rejeicao, Description("Rejeição: A SEFAZ do destinatário não permite Contribuinte Isento de Inscrição Estadual em operações internas")]
        RejeicaoASefazDoDestinatarioNaoPermiteContribuinteIsentoDeInscricaoEstadualEmOperacoesInternas = 872,

        [Rejeicao, Description("Rejeição: Operação com medicamentos e não informado os campos de rastreabilidade [nItem:nnn]")]
        RejeicaoOperacaoComMedicamentosENaoInformadoOsCamposDeRastreabilidadeNitemNnn = 873,

        /// <summary>
        /// 874 and 875 reject an invalid FCP or FCP ST percentage, and 880 and 881 reject a zero
        /// one.
        /// </summary>
        [Rejeicao, Description("Rejeição: Percentual de FCP inválido [nItem: nnn]")]
        RejeicaoPercentualDeFcpInvalidoNitemNnn = 874,

        [Rejeicao, Description("Rejeição: Percentual de FCPST inválido [nItem: nnn]")]
        RejeicaoPercentualDeFcpstInvalidoNitemNnn = 875,

        [Rejeicao, Description("Rejeição: Operação interestadual para Consumidor Final e valor do FCP informado em campo diferente de vFCPUFDest (id:NA13) [nItem:nnn]")]
        RejeicaoOperacaoInterestadualParaConsumidorFinalEValorDoFcpInformadoEmCampoDiferenteDeVfcpufdestIdNa13NitemNnn = 876,

        [Rejeicao, Description("Rejeição: Data de fabricação maior que a data de processamento [nItem:nnn]")]
        RejeicaoDataDeFabricacaoMaiorQueADataDeProcessamentoNitemNnn = 877,

        [Rejeicao, Description("Rejeição: Informado item “Produzido em Escala NÃO Relevante” e não informado CNPJ do Fabricante [nItem:nnn]")]
        RejeicaoInformadoItemProduzidoEmEscalaNaoRelevanteENaoInformadoCnpjDoFabricanteNitemNnn = 879,

        [Rejeicao, Description("Rejeição: Percentual de FCP igual a zero [nItem: nnn]")]
        RejeicaoPercentualDeFcpIgualAZeroNitemNnn = 880,

        [Rejeicao, Description("Rejeição: Percentual de FCP ST igual a zero [nItem: nnn]")]
        RejeicaoPercentualDeFcpStIgualAZeroNitemNnn = 881,

        /// <summary>
        /// 882 to 896 are the GTIN block, split between the commercial GTIN (cEAN) and the
        /// taxable-unit GTIN (cEANTrib). For example, 891 and 895 are the same NCM check applied to
        /// each.
        /// </summary>
        [Rejeicao, Description("Rejeição: GTIN (cEAN) com prefixo inválido [nItem:999]")]
        RejeicaoGtinCeanComPrefixoInvalidoNitem999 = 882,

        [Rejeicao, Description("Rejeição: GTIN (cEAN) sem informação [nItem:999]")]
        RejeicaoGtinCeanSemInformacaoNitem999 = 883,

        [Rejeicao, Description("Rejeição: GTIN da unidade tributável (cEANTrib) com prefixo inválido [nItem:999]")]
        RejeicaoGtinDaUnidadeTributavelCeantribComPrefixoInvalidoNitem999 = 884,

        [Rejeicao, Description("Rejeição: GTIN informado, mas não informado o GTIN da unidade tributável [nItem:999]")]
        RejeicaoGtinInformadoMasNaoInformadoOGtinDaUnidadeTributavelNitem999 = 885,

        [Rejeicao, Description("Rejeição: GTIN da unidade tributável informado, mas não informado o GTIN [nItem:999]")]
        RejeicaoGtinDaUnidadeTributavelInformadoMasNaoInformadoOGtinNitem999 = 886,

        [Rejeicao, Description("Rejeição: Informado GTIN de agrupamento de produtos homogêneos (GTIN-14) no GTIN da unidade tributável [nItem:999]")]
        RejeicaoInformadoGtinDeAgrupamentoDeProdutosHomogeneosGtin14NoGtinDaUnidadeTributavelNitem999 = 887,

        [Rejeicao, Description("Rejeição: GTIN da unidade tributável (cEANTrib) sem informação [nItem:999]")]
        RejeicaoGtinDaUnidadeTributavelCeantribSemInformacaoNitem999 = 888,

        [Rejeicao, Description("Rejeição: Obrigatória a informação do GTIN para o produto [nItem:999]")]
        RejeicaoObrigatoriaAInformacaoDoGtinParaOProdutoNitem999 = 889,

        [Rejeicao, Description("Rejeição: GTIN inexistente no Cadastro Centralizado de GTIN (CCG) [nItem:999]")]
        RejeicaoGtinInexistenteNoCadastroCentralizadoDeGtinCcgNitem999 = 890,

        /// <summary>
        /// The digit runs in the bracket are placeholder text in the description and are copied
        /// into the name unchanged.
        /// </summary>
        [Rejeicao, Description("Rejeição: GTIN incompatível com a NCM [nItem:999; NCM esperada: 99999999]")]
        RejeicaoGtinIncompativelComANcmNitem999NcmEsperada99999999 = 891,

        [Rejeicao, Description("Rejeição: GTIN incompatível com CEST [nItem:999; CEST esperado: 9999999]")]
        RejeicaoGtinIncompativelComCestNitem999CestEsperado9999999 = 892,

        [Rejeicao, Description("Rejeição: GTIN da unidade tributável diverge do GTIN Contido cadastrado no CCG [nItem:999; GTIN Contido esperado: 99999999999999]")]
        RejeicaoGtinDaUnidadeTributavelDivergeDoGtinContidoCadastradoNoCcgNitem999GtinContidoEsperado99999999999999 = 893,

        [Rejeicao, Description("Rejeição: GTIN da unidade tributável inexistente no Cadastro Centralizado de GTIN (CCG) [nItem:999]")]
        RejeicaoGtinDaUnidadeTributavelInexistenteNoCadastroCentralizadoDeGtinCcgNitem999 = 894,

        [Rejeicao, Description("Rejeição: GTIN da unidade tributável incompatível com a NCM [nItem:999; NCM esperada: 99999999]")]
        RejeicaoGtinDaUnidadeTributavelIncompativelComANcmNitem999NcmEsperada99999999 = 895,

        [Rejeicao, Description("Rejeição: GTIN da unidade tributável incompatível com CEST [nItem:999; CEST esperado: 9999999]")]
        RejeicaoGtinDaUnidadeTributavelIncompativelComCestNitem999CestEsperado9999999 = 896,

        /// <summary>
        /// 897 to 902 validate the invoice (fatura) against the document total, installment dates
        /// and discount.
        /// </summary>
        [Rejeicao, Description("Rejeição: Valor Fatura maior que Valor Total da NF-e")]
        RejeicaoValorFaturaMaiorQueValorTotalDaNfE = 897,

        [Rejeicao, Description("Rejeição: Data de vencimento da parcela não informada ou menor que Data de Autorização")]
        RejeicaoDataDeVencimentoDaParcelaNaoInformadaOuMenorQueDataDeAutorizacao = 898,

        [Rejeicao, Description("Rejeição: Informado incorretamente o campo meio de pagamento")]
        RejeicaoInformadoIncorretamenteOCampoMeioDePagamento = 899,

        [Rejeicao, Description("Rejeição: Data de vencimento da parcela não informada ou menor que Data de Emissão")]
        RejeicaoDataDeVencimentoDaParcelaNaoInformadaOuMenorQueDataDeEmissao = 900,

        [Rejeicao, Description("Rejeição: Valor do Desconto da Fatura maior que o Valor Original da Fatura")]
        RejeicaoValorDoDescontoDaFaturaMaiorQueOValorOriginalDaFatura = 901,

        [Rejeicao, Description("Rejeição: Valor Liquido da Fatura difere do Valor Original menos o Valor do Desconto")]
        RejeicaoValorLiquidoDaFaturaDifereDoValorOriginalMenosOValorDoDesconto = 902,

        /// <summary>
        /// The quoted "100" inside the description is part of the message text and is kept as 100
        /// in the name; it is unrelated to the member Autorizado, whose value is 100.
        /// </summary>
        [Rejeicao, Description("Rejeição: Versão informada no QR-Code (“100”) não é mais válida para a data de emissão")]
        RejeicaoVersaoInformadaNoQrCode100NaoEMaisValidaParaADataDeEmissao = 903,

        [Rejeicao, Description("Rejeição: Informado indevidamente campo valor de pagamento")]
        RejeicaoInformadoIndevidamenteCampoValorDePagamento = 904,

        [Rejeicao, Description("Rejeição: Campos do grupo fatura não informados")]
        RejeicaoCamposDoGrupoFaturaNaoInformados = 905,

        [Rejeicao, Description("Rejeição: Grupo de combustível não pode ter o índice de mistura do Biodiesel")]
        RejeicaoGrupoDeCombustivelNaoPodeTerOIndiceDeMisturaDoBiodiesel = 907,

        /// <summary>
        /// The trailing words "Artigo no Link" in this description and in 922 to 928 are copied
        /// into each name.
        /// </summary>
        [Rejeicao, Description("Rejeição: Obrigatório o preenchimento do índice de mistura do Biodiesel Artigo no Link")]
        RejeicaoObrigatorioOPreenchimentoDoIndiceDeMisturaDoBiodieselArtigoNoLink = 908,

        [Rejeicao, Description("Rejeição: Contranota de Produtor só pode referenciar NF-e ou NF de Produtor Modelo 4 Artigo no Link")]
        RejeicaoContranotaDeProdutorSoPodeReferenciarNfEOuNfDeProdutorModelo4ArtigoNoLink = 922,

        [Rejeicao, Description("Rejeição: Referenciado documento de operação interna em operação interestadual ou com o exterior Artigo no Link")]
        RejeicaoReferenciadoDocumentoDeOperacaoInternaEmOperacaoInterestadualOuComOExteriorArtigoNoLink = 923,

        [Rejeicao, Description("Rejeição: Informado Cupom Fiscal referenciado Artigo no Link")]
        RejeicaoInformadoCupomFiscalReferenciadoArtigoNoLink = 924,

        [Rejeicao, Description("Rejeição: NF-e com identificação de estrangeiro e inscrição estadual informada para destinatário Artigo no Link")]
        RejeicaoNfEComIdentificacaoDeEstrangeiroEInscricaoEstadualInformadaParaDestinatarioArtigoNoLink = 925,

        [Rejeicao, Description("Rejeição: Operação com Exterior e país de destino igual a Brasil Artigo no Link")]
        RejeicaoOperacaoComExteriorEPaisDeDestinoIgualABrasilArtigoNoLink = 926,

        [Rejeicao, Description("Rejeição: Número do item fora da ordem sequencial Artigo no Link")]
        RejeicaoNumeroDoItemForaDaOrdemSequencialArtigoNoLink = 927,

        [Rejeicao, Description("Rejeição: Informado código de benefício fiscal para CST sem benefício fiscal [nItem: nnn] Artigo no Link")]
        RejeicaoInformadoCodigoDeBeneficioFiscalParaCstSemBeneficioFiscalNitemNnnArtigoNoLink = 928,

        [Rejeicao, Description("Rejeição: Informado o CST de Diferimento sem as informações do Diferimento [nItem: nnn]")]
        RejeicaoInformadoOCstDeDiferimentoSemAsInformacoesDoDiferimentoNitemNnn = 929,

        [Rejeicao, Description("Rejeição: CST com benefício fiscal e não informado o código de benefício fiscal [nItem: nnn]")]
        RejeicaoCstComBeneficioFiscalENaoInformadoOCodigoDeBeneficioFiscalNitemNnn = 930,

        [Rejeicao, Description("Rejeição: Informado código de benefício fiscal incompatível com CST e UF [nItem: nnn]")]
        RejeicaoInformadoCodigoDeBeneficioFiscalIncompativelComCstEUfNitemNnn = 931,

        /// <summary>
        /// This description begins "Rejeição::", with two colons; the extra colon has no effect on
        /// the name, which drops punctuation.
        /// </summary>
        [Rejeicao, Description("Rejeição:: Informada modalidade de determinação da BC da ST como MVA e não informado o campo pMVAST [nItem: nnn]")]
        RejeicaoInformadaModalidadeDeDeterminacaoDaBcDaStComoMvaENaoInformadoOCampoPmvastNitemNnn = 932,

        [Rejeicao, Description("Rejeição: Informada a modalidade de determinação da BC da ST diferente de MVA e informado o campo pMVAST [nItem: nnn]")]
        RejeicaoInformadaAModalidadeDeDeterminacaoDaBcDaStDiferenteDeMvaEInformadoOCampoPmvastNitemNnn = 933,

        [Rejeicao, Description("Rejeição: Não informado valor do ICMS desonerado ou o Motivo de desoneração [nItem: nnn]")]
        RejeicaoNaoInformadoValorDoIcmsDesoneradoOuOMotivoDeDesoneracaoNitemNnn = 934,

        /// <summary>
        /// The bracketed limit uses the R$ placeholder from the text, which the name reduces to
        /// RXxxXxxXx.
        /// </summary>
        [Rejeicao, Description("Rejeição: Valor total da Base de Cálculo superior ao valor limite estabelecido [Valor Limite: R$ XXX.XXX,XX] (valor definido pela UF)")]
        RejeicaoValorTotalDaBaseDeCalculoSuperiorAoValorLimiteEstabelecidoValorLimiteRXxxXxxXxValorDefinidoPelaUf = 935,

        [Rejeicao, Description("Rejeição: Não informada vBCSTRet, pST, vICMSSubstituto e vICMSSTRet [nItem: 999]")]
        RejeicaoNaoInformadaVbcstretPstVicmssubstitutoEVicmsstretNitem999 = 938,

        [Rejeicao, Description("Rejeição: Pedido de cancelamento para NF-e com evento de averbação para exportação")]
        RejeicaoPedidoDeCancelamentoParaNfEComEventoDeAverbacaoParaExportacao = 939,

        [Rejeicao, Description("Rejeição: Pedido de cancelamento para NF-e com evento financeiro")]
        RejeicaoPedidoDeCancelamentoParaNfEComEventoFinanceiro = 940,

        [Rejeicao, Description("Rejeição: Número do Regime especial inválido")]
        RejeicaoNumeroDoRegimeEspecialInvalido = 941,

        [Rejeicao, Description("Rejeição: IE do local de retirada não cadastrada")]
        RejeicaoIeDoLocalDeRetiradaNaoCadastrada = 942,

        [Rejeicao, Description("Rejeição: IE do local de retirada não vinculada ao CNPJ")]
        RejeicaoIeDoLocalDeRetiradaNaoVinculadaAoCnpj = 943,

        [Rejeicao, Description("Rejeição: IE do local de retirada não vinculada ao CPF")]
        RejeicaoIeDoLocalDeRetiradaNaoVinculadaAoCpf = 944,

        [Rejeicao, Description("Rejeição: IE do local de entrega não cadastrada")]
        RejeicaoIeDoLocalDeEntregaNaoCadastrada = 945,

        [Rejeicao, Description("Rejeição: Informado código de benefício fiscal incorreto ou inexistente na UF [nItem: nnn]")]
        RejeicaoInformadoCodigoDeBeneficioFiscalIncorretoOuInexistenteNaUfNitemNnn = 946,

        [Rejeicao, Description("Rejeição: IE do local de entrega não vinculada ao CNPJ")]
        RejeicaoIeDoLocalDeEntregaNaoVinculadaAoCnpj = 947,

        [Rejeicao, Description("Rejeição: IE do local de entrega não vinculada ao CPF")]
        RejeicaoIeDoLocalDeEntregaNaoVinculadaAoCpf = 948,

        [Rejeicao, Description("Rejeição: Somatório dos percentuais originários para a UF do combustível diverge de 100")]
        RejeicaoSomatorioDosPercentuaisOriginariosParaAUfDoCombustivelDivergeDe100 = 958,

        /// <summary>
        /// 961 and 963 carry the "[nOcor:999]" placeholder used for payment occurrences, as do 657
        /// and 796.
        /// </summary>
        [Rejeicao, Description("Rejeição: CNPJ transacional do pagamento inválido [nOcor:999]")]
        RejeicaoCnpjTransacionalDoPagamentoInvalidoNocor999 = 961,

        [Rejeicao, Description("Rejeição: Tipo de pagamento não aceita o grupo de cartões ou boletos. [nOcor:999]")]
        RejeicaoTipoDePagamentoNaoAceitaOGrupoDeCartoesOuBoletosNocor999 = 963,

        [Rejeicao, Description("Rejeição: Valor do ICMS com retenção difere do calculado")]
        RejeicaoValorDoIcmsComRetencaoDifereDoCalculado = 964,

        [Rejeicao, Description("Rejeição: Valor do troco acima do permitido")]
        RejeicaoValorDoTrocoAcimaDoPermitido = 965,

        /// <summary>
        /// 971 covers the invalid IE for pickup and delivery in one member, while 942 to 948 split
        /// the "not registered" and "not linked" cases by location and document type.
        /// </summary>
        [Rejeicao, Description("Rejeição: IE inválida [local de retirada/entrega]")]
        RejeicaoIeInvalidaLocalDeRetiradaEntrega = 971,

        [Rejeicao, Description("Rejeição: Obrigatória as informações do responsável técnico")]
        RejeicaoObrigatoriaAsInformacoesDoResponsavelTecnico = 972,

        [Rejeicao, Description("Rejeição: CNPJ do responsável técnico inválido")]
        RejeicaoCnpjDoResponsavelTecnicoInvalido = 973,

        [Rejeicao, Description("Rejeição: CNPJ do responsável técnico diverge do cadastrado")]
        RejeicaoCnpjDoResponsavelTecnicoDivergeDoCadastrado = 974,

        /// <summary>
        /// 972 to 975 concern the technical-responsible information; 975 is the last specific code
        /// before the catch-all.
        /// </summary>
        [Rejeicao, Description("Rejeição: Obrigatória a informação do identificador do CSRT e do hash do CSRT")]
        RejeicaoObrigatoriaInformacaoIdentificadorCsrtEHashCsrt = 975,

        /// <summary>
        /// Highest value in the enum and the last member declared. Its text is the generic
        /// uncatalogued error, and it carries the Rejeicao marker like the rest of the region.
        /// </summary>
        [Rejeicao, Description("Rejeição: Erro não catalogado")]
        RejeicaoErroNaoCatalogado = 999,
        #endregion


        #endregion
    }
}
