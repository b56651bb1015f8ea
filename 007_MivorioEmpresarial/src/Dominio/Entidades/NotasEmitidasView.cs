/*
 * Reads rows of the SEL_NOTAS_EMITIDAS source into flat objects through LINQ to SQL attribute
 * mapping, one auto-property per column. A DataContext query over this type fills every property
 * from the matching column named in its Column attribute. It does not go by the property name, so
 * the C# names may differ from the column names. The class has no methods, relationships or
 * computed members. Codes, their descriptions and stored totals all arrive in the same row. No
 * member is marked IsPrimaryKey, so LINQ to SQL cannot insert, update or delete through it, and
 * the type is usable for reads only.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// Every LINQ to SQL query over this type selects all mapped columns from this name. Renaming
    /// the source, or dropping any listed column from it, makes each query fail at execution with a
    /// SQL error, not at compile time.
    /// </summary>
    [Table(Name = "SEL_NOTAS_EMITIDAS")]
    public class NotasEmitidasView
    {
        /// <summary>
        /// No property carries IsPrimaryKey, so no identity is tracked. Two fetched rows with the
        /// same CD_NOTA become separate instances, and changing a property here is never written
        /// back.
        /// </summary>
        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        [Column(Name = "CD_TIPODOCUMENTO")]
        public int CodigoTipodocumento { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Nullability here must follow the source column. A NULL read into a non-nullable int
        /// property such as CodigoEntidade makes materialization throw, while Nullable&lt;int&gt;
        /// fields like this one simply come back with HasValue false.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR")]
        public Nullable<int> CodigoTransportador { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public Nullable<int> CodigoVendedor { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioat { get; set; }

        /// <summary>
        /// Non-nullable DateTime: a NULL in DT_EMISSAO, DT_LANCAMENTO, DT_CADASTRO or
        /// DT_ATUALIZACAO makes the row fail to load. The optional dates use
        /// Nullable&lt;DateTime&gt; instead, starting with DataGeracaoNsu.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column(Name = "DT_GERACAO_NSU")]
        public Nullable<DateTime> DataGeracaoNsu { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Held as a full DateTime rather than a TimeSpan, so code that needs only the time must
        /// take HoraSaida.Value.TimeOfDay after checking HasValue.
        /// </summary>
        [Column(Name = "HR_SAIDA")]
        public Nullable<DateTime> HoraSaida { get; set; }

        /// <summary>
        /// String columns are copied as returned. A NULL arrives as null, not as an empty string,
        /// so callers must null-check before calling Trim, Length and similar members.
        /// </summary>
        [Column(Name = "DS_ESPECIE")]
        public string DescricaoEspecie { get; set; }

        [Column(Name = "DS_MARCA")]
        public string DescricaoMarca { get; set; }

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }

        [Column(Name = "NR_NSU")]
        public Nullable<int> NumeroNsu { get; set; }

        [Column(Name = "NR_ANTT")]
        public Nullable<int> NumeroAntt { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public Nullable<int> NumeroDocumento { get; set; }

        [Column(Name = "NR_ORDCOMPRA")]
        public Nullable<int> NumeroOrdcompra { get; set; }

        [Column(Name = "NR_PARCELAS")]
        public int NumeroParcelas { get; set; }

        [Column(Name = "NR_PLACA")]
        public string NumeroPlaca { get; set; }

        /// <summary>
        /// The only single-precision field. It keeps about seven significant digits, so a quantity
        /// such as 12345.678 may read back as 12345.68, unlike the decimal weights and values that
        /// follow.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public float NumeroQuantidade { get; set; }

        /// <summary>
        /// Decimal fields keep exact base-10 values, and a NULL in any of them throws during load,
        /// just as for the non-nullable ints.
        /// </summary>
        [Column(Name = "NR_PESO_BRUTO")]
        public decimal NumeroPesoBruto { get; set; }

        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal NumeroPesoLiquido { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal ValorDescontoItens { get; set; }

        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorProdutos { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSubst { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubst { get; set; }

        [Column(Name = "VL_ICMS_ZONA_FRANCA")]
        public decimal ValorIcmsZonaFranca { get; set; }

        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        [Column(Name = "VL_ISS")]
        public decimal ValorIss { get; set; }

        [Column(Name = "VL_FRETE_FOB")]
        public decimal ValorFreteFob { get; set; }

        [Column(Name = "AL_FRETE_FOB")]
        public decimal AliquotaFreteFob { get; set; }

        [Column(Name = "VL_ICMS_FRETE_FOB")]
        public decimal ValorIcmsFreteFob { get; set; }

        /// <summary>
        /// Each description column arrives in the same row as its code, for example DS_FILIAL
        /// beside CD_FILIAL, so no second lookup is needed. Setting a Codigo property later does
        /// not refresh the matching Descricao, because both are plain auto-properties.
        /// </summary>
        [Column(Name = "DS_TIPODOCUMENTO")]
        public string DescricaoTipodocumento { get; set; }

        [Column(Name = "DS_FILIAL")]
        public string DescricaoFilial { get; set; }

        [Column(Name = "DS_EMPRESA")]
        public string DescricaoEmpresa { get; set; }

        [Column(Name = "DS_ENTIDADE")]
        public string DescricaoEntidade { get; set; }

        [Column(Name = "DS_TRANSPORTADOR")]
        public string DescricaoTransportador { get; set; }

        [Column(Name = "DS_CARTEIRA")]
        public string DescricaoCarteira { get; set; }

        /// <summary>
        /// CodigoFrete and its description DescricaoFrete are mapped far apart in the class.
        /// Property order has no effect on the mapping, since each column is matched by its Name.
        /// </summary>
        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }

        [Column(Name = "DS_VENDEDOR")]
        public string DescricaoVendedor { get; set; }

        [Column(Name = "DS_LOGIN")]
        public string DescricaoLogin { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO")]
        public string DescricaoFormaPagamento { get; set; }

        [Column(Name = "DS_LOGINAT")]
        public string DescricaoLoginat { get; set; }

        [Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }

        [Column(Name = "DS_STATUS")]
        public string DescricaoStatus { get; set; }

        [Column(Name = "NR_ITENS")]
        public Nullable<int> NumeroItens { get; set; }

        /// <summary>
        /// ValorTotal is read as stored. The class computes nothing, so it is not checked against
        /// ValorProdutos, ValorFrete, ValorDesconto or the other component values.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "DT_SAIDA")]
        public Nullable<DateTime> DataSaida { get; set; }

        [Column(Name = "CD_NOTA_FATURAMENTO_IMPORTADA")]
        public Nullable<int> CodigoNotaFaturamentoImportada { get; set; }

        /// <summary>
        /// The property name differs from the column it reads (CD_NOTA_REFERENCIADA). Searches by
        /// column name must look at the attribute, not the identifier.
        /// </summary>
        [Column(Name = "CD_NOTA_REFERENCIADA")]
        public Nullable<int> CodigoNotaReferencia { get; set; }

        [Column(Name = "DS_STATUS_RETORNO_NFE")]
        public string DescricaoStatusRetornoNfe { get; set; }

        /// <summary>
        /// Kept as a string, so any leading zeros or non-digit characters stored in the column stay
        /// as they are, which an integer type would drop or reject.
        /// </summary>
        [Column(Name = "NR_CHAVE_NFE")]
        public string NumeroChaveNfe { get; set; }

        [Column(Name = "NR_PROTOCOLO_NFE")]
        public string NumeroProtocoloNfe { get; set; }

        [Column(Name = "NR_COMPOE_CHAVE_NFE")]
        public string NumeroCompoeChaveNfe { get; set; }

        [Column(Name = "NR_LOTE_NFE")]
        public string NumeroLoteNfe { get; set; }

        [Column(Name = "NR_RECIBO_NFE")]
        public string NumeroReciboNfe { get; set; }

        [Column(Name = "VL_IRRF")]
        public decimal ValorIrrf { get; set; }

        [Column(Name = "CD_STATUS_NFE_RETORNO")]
        public Nullable<int> CodigoStatusNfeRetorno { get; set; }

        [Column(Name = "DS_STATUS_NFE_RETORNO")]
        public string DescricaoStatusNfeRetorno { get; set; }

        [Column(Name = "CD_VEICULO")]
        public Nullable<int> CodigoVeiculo { get; set; }

        [Column(Name = "DS_VEICULO")]
        public string DescricaoVeiculo { get; set; }

        [Column(Name = "NR_CPFCNPJ_ENTIDADE")]
        public string NumeroCpfcnpjEntidade { get; set; }

        [Column(Name = "DS_CIDADE_ENTIDADE")]
        public string DescricaoCidadeEntidade { get; set; }

        [Column(Name = "DS_UF_ENTIDADE")]
        public string DescricaoUfEntidade { get; set; }

        /// <summary>
        /// Only the Name in the attribute reaches SQL. Renaming this C# identifier changes no query
        /// text, but it breaks every caller that refers to the property.
        /// </summary>
        [Column(Name = "VL_FUNRURAL")]
        public decimal ValorFuNumeroural { get; set; }

        [Column(Name = "CD_OPERACAO")]
        public int CodigoOperacao { get; set; }

        [Column(Name = "NR_FINALIDADE_NFE")]
        public int NumeroFinalidadeNfe { get; set; }

        [Column(Name = "NR_TIPO_NFE")]
        public int NumeroTipoNfe { get; set; }

        [Column(Name = "VL_FRETEAP")]
        public decimal ValorFreteap { get; set; }

        [Column(Name = "DT_PROTOCOLO_NFE")]
        public Nullable<DateTime> DataProtocoloNfe { get; set; }

        [Column(Name = "NR_AMBIENTE_NFE")]
        public Nullable<int> NumeroAmbienteNfe { get; set; }

        [Column(Name = "DS_VERSAO_NFE")]
        public string DescricaoVersaoNfe { get; set; }

        [Column(Name = "DS_DIGEST_VALUE_NFE")]
        public string DescricaoDigestValueNfe { get; set; }

        [Column(Name = "CD_NOTA_ENTRADA_IMPORTADA")]
        public Nullable<int> CodigoNotaEntradaImportada { get; set; }

        [Column(Name = "DS_FRETE")]
        public string DescricaoFrete { get; set; }

        [Column(Name = "CD_CEREAIS")]
        public Nullable<int> CodigoCereais { get; set; }

        [Column(Name = "CD_SERIE_NF")]
        public Nullable<int> CodigoSerieNf { get; set; }

        [Column(Name = "DS_SERIE_NF")]
        public string DescricaoSerieNf { get; set; }

        [Column(Name = "DS_LACRES")]
        public string DescricaoLacres { get; set; }

        [Column(Name = "CD_TRANSPORTADOR_REDESPACHO")]
        public Nullable<int> CodigoTransportadorRedespacho { get; set; }

        [Column(Name = "DS_TRANSPORTADOR_REDESPACHO")]
        public string DescricaoTransportadorRedespacho { get; set; }

        [Column(Name = "NR_PESO_DESTINO")]
        public decimal NumeroPesoDestino { get; set; }

        [Column(Name = "NR_TELEFONE_ENTIDADE")]
        public string NumeroTelefoneEntidade { get; set; }

        [Column(Name = "NR_IE_ST")]
        public string NumeroIeSt { get; set; }

        [Column(Name = "CD_SINTEGRA")]
        public int CodigoSintegra { get; set; }

        [Column(Name = "DS_FANTASIA_ENTIDADE")]
        public string DescricaoFantasiaEntidade { get; set; }

        [Column(Name = "DS_ENDERECO_ENTIDADE")]
        public string DescricaoEnderecoEntidade { get; set; }

        [Column(Name = "DS_BAIRRO_ENTIDADE")]
        public string DescricaoBairroEntidade { get; set; }

        [Column(Name = "DS_LETRA_ENTIDADE")]
        public string DescricaoLetraEntidade { get; set; }

        [Column(Name = "NR_CEP_ENTIDADE")]
        public string NumeroCepEntidade { get; set; }

        [Column(Name = "NR_NUMERO_ENTIDADE")]
        public Nullable<int> NumeroNumeroEntidade { get; set; }

        [Column(Name = "DS_COMPLEMENTO_ENTIDADE")]
        public string DescricaoComplementoEntidade { get; set; }

        [Column(Name = "DS_HOME_PAGE_ENTIDADE")]
        public string DescricaoHomePageEntidade { get; set; }

        [Column(Name = "DS_EMAIL_ENTIDADE")]
        public string DescricaoEmailEntidade { get; set; }

        [Column(Name = "NR_FAX_ENTIDADE")]
        public string NumeroFaxEntidade { get; set; }

        [Column(Name = "NR_CELULAR_ENTIDADE")]
        public string NumeroCelularEntidade { get; set; }

        [Column(Name = "NR_DDD_ENTIDADE")]
        public string NumeroDddEntidade { get; set; }

        [Column(Name = "NR_IE_ENTIDADE")]
        public string NumeroIeEntidade { get; set; }

        [Column(Name = "NR_SERIE_DANFE")]
        public string NumeroSerieDanfe { get; set; }

        [Column(Name = "DS_ENDERECO_TRANSPORTADOR_REDESPACHO")]
        public string DescricaoEnderecoTransportadorRedespacho { get; set; }

        [Column(Name = "NR_NUMERO_TRANSPORTADOR_REDESPACHO")]
        public Nullable<int> NumeroNumeroTransportadorRedespacho { get; set; }

        [Column(Name = "DS_COMPLEMENTO_TRANSPORTADOR_REDESPACHO")]
        public string DescricaoComplementoTransportadorRedespacho { get; set; }

        [Column(Name = "NR_CPFCNPJ_TRANSPORTADOR_REDESPACHO")]
        public string NumeroCpfcnpjTransportadorRedespacho { get; set; }

        [Column(Name = "NR_IE_TRANSPORTADOR_REDESPACHO")]
        public string NumeroIeTransportadorRedespacho { get; set; }

        [Column(Name = "DS_CIDADE_TRANSPORTADOR_REDESPACHO")]
        public string DescricaoCidadeTransportadorRedespacho { get; set; }

        [Column(Name = "DS_UF_TRANSPORTADOR_REDESPACHO")]
        public string DescricaoUfTransportadorRedespacho { get; set; }

        /// <summary>
        /// A bool mapped from an X_ column. It is non-nullable, so a NULL there makes the row fail
        /// to load, unlike EntregaFutura and ArmazenouQdrive further down, which use
        /// Nullable&lt;bool&gt;.
        /// </summary>
        [Column(Name = "X_NOTA_IMPORTACAO")]
        public bool NotaImportacao { get; set; }

        [Column(Name = "DS_UF_EMBARQUE_EXPORTACAO")]
        public string DescricaoUfEmbarqueExportacao { get; set; }

        [Column(Name = "DS_LOCAL_EMBARQUE_EXPORTACAO")]
        public string DescricaoLocalEmbarqueExportacao { get; set; }

        [Column(Name = "X_NOTA_EXPORTACAO")]
        public bool NotaExportacao { get; set; }

        [Column(Name = "X_CREDITO_IPI")]
        public bool CreditoIpi { get; set; }

        [Column(Name = "X_ESTOQUE_FUTURO")]
        public bool EstoqueFuturo { get; set; }

        /// <summary>
        /// The only 64-bit key in the class. Narrowing it to Nullable&lt;int&gt; would make loading
        /// fail for any stored value above 2,147,483,647.
        /// </summary>
        [Column(Name = "CD_CHAVE_MIVORIO_TRIBUTARIO")]
        public Nullable<long> CodigoChaveMivorioTributario { get; set; }

        [Column(Name = "CD_STATUS_INTEGRACAO_MIVORIO")]
        public int CodigoStatusIntegracaoMivorio { get; set; }

        [Column(Name = "NR_PROTOCOLO_NFE_CANCELAMENTO")]
        public string NumeroProtocoloNfeCancelamento { get; set; }

        [Column(Name = "DT_PROTOCOLO_NFE_CANCELAMENTO")]
        public Nullable<DateTime> DataProtocoloNfeCancelamento { get; set; }

        [Column(Name = "DS_VERSAO_NFE_CANCELAMENTO")]
        public string DescricaoVersaoNfeCancelamento { get; set; }

        /// <summary>
        /// Filial city and state are read alongside the entidade and redespacho address fields, so
        /// one row carries all three address groups without a join in code.
        /// </summary>
        [Column(Name = "DS_CIDADE_FILIAL")]
        public string DescricaoCidadeFilial { get; set; }

        [Column(Name = "DS_UF_FILIAL")]
        public string DescricaoUfFilial { get; set; }

        [Column(Name = "X_CUPOM_REFERENCIADO")]
        public bool CupomReferenciado { get; set; }

        [Column(Name = "DS_NUMERACAO_VOLUMES")]
        public string DescricaoNumeracaoVolumes { get; set; }

        [Column(Name = "CD_MENSAGEM")]
        public Nullable<int> CodigoMensagem { get; set; }

        [Column(Name = "DS_MENSAGEM")]
        public string DescricaoMensagem { get; set; }

        [Column(Name = "DS_EMAIL_TRANSPORTADOR")]
        public string DescricaoEmailTransportador { get; set; }

        [Column(Name = "NR_ORDEM_CARREGAMENTO")]
        public string NumeroOrdemCarregamento { get; set; }

        [Column(Name = "DS_ESPECIE_NF")]
        public string DescricaoEspecieNf { get; set; }

        /// <summary>
        /// Both XML byte arrays have no deferred loading, so they are fetched with every row
        /// materialized as this type. Queries needing only a few fields can project into an
        /// anonymous type to leave these columns out of the SELECT.
        /// </summary>
        [Column(Name = "IM_XML_CANCELAMENTO")]
        public byte[] ImXmlCancelamento { get; set; }

        [Column(Name = "IM_XML")]
        public byte[] ImXml { get; set; }

        [Column(Name = "DS_OPERACAO_EXTENSO")]
        public string DescricaoOperacaoExtenso { get; set; }

        [Column(Name = "CD_TIPO_DEVOLUCAO")]
        public int CodigoTipoDevolucao { get; set; }

        [Column(Name = "CD_CIDADE_ENTIDADE")]
        public int CodigoCidadeEntidade { get; set; }

        [Column(Name = "CD_NOTA_IMPORTADA")]
        public Nullable<int> CodigoNotaImportada { get; set; }

        [Column(Name = "NR_CPFCNPJ_FILIAL")]
        public string NumeroCpfcnpjFilial { get; set; }

        [Column(Name = "NR_IE_FILIAL")]
        public string NumeroIeFilial { get; set; }

        [Column(Name = "X_SIMPLES_REMESSA")]
        public bool SimplesRemessa { get; set; }

        [Column(Name = "NR_ORDEM_COMPRA")]
        public string NumeroOrdemCompra { get; set; }

        [Column(Name = "X_CONTRA_NOTA_PRODUTOR")]
        public bool ContraNotaProdutor { get; set; }

        [Column(Name = "X_BLOQUEAR_EDICAO_DADOS")]
        public bool BloquearEdicaoDados { get; set; }

        [Column(Name = "X_EXIBIR_CONFERENCIA_ENTREGA")]
        public bool ExibirConferenciaEntrega { get; set; }

        /// <summary>
        /// Mapped as decimal, so the percentage is kept exactly as stored. The class applies no
        /// scaling, so any conversion of this stored number is left to the caller.
        /// </summary>
        [Column(Name = "PR_COTA_CAPITAL_FUNRURAL")]
        public decimal PorcentagemCotaCapitalFuNumeroural { get; set; }

        [Column(Name = "CD_TOMADOR_FRETE")]
        public Nullable<int> CodigoTomadorFrete { get; set; }

        [Column(Name = "DS_TOMADOR_FRETE")]
        public string DescricaoTomadorFrete { get; set; }

        [Column(Name = "X_NOTA_FISCAL_IMPRESSA")]
        public bool NotaFiscalImpressa { get; set; }

        [Column(Name = "X_CONFERENCIA_PRODUTO")]
        public bool ConferenciaProduto { get; set; }

        [Column(Name = "CD_SOLICITACAO")]
        public Nullable<int> CodigoSolicitacao { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }

        [Column(Name = "VL_BASE_FUNRURAL")]
        public decimal ValorBaseFuNumeroural { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal ValorPis { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal ValorCofins { get; set; }

        [Column(Name = "X_ESTOQUE_FUTURO_TIPO_DOCUMENTO")]
        public bool EstoqueFuturoTipoDocumento { get; set; }

        [Column(Name = "CD_USUARIO_CONFIRMOU_ENTREGA")]
        public Nullable<int> CodigoUsuarioConfirmouEntrega { get; set; }

        [Column(Name = "DT_CONFIRMOU_ENTREGA")]
        public Nullable<DateTime> DataConfirmouEntrega { get; set; }

        [Column(Name = "CD_USUARIO_CONFIRMOU_IMPRESSAO")]
        public Nullable<int> CodigoUsuarioConfirmouImpressao { get; set; }

        [Column(Name = "DT_CONFIRMOU_IMPRESSAO")]
        public Nullable<DateTime> DataConfirmouImpressao { get; set; }

        [Column(Name = "CD_ORIGEM_DADOS")]
        public Nullable<int> CodigoOrigemDados { get; set; }

        [Column(Name = "CD_PEDIDO")]
        public Nullable<int> CodigoPedido { get; set; }

        [Column(Name = "CD_ORCAMENTO")]
        public Nullable<int> CodigoOrcamento { get; set; }

        [Column(Name = "VL_OUTRAS_ADICAO")]
        public decimal ValorOutrasAdicao { get; set; }

        [Column(Name = "NR_NFP")]
        public Nullable<int> NumeroNfp { get; set; }

        [Column(Name = "DT_DISTRATO")]
        public Nullable<DateTime> DataDistrato { get; set; }

        [Column(Name = "CD_REGIAO")]
        public Nullable<int> CodigoRegiao { get; set; }

        /// <summary>
        /// Unlike the other X_ columns, this one is materialized as int rather than bool. Filters
        /// must compare it with numbers, for example Importar == 1, because comparing it with true
        /// does not compile.
        /// </summary>
        [Column(Name = "X_IMPORTAR")]
        public int Importar { get; set; }

        [Column(Name = "VL_TOTAL_ADICIONAL_RATEAR")]
        public decimal ValorTotalAdicionalRatear { get; set; }

        [Column(Name = "X_VALOR_UNITARIO_RATEIO")]
        public bool ValorUnitarioRateio { get; set; }

        [Column(Name = "CD_ENTIDADE_AUTORIZADA")]
        public Nullable<int> CodigoEntidadeAutorizada { get; set; }

        [Column(Name = "X_ATUALIZA_DATA_ULTIMA_COMPRA")]
        public bool AtualizaDataUltimaCompra { get; set; }

        [Column(Name = "NR_RECEITA")]
        public Nullable<int> NumeroReceita { get; set; }

        [Column(Name = "CD_NF_DEVOLVIDA")]
        public Nullable<int> CodigoNfDevolvida { get; set; }

        /// <summary>
        /// Both ICMS UF totals are non-nullable decimals, so rows where either column is NULL
        /// cannot be loaded through this type.
        /// </summary>
        [Column(Name = "VL_ICMS_TOTAL_UF_DEST")]
        public decimal ValorIcmsTotalUfDest { get; set; }

        [Column(Name = "VL_ICMS_TOTAL_UF_REMET")]
        public decimal ValorIcmsTotalUfRemet { get; set; }

        /// <summary>
        /// Plain ints: a stored code here is read as a number and not turned into an enum or
        /// checked against a range by this class.
        /// </summary>
        [Column(Name = "NR_IND_PRES")]
        public int NumeroIndPres { get; set; }

        [Column(Name = "NR_DESTINO_OPERACAO")]
        public int NumeroDestinoOperacao { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public Nullable<int> CodigoTabelaContabil { get; set; }

        [Column(Name = "DS_TABELA_CONTABIL")]
        public string DescricaoTabelaContabil { get; set; }

        [Column(Name = "DS_MOTIVO_DEVOLUCAO")]
        public string DescricaoMotivoDevolucao { get; set; }

        [Column(Name = "NR_TIPO_ENTREGA_FUTURA")]
        public int NumeroTipoEntregaFutura { get; set; }

        /// <summary>
        /// Three states: null, false and true. A test such as x.EntregaFutura == true treats null
        /// as not set, while a cast (bool)x.EntregaFutura throws when the column was NULL.
        /// </summary>
        [Column(Name = "X_ENTREGA_FUTURA")]
        public Nullable<bool> EntregaFutura { get; set; }

        [Column(Name = "X_ARMAZENOU_QDRIVE")]
        public Nullable<bool> ArmazenouQdrive { get; set; }

        /// <summary>
        /// The block number and the editing user are read like any other column. Nothing in this
        /// class sets, clears or checks them.
        /// </summary>
        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public Nullable<int> NumeroRegistroBloqueadoEdicao { get; set; }

        /// <summary>
        /// Null when the column is NULL. A value here is only what the source returned when the
        /// query ran, and the class does not refresh it afterwards.
        /// </summary>
        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public Nullable<int> CodigoUsuarioEditandoRegistro { get; set; }

    }
}
