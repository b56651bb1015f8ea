/*
 * Maps one row of the TBL_PDV table to a LinqToDB entity through attributes only. Each public
 * property carries a Column attribute naming the column it is read from and written to, and
 * LinqToDB builds the SQL and fills the instance from query results by those names. Three columns
 * are bound to two properties each, and one property of each pair is marked to be skipped on
 * insert and update, so only the other one is ever written back. The class holds no logic or
 * checks, so any rule on the values has to be kept by the code that fills it.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// The Table attribute points every LinqToDB query, insert or update for LancamentoPdv at
    /// TBL_PDV. The class implements Ifiltros but declares nothing beyond mapped properties.
    /// </summary>
    [Table(Name = "TBL_PDV")]
    public class LancamentoPdv : Ifiltros
    {
        #region Propriedades

        /// <summary>
        /// CD_PDV is the only column marked IsPrimaryKey, so an update or delete issued with an
        /// entity finds its row by CodigoPdv alone. Two instances with the same CodigoPdv therefore
        /// stand for the same row.
        /// </summary>
        [Column(Name ="CD_PDV", IsPrimaryKey = true)]
        public int CodigoPdv { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_CLIENTE")]
        public int CodigoCliente { get; set; }
        /// <summary>
        /// The non-nullable int codes here and below can't hold null. When an instance is built in
        /// code and inserted without setting one of them, 0 is written to the column.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }
        [Column(Name = "CD_IMPRESSORA")]
        public int CodigoImpressora { get; set; }
        /// <summary>
        /// This is the writable property for DT_LANCAMENTO, and DataEmissao only mirrors it on
        /// read. The time of day lives in HR_LANCAMENTO, so a full moment is DataLancamento.Date
        /// plus HoraLancamento. For example, 14:30:00 added to that date at 00:00 gives 14:30 on
        /// the same day.
        /// </summary>
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }
        /// <summary>
        /// Maps the same DT_LANCAMENTO column as DataLancamento, and both are filled from it on
        /// read. It is skipped on insert and update, so set DataLancamento to save the value.
        /// </summary>
        [Column(Name = "DT_LANCAMENTO", SkipOnInsert = true, SkipOnUpdate = true)]
        public DateTime? DataEmissao { get; set; }
        [Column(Name = "HR_LANCAMENTO")]
        public TimeSpan HoraLancamento { get; set; }
        /// <summary>
        /// As with the launch date, the fiscal coupon keeps its date and its time in two columns,
        /// DT_CUPOM_FISCAL and HR_CUPOM_FISCAL, which callers combine themselves.
        /// </summary>
        [Column(Name = "DT_CUPOM_FISCAL")]
        public DateTime DataCupomFiscal { get; set; }
        [Column(Name = "HR_CUPOM_FISCAL")]
        public TimeSpan HoraCupomFiscal { get; set; }
        [Column(Name = "NR_CUPOM_FISCAL")]
        public int NumeroCupomFiscal { get; set; }
        /// <summary>
        /// Money amounts and tax bases in the VL_ columns map to decimal, which avoids binary
        /// rounding of cents. For example, 0.1m + 0.2m is exactly 0.3m.
        /// </summary>
        [Column(Name = "VL_TOTAL_CUPOM")]
        public decimal ValorTotalCupom { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        [Column(Name = "VL_TROCO")]
        public decimal ValorTroco { get; set; }
        [Column(Name = "VL_ISS")]
        public decimal ValorIss { get; set; }
        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }
        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSubst { get; set; }
        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorICmsSubst { get; set; }
        [Column(Name = "NR_ITENS")]
        public int NumeroItens { get; set; }
        [Column(Name = "CD_VENDEDOR")]
        public int CodigoVendedor { get; set; }
        [Column(Name = "CD_TRANSPORTADOR")]
        public int CodigoTransportador { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        [Column(Name = "CD_PRE_VENDA")]
        public int CodigoPreVenda { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "NR_CAIXA")]
        public int NumeroCaixa { get; set; }
        /// <summary>
        /// CodigoDav is the writable property for CD_DAV and is nullable, so null can be stored.
        /// NumeroDocumento reads the same column as text.
        /// </summary>
        [Column(Name = "CD_DAV")]
        public int? CodigoDav { get; set; }
        /// <summary>
        /// Bound to the same CD_DAV column as CodigoDav. It is skipped on insert and update, so
        /// set CodigoDav to save the value.
        /// </summary>
        [Column(Name = "CD_DAV", SkipOnInsert = true, SkipOnUpdate = true)]
        public string NumeroDocumento { get; set; }
        [Column(Name = "NR_CONTADOR_CUPOM_FISCAL")]
        public int NumeroContadorCupomFiscal { get; set; }
        [Column(Name = "CD_USUARIO_AUTORIZOU_DESCONTO")]
        public int CodigoUsuarioAutorizouDesconto { get; set; }
        /// <summary>
        /// Desconto is a separate bool column from ValorDesconto. The mapping does not tie them
        /// together, so setting one does not change the other.
        /// </summary>
        [Column(Name = "X_DESCONTO")]
        public bool Desconto { get; set; }
        /// <summary>
        /// Nullable ints like this one can carry null through reads and writes. A null here is
        /// written as NULL rather than 0.
        /// </summary>
        [Column(Name = "CD_USUARIO_CANCELOU")]
        public int? CodigoUsuarioCancelou { get; set; }
        [Column(Name = "CD_CHAVE_MIVORIO_TRIBUTARIO")]
        public int? CodigoChaveMivorioTributario { get; set; }
        [Column(Name = "CD_STATUS_INTEGRACAO_MIVORIO")]
        public int CodigoStatusIntegracaoMivorio { get; set; }
        [Column(Name = "CD_REDUCAO_Z")]
        public int? CodigoReducaoZ { get; set; }
        [Column(Name = "CD_DAV_OS")]
        public int? CodigoDavOs { get; set; }
        [Column(Name = "X_ALTEROU_DADO_BANCO")]
        public bool AlterouDadoBanco { get; set; }
        [Column(Name = "NR_SERIE")]
        public string NumeroSerie { get; set; }
        [Column(Name = "VL_ACRESCIMO")]
        public decimal ValorAcrescimo { get; set; }
        /// <summary>
        /// Acrescimo, like Desconto, is its own flag column beside ValorAcrescimo. Both are saved
        /// as given.
        /// </summary>
        [Column(Name = "X_ACRESCIMO")]
        public bool Acrescimo { get; set; }
        [Column(Name = "CD_PDV_STANDALONE")]
        public int CodigoPdvStandalone { get; set; }
        [Column(Name = "NR_CPFCNPJ")]
        public string NumeroCpfCnpj { get; set; }
        [Column(Name = "X_GERADO_MULTIPLO")]
        public bool GeradoMultiplo { get; set; }
        [Column(Name = "DS_ENTIDADE_PDV")]
        public string EntidadePdv { get; set; }
        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal ValorDescontoItens { get; set; }
        [Column(Name = "VL_ACRESCIMO_ITENS")]
        public decimal ValorAcrescimoItens { get; set; }
        /// <summary>
        /// NR_SERVICOS is mapped as decimal, while NR_ITENS and NR_FORMAS_PAGAMENTO are int. Code
        /// that compares or adds these counts has to convert between the types.
        /// </summary>
        [Column(Name = "NR_SERVICOS")]
        public decimal NumeroServicos { get; set; }
        [Column(Name = "NR_FORMAS_PAGAMENTO")]
        public int NumeroFormasPagamento { get; set; }
        [Column(Name = "CD_OBRA")]
        public string Obra { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int CodigoOrigemDados { get; set; }
        [Column(Name = "NR_SERIE_STANDALONE")]
        public string NumeroSerieStandalone { get; set; }
        [Column(Name = "DS_ENDERECO_ENTIDADE_PDV")]
        public string EnderecoEntidadePdv { get; set; }
        [Column(Name = "CD_STATUS_PDV_STANDALONE")]
        public int? CodigoStatusPdvStandalone { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF")]
        public decimal NumeroAliquotaTributosNf { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF")]
        public decimal ValorTributosNf { get; set; }
        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public int? CodigoLancamentoOrigem { get; set; }
        [Column(Name = "NR_TIPO_NFE")]
        public int? NumeroTipoNfe { get; set; }
        [Column(Name = "CD_FRETE")]
        public int? CodigoFrete { get; set; }
        /// <summary>
        /// CodigoSerieNf is the writable int? property for CD_SERIE_NF. CodigoSerieNota, at the end
        /// of the class, reads the same column as a string and is never written.
        /// </summary>
        [Column(Name = "CD_SERIE_NF")]
        public int? CodigoSerieNf { get; set; }
        [Column(Name = "CD_VEICULO")]
        public int? CodigoVeiculo { get; set; }
        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMAteriais { get; set; }
        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }
        [Column(Name = "CD_ENTIDADE_COMPRADORA")]
        public int? CodigoEntidadeCompradora { get; set; }
        [Column(Name = "CD_CONVENIO")]
        public int CodigoConvenio { get; set; }
        [Column(Name = "NR_NSU")]
        public int NumeroNsu { get; set; }
        /// <summary>
        /// The NSU number is a plain int, while its generation date is nullable. A row can
        /// therefore store an NSU of 0 with no date.
        /// </summary>
        [Column(Name = "DT_GERACAO_NSU")]
        public DateTime? DataGeracaoNsu { get; set; }
        [Column(Name = "CD_STATUS_NFE_RETORNO")]
        public int? CodigoStatusNfeRetorno { get; set; }
        [Column(Name = "DS_STATUS_RETORNO_NFE")]
        public string StatusRetornoNfe { get; set; }
        [Column(Name = "DS_DIGEST_VALUE_NFE")]
        public string DigestValueNfe { get; set; }
        [Column(Name = "NR_COMPOE_CHAVE_NFE")]
        public string NumeroCompoeChaveNfe { get; set; }
        [Column(Name = "NR_LOTE_NFE")]
        public string NumeroLoteNfe { get; set; }
        [Column(Name = "NR_RECIBO_NFE")]
        public string NumeroReciboNfe { get; set; }
        [Column(Name = "NR_CHAVE_NFE")]
        public string NumeroChaveNfe { get; set; }
        [Column(Name = "NR_PROTOCOLO_NFE")]
        public string NumeroProtocoloNfe { get; set; }
        /// <summary>
        /// The property name says Mfe, but the column it maps to is NR_FINALIDADE_NFE. LinqToDB
        /// goes by the Column name, so queries written with FinalidadeMfe filter on that column.
        /// </summary>
        [Column(Name = "NR_FINALIDADE_NFE")]
        public int FinalidadeMfe { get; set; }
        [Column(Name = "DT_PROTOCOLO_NFE")]
        public DateTime? DataProtocoloNfe { get; set; }
        [Column(Name = "NR_AMBIENTE_NFE")]
        public int? NumeroAmbienteNfe { get; set; }
        /// <summary>
        /// Despite the Data prefix, this maps to DS_VERSAO_NFE and is typed string, so it holds
        /// text, not a DateTime.
        /// </summary>
        [Column(Name = "DS_VERSAO_NFE")]
        public string DataVersaoNfe { get; set; }
        [Column(Name = "DS_MOTIVO_CANCELAMENTO")]
        public string MotivoCancelamento { get; set; }
        [Column(Name = "NR_PROTOCOLO_NFE_CANCELAMENTO")]
        public string NumeroProtocoloNfeCancelamento { get; set; }
        [Column(Name = "DT_PROTOCOLO_NFE_CANCELAMENTO")]
        public DateTime? DataProtocoloNfeCancelamento { get; set; }
        [Column(Name = "DS_VERSAO_NFE_CANCELAMENTO")]
        public string VersaoNfeCancelamento { get; set; }
        [Column(Name = "CD_STATUS_NFE_RETORNO_EVENTO_CANCELAMENTO")]
        public int? StatusNfeRetornoEventoCancelamento { get; set; }
        [Column(Name = "CD_ENTIDADE_AUTORIZADA")]
        public int? CodigoEntidadeAutorizada { get; set; }
        [Column(Name = "X_TROCO_TEF")]
        public bool TrocoTef { get; set; }
        [Column(Name = "X_INFORMOU_CPFCNPJ_CUPOM")]
        public bool InformouCpfCupom { get; set; }
        [Column(Name = "X_CUPOM_CONTINGENCIA")]
        public bool CupomContingencia { get; set; }
        [Column(Name = "X_IMPRIMIU_CUPOM_CONTINGENCIA")]
        public bool ImprimiuCupomContingencia { get; set; }
        /// <summary>
        /// Each federal, state, municipal and imported-federal tax pair stores a rate column
        /// (NR_ALIQUOTA_) and a value column (VL_) as independent decimals. Nothing in the class
        /// derives one from the other.
        /// </summary>
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_FEDERAL")]
        public decimal NumeroAliquotaTributosNfFederal { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF_FEDERAL")]
        public decimal TributosNfFederal { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_ESTADUAL")]
        public decimal NumeroAliquotasTributosNfEstadual { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF_ESTADUAL")]
        public decimal TributosNfEstadual { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_MUNICIPAL")]
        public decimal NumeroAliquotaTributosNMunicipal { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF_MUNICIPAL")]
        public decimal TributosNfMunicipal { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_IMPORTADO_FEDERAL")]
        public decimal NumeroAliquotaTributosNfImportadoFederal { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF_IMPORTADO_FEDERAL")]
        public decimal ValorTributosNfImportadoFederal { get; set; }
        [Column(Name = "CD_VENDEDOR_INDICADOR")]
        public int? CodigoVendedorIndicador { get; set; }
        [Column(Name = "DS_QRCODE_SAT")]
        public string QrcodeSat { get; set; }
        /// <summary>
        /// Unlike the other VL_ columns, VL_TOTAL_RET_SAT is mapped as string. Any arithmetic or
        /// comparison on it needs a parse to a number first.
        /// </summary>
        [Column(Name = "VL_TOTAL_RET_SAT")]
        public string ValorTotalRetSat { get; set; }
        [Column(Name = "DS_CHAVE_CONSULTA_SAT")]
        public string ChaveConsultaSat { get; set; }
        [Column(Name = "NR_NSU_NFCE")]
        public string NumeroNsuNfce { get; set; }
        [Column(Name = "X_INTEGRADO_STANDALONE")]
        public bool IntegradoStandalone { get; set; }
        [Column(Name = "NR_NOTA_EMITIDA_MANUAL")]
        public int NumeroNotaEmitidaManual { get; set; }
        [Column(Name = "NR_SESSAO_MFE")]
        public string NumeroSessaoMfe { get; set; }
        [Column(Name = "DS_OBS_DESCONTO")]
        public string ObsDesconto { get; set; }
        /// <summary>
        /// NotNull marks CD_USUARIO as non-nullable in the LinqToDB mapping. Being an int, the
        /// property can't hold null either, so an unset value is written as 0.
        /// </summary>
        [Column(Name = "CD_USUARIO"), NotNull]
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// CD_USUARIOAT carries the same NotNull mapping as CD_USUARIO, and an unset value is
        /// written as 0 the same way.
        /// </summary>
        [Column(Name = "CD_USUARIOAT"), NotNull]
        public int CodigoUsuarioAtualizou { get; set; }
        /// <summary>
        /// This second binding of CD_SERIE_NF is read-only at the mapping level: SkipOnInsert and
        /// SkipOnUpdate keep it out of every insert and update. Set CodigoSerieNf to change the
        /// stored value.
        /// </summary>
        [Column(Name = "CD_SERIE_NF", SkipOnInsert = true, SkipOnUpdate = true)]
        public string CodigoSerieNota { get; set; }
        #endregion
    }
}
