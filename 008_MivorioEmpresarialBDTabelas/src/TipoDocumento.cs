/*
 * Maps one row of TBL_TIPO_DOCUMENTOS through LinqToDB attributes, keyed by Codigo
 * (CD_TIPODOCUMENTO) and carrying the TabelaBase audit columns. Most members are X_ columns mapped
 * to bool flags. CD_ and NR_ columns map to ints, except NR_SITUACAO_ARMAMENTO, which maps to an
 * enum, and two DS_ columns hold text. The class holds values only; whatever the flags switch on
 * or off is decided by the code that reads them.
 */
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [LinqToDB.Mapping.Table(Name = "TBL_TIPO_DOCUMENTOS")]
    public class TipoDocumento : TabelaBase
    {
        /// <summary>
        /// Codigo is the only primary-key column, and CodigoEmpresa further down is an ordinary
        /// column, so a single Codigo value identifies a row regardless of company.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_TIPODOCUMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_OPERACAO")]
        public int CodigoOperacao { get; set; }
        [LinqToDB.Mapping.Column(Name = "DS_TIPODOCUMENTO")]
        public string DescricaoDocumento { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_ATIVO")]
        public bool Ativo { get; set; }
        /// <summary>
        /// CodigoCme is int?, so it can be null. CodigoCmeTransferencia and
        /// CodigoCmeCupomReferenciado below are plain ints and hold 0 when left unset on a new
        /// object.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CME")]
        public int? CodigoCme { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_CREDITO_CIAP")]
        public bool CreditoCiap { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_GERA_FIN_CP")]
        public bool GeraFinanceiroCp { get; set; }
        /// <summary>
        /// GeraFinanceiroCp and GeraFinanceiroCr are independent columns, so a type can have both,
        /// either or neither set; nothing here makes them exclusive.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_GERA_FIN_CR")]
        public bool GeraFinanceiroCr { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_GERA_DEBITO_ENTREGA")]
        public bool GeraDebitoEntrega { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_TRANSFERENCIA")]
        public bool Transferencia { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_CUPOM_REFERENCIADO")]
        public bool CupomReferenciado { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_CREDITO_ICMS")]
        public bool CreditoIcms { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_OPERACAO_COM_FISCAL")]
        public int CodigoOperacaoFiscal { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_SIMPLES_REMESSA")]
        public bool SimplesRemessa { get; set; }
        /// <summary>
        /// NumeroValorUnitario is stored as an int, so it carries whole numbers only.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_VALOR_UNITARIO")]
        public int NumeroValorUnitario { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_BUSCA_CST_MATERIAL")]
        public bool BuscaCstMaterial { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_CREDITO_IPI")]
        public bool CreditoIpi { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_NOTA_IMPORTACAO")]
        public bool NotaImportacao { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_ALTERAR_VALOR_TOTAL_ITEM")]
        public bool AlterarValorTotalItem { get; set; }
        /// <summary>
        /// CodigoCarteira and CodigoFormaPagamento are nullable, so a type may leave them empty.
        /// The BuscarCarteiraEntidade and BuscarFormaPagamentoEntidade flags further down are
        /// separate columns, and this class does not tie them to these codes.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_FORMA_PAGAMENTO")]
        public int? CodigoFormaPagamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_NOTA_EXPORTACAO")]
        public bool NotaExportacao { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_ESTOQUE_FUTURO")]
        public bool EstoqueFuturo { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_TIPO_DEVOLUCAO")]
        public int CodigoTipoDevolucao { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CME_TRANSFERENCIA")]
        public int CodigoCmeTransferencia { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_CONTRA_NOTA_PRODUTOR")]
        public bool ContraNotaProdutor { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// CodigoTipoDocumentoDuplicado is a plain int column; no association from it to another
        /// TipoDocumento row is declared.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_TIPODOCUMENTO_DUPLICADO")]
        public int CodigoTipoDocumentoDuplicado { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_CME_CUPOM_REFERENCIADO")]
        public int CodigoCmeCupomReferenciado { get; set; }
        /// <summary>
        /// DescricaoRegraObservacaoDevolucao is a string and, like the other string members here,
        /// is null on a new object until it is assigned.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "DS_REGRA_OBSERVACAO_DEVOLUCAO")]
        public string DescricaoRegraObservacaoDevolucao { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_BLOQUEAR_EDICAO_DADOS")]
        public bool BloquearEdicaoDados { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_EXIBIR_CONFERENCIA_ENTREGA")]
        public bool ExibirConferenciaEntrega { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_CONFERENCIA_PRODUTO")]
        public bool ConferenciaProduto { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_UTILIZA_GRADE_TRIBUTARIA")]
        public bool UtilizaGradeTributaria { get; set; }
        /// <summary>
        /// CodigoSeriaNota maps CD_SERIE_NF as a plain int, and no association is declared for it.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "CD_SERIE_NF")]
        public int CodigoSeriaNota { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_VERIFICAR_DOCUMENTO_REFERENCIADO")]
        public bool VerificarDocumentoReferenciado { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_BUSCAR_FORMA_PAGAMENTO_ENTIDADE")]
        public bool BuscarFormaPagamentoEntidade { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_BUSCAR_CARTEIRA_ENTIDADE")]
        public bool BuscarCarteiraEntidade { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_VALOR_UNITARIO_RATEIO")]
        public bool ValorUnitarioRateio { get; set; }
        /// <summary>
        /// UtilizaGradeTributaria and UtilizarGradeTributariaTransferenciaEntrada are two distinct
        /// columns and are set independently.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "X_UTILIZAR_GRADE_TRIBUTARIA_TRANSFERENCIA_ENTRADA")]
        public bool UtilizarGradeTributariaTransferenciaEntrada { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_ATUALIZA_DATA_ULTIMA_COMPRA")]
        public bool AtualizaDataUltimaCompra { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_ZERAR_FRETE_DOCUMENTO_ORIGEM")]
        public bool ZerarFreteDocumentoOrigem { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_MENSAGEM")]
        public int CodigoMensagem { get; set; }
        /// <summary>
        /// NumeroFinalidadeNota, NumeroTipoEntregaFutura, NumeroFormaEmissao and
        /// NumeroFinalidadeNFCom are non-nullable ints, so a new object holds 0 in each until a
        /// value is set.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_FINALIDADE_NFE")]
        public int NumeroFinalidadeNota { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_SOMA_FRETE_ADIANTAMENTO")]
        public bool SomarFreteAdiantamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_UTILIZA_ABREVIATURA_UNIDADE_CONVERSAO")]
        public bool UtilizaAbreveaturaUnidadeConversao { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_OBRIGATORIO_INSERIR_MOTIVO_DEVOLUCAO")]
        public bool ObrigatorioInserirMotivoDevolucao { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_TIPO_ENTREGA_FUTURA")]
        public int NumeroTipoEntregaFutura { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_ATUALIZA_FICHA_TECNICA")]
        public bool AtualizaFichaTecnica { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_TRANSFERENCIA_COMPRA_PROPRIA_FILIAL")]
        public bool TransferenciaCompraPropriaFilial { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_FORMA_EMISSAO")]
        public int NumeroFormaEmissao { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_GERA_DIFAL")]
        public bool GeraDifal { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_IMPORTAR_OBS_DOCUMENTOS_DEVOLVIDOS")]
        public bool ImportarObsDocumentosDevolvidos { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_SELO_IPI")]
        public bool SeloIpi { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_NOTA_USO_CONSUMO")]
        public bool NotaUsoConsumo { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_EXIBIR_PAINEL_GERENCIAL")]
        public bool ExibirPainelGerencial { get; set; }
        [LinqToDB.Mapping.Column(Name = "X_NOTA_COMPRA")]
        public bool NotaCompra { get; set; }
        /// <summary>
        /// NumeroSituacaoArmamento is typed as ESituacaoArmamento, so LinqToDB converts between the
        /// NR_SITUACAO_ARMAMENTO value and the enum when reading and writing. Code compares it with
        /// enum members rather than with raw numbers.
        /// </summary>
        [LinqToDB.Mapping.Column(Name = "NR_SITUACAO_ARMAMENTO")]
        public ESituacaoArmamento NumeroSituacaoArmamento { get; set; }
        [LinqToDB.Mapping.Column(Name = "NR_FINALIDADE_NFCOM")]
        public int NumeroFinalidadeNFCom { get; set; }
    }
}
