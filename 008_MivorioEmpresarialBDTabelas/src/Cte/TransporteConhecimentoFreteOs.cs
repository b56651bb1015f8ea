/*
 * Maps one row of TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS through LinqToDB column attributes and
 * holds no logic, so every value is read and written exactly as the database holds it. The row
 * gathers references to other records as plain integer codes, status and protocol data for the
 * document and for its cancellation, stored XML, barcode and QR code images, and the freight
 * values with their tax bases, rates and amounts. Properties typed as non-nullable value types
 * cannot hold null, so a new instance writes 0 or false for any of them left unset, while the
 * nullable ones write NULL.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Cte
{
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS")]
    public class TransporteConhecimentoFreteOs : TabelaBase
    {
        #region Atributos

        /// <summary>
        /// Identity primary key: the database generates CD_CONHECIMENTO on insert, so a new
        /// instance leaves it at 0, and the generated value comes back through an
        /// identity-returning insert such as InsertWithInt32Identity; NumeroConhecimento is a
        /// separate, nullable number.
        /// </summary>
        [Column(Name = "CD_CONHECIMENTO", IsPrimaryKey = true, IsIdentity = true)]
	    public int CodigoConhecimento { get; set; }

        /// <summary>
        /// These codes refer to other records only by value; with no association attributes,
        /// LinqToDB enforces nothing and each query writes its joins explicitly.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
	    public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
	    public int CodigoFilial { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        [Column(Name = "CD_DESTINATARIO")]
	    public int CodigoDestinatario { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
	    public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_SERVICO")]
	    public int CodigoServico { get; set; }

        /// <summary>
        /// Motorista and veiculo are the only optional references in this block; they can be NULL,
        /// unlike the non-nullable codes around them.
        /// </summary>
        [Column(Name = "CD_MOTORISTA")]
	    public int? CodigoMotorista { get; set; }

        [Column(Name = "CD_VEICULO")]
	    public int? CodigoVeiculo { get; set; }

        [Column(Name = "CD_CME")]
	    public int CodigoCme { get; set; }

        [Column(Name = "CD_CFOP")]
	    public int CodigoCfop { get; set; }

        [Column(Name = "CD_TIPO_SERVICO")]
	    public int CodigoTipoServico { get; set; }

        [Column(Name = "CD_TIPO_CTE")]
	    public int CodigoTipoCte { get; set; }

        [Column(Name = "CD_TIPO_CONHECIMENTO")]
	    public int CodigoTipoConhecimento { get; set; }

        [Column(Name = "CD_STATUS")]
	    public int CodigoStatus { get; set; }

        /// <summary>
        /// Integer status code that sits beside the textual DescricaoStatusRetornoCte; they are
        /// separate columns, and this class does not keep them in step.
        /// </summary>
        [Column(Name = "CD_STATUS_CTE_RETORNO")]
	    public int CodigoStatusCteRetorno { get; set; }

        [Column(Name = "CD_CIDADE_INICIAL")]
	    public int CodigoCidadeInicial { get; set; }

        [Column(Name = "CD_CIDADE_FINAL")]
	    public int CodigoCidadeFinal { get; set; }

        /// <summary>
        /// Emission date and time are stored in separate nullable columns, as are DT_VIAGEM and
        /// HR_VIAGEM further down.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
	    public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// Binary columns hold the barcode, QR code and XML payloads as raw bytes and stay null
        /// until assigned.
        /// </summary>
        [Column(Name = "IM_CODIGO_BARRAS")]
	    public byte[] ImagemCodigoBarras { get; set; }

        [Column(Name = "DS_CFOP")]
	    public string DescricaoCfop { get; set; }

        [Column(Name = "HR_EMISSAO")]
	    public DateTime? HoraEmissao { get; set; }

        [Column(Name = "NR_FINALIDADE_CTE")]
	    public int? NumeroFinalidadeCte { get; set; }

        [Column(Name = "DS_SEGURADORA")]
	    public string DescricaoSeguradora { get; set; }

        [Column(Name = "DT_PROTOCOLO_CTE")]
	    public DateTime? DataProtocoloCte { get; set; }

        [Column(Name = "DS_VERSAO_CTE")]
	    public string DescricaoVersaoCte { get; set; }

        [Column(Name = "NR_AMBIENTE_CTE")]
	    public int? NumeroAmbienteCte { get; set; }

        [Column(Name = "NR_APOLICE")]
	    public string NumeroApolice { get; set; }

        [Column(Name = "NR_RESPONSAVEL_SEGURO")]
	    public int NumeroResponsavelSeguro { get; set; }

        [Column(Name = "NR_CONHECIMENTO")]
	    public int? NumeroConhecimento { get; set; }

        [Column(Name = "NR_CHAVE_CTE")]
	    public string NumeroChaveCte { get; set; }

        [Column(Name = "NR_PROTOCOLO_CTE")]
	    public string NumeroProtocoloCte { get; set; }

        [Column(Name = "NR_PLACA")]
	    public string NumeroPlaca { get; set; }

        /// <summary>
        /// Cancellation has its own protocol date, number, version, motive and XML columns,
        /// separate from the emission protocol fields above.
        /// </summary>
        [Column(Name = "DT_PROTOCOLO_CANCELAMENTO")]
	    public DateTime? DataProtocoloCancelamento { get; set; }

        [Column(Name = "NR_PROTOCOLO_CANCELAMENTO")]
	    public string NumeroProtocoloCancelamento { get; set; }

        [Column(Name = "DS_VERSAO_CANCELAMENTO")]
	    public string DescricaoVersaoCancelamento { get; set; }

        [Column(Name = "DS_DIGEST_VALUE_CTE")]
	    public string DescricaoDigestValueCte { get; set; }

        [Column(Name = "DS_STATUS_RETORNO_CTE")]
	    public string DescricaoStatusRetornoCte { get; set; }

        /// <summary>
        /// Monetary values and rates are non-nullable decimals, so any left unset are stored as 0,
        /// and the class derives none of them from the others.
        /// </summary>
        [Column(Name = "PR_REDUCAO")]
	    public decimal PorcentagemReducao { get; set; }

        [Column(Name = "VL_FRETE")]
	    public decimal ValorFrete { get; set; }

        [Column(Name = "AL_ICMS")]
	    public decimal AliquotaIcms { get; set; }

        [Column(Name = "VL_OUTROS")]
	    public decimal ValorOutros { get; set; }

        [Column(Name = "VL_DESCONTO")]
	    public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_TOTAL")]
	    public decimal ValorTotal { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
	    public decimal ValorBaseIcms { get; set; }

        [Column(Name = "VL_ICMS")]
	    public decimal ValorIcms { get; set; }

        [Column(Name = "NR_PESO")]
	    public decimal NumeroPeso { get; set; }

        /// <summary>
        /// Boolean flag columns map to bool and are false on a new instance.
        /// </summary>
        [Column(Name = "X_RETIRA")]
	    public bool BoolRetira { get; set; }

        [Column(Name = "DS_MOTIVO_CANCELAMENTO")]
	    public string DescricaoMotivoCancelamento { get; set; }

        /// <summary>
        /// Despite the Codigo prefix, this column is a string, so its values are compared as text.
        /// </summary>
        [Column(Name = "CD_MODALIDADE_CTE")]
	    public string CodigoModalidadeCte { get; set; }

        /// <summary>
        /// Initialised to an empty string, so a new row writes an empty value instead of NULL;
        /// DS_VERSAO_SCHEMA works the same way, while DS_OBS_INTERNA and DS_OBS_GERAIS start as
        /// null.
        /// </summary>
        [Column(Name = "DS_OBS")]
	    public string DescricaoObs { get; set; } = string.Empty;

        [Column(Name = "NR_SERIE")]
	    public int? NumeroSerie { get; set; }

        [Column(Name = "IM_XML_CANCELAMENTO")]
	    public byte[] ImagemXmlCancelamento { get; set; }

        [Column(Name = "IM_XML")]
	    public byte[] ImagemXml { get; set; }

        [Column(Name = "X_GRAVOU_XML_FTP")]
	    public bool BoolGravouXmlFtp { get; set; }

        [Column(Name = "CD_CARTEIRA")]
	    public int? CodigoCarteira { get; set; }

        [Column(Name = "PR_PIS")]
	    public decimal PorcentagemPis { get; set; }

        [Column(Name = "PR_COFINS")]
	    public decimal PorcentagemCofins { get; set; }

        [Column(Name = "VL_PIS")]
	    public decimal ValorPis { get; set; }

        [Column(Name = "VL_COFINS")]
	    public decimal ValorCofins { get; set; }

        [Column(Name = "CD_SERIE_NF")]
	    public int? CodigoSerieNf { get; set; }

        [Column(Name = "CD_REGIAO")]
	    public int? CodigoRegiao { get; set; }

        [Column(Name = "CD_ENTIDADE_TITULOS_RECEBER")]
	    public int? CodigoEntidadeTitulosReceber { get; set; }

        [Column(Name = "DS_OBS_INTERNA")]
	    public string DescricaoObsInterna { get; set; }

        [Column(Name = "DS_OBS_GERAIS")]
	    public string DescricaoObsGerais { get; set; }

        /// <summary>
        /// Nullable decimal, so NULL and zero stay distinct; VL_RECEBER is nullable in the same
        /// way.
        /// </summary>
        [Column(Name = "VL_BASE_COMISSAO_MOTORISTA")]
	    public decimal? ValorBaseComissaoMotorista { get; set; }

        /// <summary>
        /// The mapping adds no filter on this flag, so any query that must leave out marked rows
        /// has to filter on it itself.
        /// </summary>
        [Column(Name = "X_REGISTRO_EXCLUIDO")]
	    public bool BoolRegistroExcluido { get; set; }

        [Column(Name = "NR_CHAVE_CTE_ANULACAO")]
	    public string NumeroChaveCteAnulacao { get; set; }

        [Column(Name = "DT_CTE_ANULACAO")]
	    public DateTime? DataCteAnulacao { get; set; }

        [Column(Name = "VL_TOTAL_TRIBUTOS")]
	    public decimal ValorTotalTributos { get; set; }

        /// <summary>
        /// Stored as a decimal rather than an integer type.
        /// </summary>
        [Column(Name = "NR_TAMANHO_XML")]
	    public decimal NumeroTamanhoXml { get; set; }

        [Column(Name = "VL_RECEBER")]
	    public decimal? ValorReceber { get; set; }

        [Column(Name = "CD_CIDADE_EMISSAO")]
	    public int? CodigoCidadeEmissao { get; set; }

        [Column(Name = "AL_FCP_UF_FIM")]
	    public decimal AliquotaFcpUfFim { get; set; }

        [Column(Name = "AL_ICMS_UF_FIM")]
	    public decimal AliquotaIcmsUfFim { get; set; }

        [Column(Name = "AL_ICMS_INTER")]
	    public decimal AliquotaIcmsInter { get; set; }

        [Column(Name = "AL_ICMS_INTER_PART")]
	    public decimal AliquotaIcmsInterPart { get; set; }

        [Column(Name = "VL_BC_UF_FIM")]
	    public decimal ValorBcUfFim { get; set; }

        [Column(Name = "VL_FCP_UF_FIM")]
	    public decimal ValorFcpUfFim { get; set; }

        [Column(Name = "VL_ICMS_UF_FIM")]
	    public decimal ValorIcmsUfFim { get; set; }

        [Column(Name = "VL_ICMS_UF_INI")]
	    public decimal ValorIcmsUfIni { get; set; }

        [Column(Name = "DS_VERSAO_SCHEMA")]
	    public string DescricaoVersaoSchema { get; set; } = string.Empty;

        [Column(Name = "DT_VIAGEM")]
	    public DateTime? DataViagem { get; set; }

        [Column(Name = "HR_VIAGEM")]
	    public DateTime? HoraViagem { get; set; }

        [Column(Name = "IM_QR_CODE")]
	    public byte[] ImagemQrCode { get; set; }

        /// <summary>
        /// IBS municipal, IBS estadual (mapped to the _UF columns) and CBS each have a base, a rate
        /// and a value column, and all of them are non-nullable decimals.
        /// </summary>
        [Column(Name = "VL_BASE_IBS_MUNICIPAL")]
        public decimal ValorBaseIbsMunicipal { get; set; }

        [Column(Name = "AL_IBS_MUNICIPAL")]
        public decimal AliquotaIbsMunicipal { get; set; }

        [Column(Name = "VL_IBS_MUNICIPAL")]
        public decimal ValorIbsMunicipal { get; set; }

        [Column(Name = "VL_BASE_IBS_UF")]
        public decimal ValorBaseIbsEstadual { get; set; }

        [Column(Name = "AL_IBS_UF")]
        public decimal AliquotaIbsEstadual { get; set; }

        [Column(Name = "VL_IBS_UF")]
        public decimal ValorIbsEstadual { get; set; }

        [Column(Name = "VL_BASE_CBS")]
        public decimal ValorBaseCbs { get; set; }

        [Column(Name = "AL_CBS")]
        public decimal AliquotaCbs { get; set; }

        [Column(Name = "VL_CBS")]
        public decimal ValorCbs { get; set; }

        /// <summary>
        /// The property name drops the DS_ prefix that its column carries, so LINQ queries use
        /// IdTransacaoPagamento.
        /// </summary>
        [Column(Name = "DS_ID_TRANSACAO_PAGAMENTO")]
        public string IdTransacaoPagamento { get; set; }

		#endregion Atributos
	}
}
