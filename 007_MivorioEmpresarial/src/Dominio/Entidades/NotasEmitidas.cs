/*
 * Maps one row of the TBL_NOTAS_EMITIDAS table to a plain object for LINQ to SQL, with one
 * auto-property per column and no logic of its own. A DataContext reads these attributes to build
 * queries, to fill instances when rows are materialized, and to write inserts and updates from the
 * property values. The type declares no associations, so every reference to another table is held
 * only as a raw code value, and any join must be written in the query. Nothing in the class
 * validates, derives or keeps in step any of its values, so callers own every rule that links one
 * column to another.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// Only the table name is given, so it is emitted unqualified in the generated SQL. Because the
    /// class is not partial and raises no change notifications, the DataContext tracks edits by
    /// keeping a copy of each loaded instance's original values and comparing them at
    /// SubmitChanges.
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS")]
    public class NotasEmitidas
    {
        /// <summary>
        /// This is the only key column, so it alone decides object identity within a DataContext:
        /// loading the same CD_NOTA twice yields the same instance, and updates and deletes find
        /// the row by it. No IsDbGenerated is set, so on insert the value in this property is sent
        /// as is, and a new instance left at zero is inserted with key 0. Since no column sets
        /// UpdateCheck, the default check applies to all of them: an update also compares the
        /// originally loaded values and raises ChangeConflictException if another writer changed
        /// the row first.
        /// </summary>
        [Column(Name = "CD_NOTA", IsPrimaryKey = true)]
        public Int32 cdNota { get; set; }

        /// <summary>
        /// Non-nullable Int32 columns such as this one must never hold NULL in the table.
        /// Materializing a row whose value is NULL into a plain Int32 throws. In the other
        /// direction, an unset property on a new instance is written as 0, not as NULL.
        /// </summary>
        [Column(Name = "CD_TIPODOCUMENTO")]
        public Int32 cdTipodocumento { get; set; }

        [Column(Name = "CD_FILIAL")]
        public Int32 cdFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public Int32 cdEmpresa { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public Int32 cdEntidade { get; set; }

        /// <summary>
        /// Codes declared Int32? accept NULL in both directions. Reading a NULL gives a null
        /// property, and a null property is written back as NULL, so callers must check HasValue
        /// before using the code.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR")]
        public Int32? cdTransportador { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public Int32 cdCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public Int32 cdFormaPagamento { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public Int32? cdVendedor { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 cdUsuarioat { get; set; }

        [Column(Name = "CD_STATUS")]
        public Int32 cdStatus { get; set; }

        [Column(Name = "CD_STATUS_NFE")]
        public Int32 cdStatusNfe { get; set; }

        [Column(Name = "CD_STATUS_NFE_RETORNO")]
        public Int32? cdStatusNfeRetorno { get; set; }

        [Column(Name = "CD_FRETE")]
        public Int32 cdFrete { get; set; }

        [Column(Name = "CD_NOTA_FATURAMENTO_IMPORTADA")]
        public Int32? cdNotaFaturamentoImportada { get; set; }

        /// <summary>
        /// String columns carry no length or nullability rule here. A null property is stored as
        /// NULL, and any length limit is enforced only by the database when the insert or update
        /// runs.
        /// </summary>
        [Column(Name = "DS_STATUS_RETORNO_NFE")]
        public String dsStatusRetornoNfe { get; set; }

        [Column(Name = "DS_DIGEST_VALUE_NFE")]
        public String dsDigestValueNfe { get; set; }

        /// <summary>
        /// Non-nullable DateTime columns are always sent on insert. A new instance whose date was
        /// never assigned sends DateTime.MinValue, and the database column may reject that value
        /// depending on its type.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime dtLancamento { get; set; }

        [Column(Name = "DT_GERACAO_NSU")]
        public DateTime? dtGeracaoNsu { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "DT_SAIDA")]
        public DateTime? dtSaida { get; set; }

        /// <summary>
        /// This column is kept as its own nullable DateTime beside dtSaida. The class neither
        /// merges nor compares the two, so how a date part and a time part are split between them
        /// is up to the callers that set them.
        /// </summary>
        [Column(Name = "HR_SAIDA")]
        public DateTime? hrSaida { get; set; }

        [Column(Name = "DS_ESPECIE")]
        public String dsEspecie { get; set; }

        [Column(Name = "DS_MARCA")]
        public String dsMarca { get; set; }

        [Column(Name = "DS_OBS")]
        public String dsObs { get; set; }

        /// <summary>
        /// Byte arrays are mapped directly rather than through deferred storage. The whole content
        /// of this column, and of IM_XML and IM_XML_CANCELAMENTO, is therefore read every time a
        /// row is materialized. Projecting only the needed columns avoids that cost in list
        /// queries.
        /// </summary>
        [Column(Name = "IM_CODIGO_BARRAS")]
        public Byte[] imCodigoBarras { get; set; }

        [Column(Name = "NR_NSU")]
        public Int32? nrNsu { get; set; }

        [Column(Name = "NR_ANTT")]
        public Int32? nrAntt { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public Int32? nrDocumento { get; set; }

        [Column(Name = "NR_COMPOE_CHAVE_NFE")]
        public String nrCompoeChaveNfe { get; set; }

        [Column(Name = "NR_LOTE_NFE")]
        public String nrLoteNfe { get; set; }

        [Column(Name = "NR_RECIBO_NFE")]
        public String nrReciboNfe { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public String nrChaveNfe { get; set; }

        [Column(Name = "NR_PROTOCOLO_NFE")]
        public String nrProtocoloNfe { get; set; }

        [Column(Name = "NR_ORDCOMPRA")]
        public Int32? nrOrdcompra { get; set; }

        [Column(Name = "NR_PARCELAS")]
        public Int32 nrParcelas { get; set; }

        [Column(Name = "NR_ITENS")]
        public Int32? nrItens { get; set; }

        [Column(Name = "NR_PLACA")]
        public String nrPlaca { get; set; }

        /// <summary>
        /// This is the only Single column, so its values pass through 32-bit binary floating point.
        /// A quantity such as 0.1 is not held exactly here, unlike the Decimal columns that follow.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public Single nrQuantidade { get; set; }

        /// <summary>
        /// Weights and amounts use Decimal, which keeps base-ten fractions such as 0.1 exact in
        /// memory. Sums built from these properties therefore do not pick up binary rounding error.
        /// </summary>
        [Column(Name = "NR_PESO_BRUTO")]
        public Decimal nrPesoBruto { get; set; }

        [Column(Name = "NR_PESO_LIQUIDO")]
        public Decimal nrPesoLiquido { get; set; }

        [Column(Name = "VL_FRETE")]
        public Decimal vlFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public Decimal vlSeguro { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public Decimal vlOutras { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public Decimal vlDesconto { get; set; }

        [Column(Name = "VL_DESCONTO_ITENS")]
        public Decimal vlDescontoItens { get; set; }

        [Column(Name = "VL_PRODUTOS")]
        public Decimal vlProdutos { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public Decimal vlBaseIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public Decimal vlBaseIcmsSubst { get; set; }

        [Column(Name = "VL_ICMS")]
        public Decimal vlIcms { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public Decimal vlIcmsSubst { get; set; }

        [Column(Name = "VL_ICMS_ZONA_FRANCA")]
        public Decimal vlIcmsZonaFranca { get; set; }

        [Column(Name = "VL_IPI")]
        public Decimal vlIpi { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public Decimal vlServicos { get; set; }

        [Column(Name = "VL_ISS")]
        public Decimal vlIss { get; set; }

        /// <summary>
        /// The total is stored exactly as assigned. Nothing here adds or subtracts the other amount
        /// columns to produce it, so code that changes any of them must recompute and set this
        /// value itself before submitting.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public Decimal vlTotal { get; set; }

        [Column(Name = "VL_FRETE_FOB")]
        public Decimal vlFreteFob { get; set; }

        [Column(Name = "AL_FRETE_FOB")]
        public Decimal alFreteFob { get; set; }

        [Column(Name = "VL_ICMS_FRETE_FOB")]
        public Decimal vlIcmsFreteFob { get; set; }

        [Column(Name = "VL_IRRF")]
        public Decimal vlIrrf { get; set; }

        [Column(Name = "CD_VEICULO")]
        public Int32? cdVeiculo { get; set; }

        [Column(Name = "VL_FUNRURAL")]
        public Decimal vlFunrural { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public Decimal vlBaseIpi { get; set; }

        [Column(Name = "VL_BASE_FUNRURAL")]
        public Decimal vlBaseFunrural { get; set; }

        [Column(Name = "VL_BASE_II")]
        public Decimal vlBaseIi { get; set; }

        [Column(Name = "VL_II")]
        public Decimal vlIi { get; set; }

        [Column(Name = "NR_FINALIDADE_NFE")]
        public Int32 nrFinalidadeNfe { get; set; }

        [Column(Name = "NR_TIPO_NFE")]
        public Int32 nrTipoNfe { get; set; }

        [Column(Name = "VL_FRETEAP")]
        public Decimal vlFreteap { get; set; }

        [Column(Name = "IM_XML")]
        public Byte[] imXml { get; set; }

        [Column(Name = "DT_PROTOCOLO_NFE")]
        public DateTime? dtProtocoloNfe { get; set; }

        [Column(Name = "NR_AMBIENTE_NFE")]
        public Int32? nrAmbienteNfe { get; set; }

        [Column(Name = "DS_VERSAO_NFE")]
        public String dsVersaoNfe { get; set; }

        [Column(Name = "CD_USUARIO_AUTORIZOU_CREDITO")]
        public Int32? cdUsuarioAutorizouCredito { get; set; }

        [Column(Name = "CD_CEREAIS")]
        public Int32? cdCereais { get; set; }

        [Column(Name = "VL_PRE_EMPREGO")]
        public Decimal vlPreEmprego { get; set; }

        [Column(Name = "CD_RECEITUARIO")]
        public Int32? cdReceituario { get; set; }

        [Column(Name = "NR_RECEITA_AGRONOMICA")]
        public Int32? nrReceitaAgronomica { get; set; }

        [Column(Name = "VL_PIS")]
        public Decimal vlPis { get; set; }

        [Column(Name = "VL_COFINS")]
        public Decimal vlCofins { get; set; }

        [Column(Name = "CD_NOTA_ENTRADA_IMPORTADA")]
        public Int32? cdNotaEntradaImportada { get; set; }

        [Column(Name = "VL_ROYALTIE")]
        public Decimal vlRoyaltie { get; set; }

        [Column(Name = "IM_XML_CANCELAMENTO")]
        public Byte[] imXmlCancelamento { get; set; }

        [Column(Name = "CD_SINTEGRA")]
        public Int32 cdSintegra { get; set; }

        [Column(Name = "CD_SERIE_NF")]
        public Int32? cdSerieNf { get; set; }

        [Column(Name = "DS_LACRES")]
        public String dsLacres { get; set; }

        [Column(Name = "CD_TRANSPORTADOR_REDESPACHO")]
        public Int32? cdTransportadorRedespacho { get; set; }

        [Column(Name = "NR_PESO_DESTINO")]
        public Decimal nrPesoDestino { get; set; }

        [Column(Name = "DS_MOTIVO_CANCELAMENTO")]
        public String dsMotivoCancelamento { get; set; }

        [Column(Name = "NR_IE_ST")]
        public String nrIeSt { get; set; }

        /// <summary>
        /// This is the only 64-bit column in the class. A value read into this property can exceed
        /// Int32 range, so callers must not narrow it.
        /// </summary>
        [Column(Name = "CD_CHAVE_MIVORIO_TRIBUTARIO")]
        public Int64? cdChaveMivorioTributario { get; set; }

        [Column(Name = "CD_STATUS_INTEGRACAO_MIVORIO")]
        public Int32 cdStatusIntegracaoMivorio { get; set; }

        /// <summary>
        /// Non-nullable Boolean flags fail on a NULL read in the same way as the Int32 columns. A
        /// new instance writes false unless the flag is set.
        /// </summary>
        [Column(Name = "X_GRAVOU_XML_FTP")]
        public Boolean xGravouXmlFtp { get; set; }

        [Column(Name = "CD_NOTA_FATURAMENTO_VENDA_ORDEM")]
        public Int32? cdNotaFaturamentoVendaOrdem { get; set; }

        [Column(Name = "DS_UF_EMBARQUE_EXPORTACAO")]
        public String dsUfEmbarqueExportacao { get; set; }

        [Column(Name = "DS_LOCAL_EMBARQUE_EXPORTACAO")]
        public String dsLocalEmbarqueExportacao { get; set; }

        [Column(Name = "X_ESTOQUE_FUTURO")]
        public Boolean xEstoqueFuturo { get; set; }

        [Column(Name = "CD_NOTA_IMPORTADA")]
        public Int32? cdNotaImportada { get; set; }

        [Column(Name = "NR_PROTOCOLO_NFE_CANCELAMENTO")]
        public String nrProtocoloNfeCancelamento { get; set; }

        [Column(Name = "DT_PROTOCOLO_NFE_CANCELAMENTO")]
        public DateTime? dtProtocoloNfeCancelamento { get; set; }

        [Column(Name = "DS_VERSAO_NFE_CANCELAMENTO")]
        public String dsVersaoNfeCancelamento { get; set; }

        [Column(Name = "DS_NUMERACAO_VOLUMES")]
        public String dsNumeracaoVolumes { get; set; }

        [Column(Name = "CD_MENSAGEM")]
        public Int32? cdMensagem { get; set; }

        [Column(Name = "NR_ORDEM_CARREGAMENTO")]
        public String nrOrdemCarregamento { get; set; }

        [Column(Name = "NR_ORDEM_COMPRA")]
        public String nrOrdemCompra { get; set; }

        [Column(Name = "VL_ICMS_TOTAL_NF")]
        public Decimal vlIcmsTotalNf { get; set; }

        [Column(Name = "VL_II_TOTAL_NF")]
        public Decimal vlIiTotalNf { get; set; }

        [Column(Name = "CD_TOMADOR_FRETE")]
        public Int32? cdTomadorFrete { get; set; }

        [Column(Name = "CD_SOLICITACAO")]
        public Int32? cdSolicitacao { get; set; }

        [Column(Name = "X_NOTA_FISCAL_IMPRESSA")]
        public Boolean xNotaFiscalImpressa { get; set; }

        [Column(Name = "X_CONFERIDO")]
        public Boolean xConferido { get; set; }

        [Column(Name = "CD_STATUS_NFE_RETORNO_EVENTO_CANCELAMENTO")]
        public Int32? cdStatusNfeRetornoEventoCancelamento { get; set; }

        [Column(Name = "CD_ORDEM_SERVICO")]
        public Int32? cdOrdemServico { get; set; }

        [Column(Name = "CD_OBRA")]
        public Int32? cdObra { get; set; }

        [Column(Name = "CD_ORCAMENTO")]
        public Int32? cdOrcamento { get; set; }

        [Column(Name = "CD_ORIGEM_DADOS")]
        public Int32? cdOrigemDados { get; set; }

        /// <summary>
        /// Like every column here, these two are plain values with no behavior. Whatever they
        /// record between writers holds only if callers read and set them before SubmitChanges.
        /// </summary>
        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public Int32? nrRegistroBloqueadoEdicao { get; set; }

        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public Int32? cdUsuarioEditandoRegistro { get; set; }

        [Column(Name = "CD_ORDEM_SERVICO_ENTRADA")]
        public Int32? cdOrdemServicoEntrada { get; set; }

        [Column(Name = "VL_PIS_TOTAL_NF")]
        public Decimal vlPisTotalNf { get; set; }

        [Column(Name = "VL_COFINS_TOTAL_NF")]
        public Decimal vlCofinsTotalNf { get; set; }

        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF")]
        public Decimal nrAliquotaTributosNf { get; set; }

        [Column(Name = "VL_TRIBUTOS_NF")]
        public Decimal vlTributosNf { get; set; }

        [Column(Name = "CD_ESTADO_CONSUMO_MATERIAL")]
        public Int32? cdEstadoConsumoMaterial { get; set; }

        [Column(Name = "CD_USUARIO_CONFIRMOU_ENTREGA")]
        public Int32? cdUsuarioConfirmouEntrega { get; set; }

        [Column(Name = "DT_CONFIRMOU_ENTREGA")]
        public DateTime? dtConfirmouEntrega { get; set; }

        [Column(Name = "CD_USUARIO_CONFIRMOU_IMPRESSAO")]
        public Int32? cdUsuarioConfirmouImpressao { get; set; }

        [Column(Name = "DT_CONFIRMOU_IMPRESSAO")]
        public DateTime? dtConfirmouImpressao { get; set; }

        [Column(Name = "VL_IMPOSTO_RETIDO_PRODUTOS")]
        public Decimal vlImpostoRetidoProdutos { get; set; }

        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public Int32? cdLancamentoOrigem { get; set; }

        [Column(Name = "CD_PEDIDO")]
        public Int32? cdPedido { get; set; }

        [Column(Name = "HR_CONFIRMOU_ENTREGA")]
        public DateTime? hrConfirmouEntrega { get; set; }

        [Column(Name = "HR_CONFIRMOU_IMPRESSAO")]
        public DateTime? hrConfirmouImpressao { get; set; }

        [Column(Name = "VL_OUTRAS_ADICAO")]
        public Decimal vlOutrasAdicao { get; set; }

        [Column(Name = "DT_DISTRATO")]
        public DateTime? dtDistrato { get; set; }

        [Column(Name = "VL_TOTAL_ADICIONAL_RATEAR")]
        public Decimal vlTotalAdicionalRatear { get; set; }

        [Column(Name = "CD_ENTIDADE_AUTORIZADA")]
        public Int32? cdEntidadeAutorizada { get; set; }

        [Column(Name = "NR_ITEM_ENDERECO_ENTREGA_OUTRAS_NF")]
        public Int32 nrItemEnderecoEntregaOutrasNf { get; set; }

        [Column(Name = "VL_ICMS_DESONERADO")]
        public Decimal vlIcmsDesonerado { get; set; }

        [Column(Name = "DT_HORA_LCTO")]
        public DateTime? dtHoraLcto { get; set; }

        [Column(Name = "VL_ICMS_TOTAL_FCP_UF_DEST")]
        public Decimal vlIcmsTotalFcpUfDest { get; set; }

        [Column(Name = "VL_ICMS_TOTAL_UF_DEST")]
        public Decimal vlIcmsTotalUfDest { get; set; }

        [Column(Name = "VL_ICMS_TOTAL_UF_REMET")]
        public Decimal vlIcmsTotalUfRemet { get; set; }

        [Column(Name = "NR_IND_PRES")]
        public Int32 nrIndPres { get; set; }

        [Column(Name = "NR_DESTINO_OPERACAO")]
        public Int32 nrDestinoOperacao { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public Int32? cdTabelaContabil { get; set; }

        [Column(Name = "DS_MOTIVO_DEVOLUCAO")]
        public String dsMotivoDevolucao { get; set; }

        /// <summary>
        /// The DS_MD5_ columns are plain strings. Nothing in this class computes them or checks
        /// them against cdNota, nrDocumento, nrChaveNfe, dtEmissao or the amount columns. A change
        /// to any of those leaves the stored strings unchanged unless the caller updates them too.
        /// </summary>
        [Column(Name = "DS_MD5_CD_NOTA")]
        public String dsMd5CdNota { get; set; }

        [Column(Name = "DS_MD5_NR_DOCUMENTO")]
        public String dsMd5NrDocumento { get; set; }

        [Column(Name = "DS_MD5_NR_CHAVE_NFE")]
        public String dsMd5NrChaveNfe { get; set; }

        [Column(Name = "DS_MD5_DT_EMISSAO")]
        public String dsMd5DtEmissao { get; set; }

        [Column(Name = "DS_MD5_VL_PRODUTOS")]
        public String dsMd5VlProdutos { get; set; }

        [Column(Name = "DS_MD5_VL_DESCONTO_ITENS")]
        public String dsMd5VlDescontoItens { get; set; }

        [Column(Name = "DS_MD5_VL_DESCONTO")]
        public String dsMd5VlDesconto { get; set; }

        [Column(Name = "DS_MD5_VL_TOTAL")]
        public String dsMd5VlTotal { get; set; }

        /// <summary>
        /// Unlike the other flags, this one and xArmazenouQdrive are Boolean?. A NULL in the table
        /// reads as null instead of failing, so callers must treat null separately from false.
        /// </summary>
        [Column(Name = "X_ENTREGA_FUTURA")]
        public Boolean? xEntregaFutura { get; set; }

        [Column(Name = "CD_DECLARACAO_IMPORTACAO")]
        public Int32? cdDeclaracaoImportacao { get; set; }

        [Column(Name = "X_ARMAZENOU_QDRIVE")]
        public Boolean? xArmazenouQdrive { get; set; }

        /// <summary>
        /// This is the last mapped column. A column added to the table needs a matching property
        /// with a Column attribute here, because LINQ to SQL neither reads nor writes table columns
        /// that have no mapped member.
        /// </summary>
        [Column(Name = "NR_CHAVE_FSDA")]
        public String nrChaveFsda { get; set; }
    }
}
