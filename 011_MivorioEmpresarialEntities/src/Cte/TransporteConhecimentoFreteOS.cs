/*
 * Maps one row of TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS to a plain object through LINQ to SQL
 * attribute mapping, so a DataContext can read, insert and update rows as
 * TransporteConhecimentoFreteOS instances. The class holds no logic: every property is an
 * auto-property bound by its Column attribute to one column. Nullable property types mark the
 * columns that may be empty. Amounts, rates and bases for each tax are stored side by side and
 * nothing here derives one from another, so code that changes one value must set the related
 * values too.
 */
namespace Mivorio.Empresarial.Entities.Cte
{
    using System;
    using System.Data.Linq.Mapping;

    using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

    /// <summary>
    /// The Table attribute lets DataContext.GetTable&lt;TransporteConhecimentoFreteOS&gt;() resolve
    /// to this table. No member is marked IsVersion and no UpdateCheck is set, so SubmitChanges
    /// detects concurrent edits with LINQ to SQL's default per-column original-value checks.
    /// </summary>
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OS")]

    public class TransporteConhecimentoFreteOS
    {
        #region Atributos
        /// <summary>
        /// This is the only key column, so it identifies the row for updates and deletes and for
        /// the DataContext identity cache. It is not marked IsDbGenerated, so LINQ to SQL inserts
        /// whatever value the property holds. A new instance left at 0 is inserted with key 0.
        /// </summary>
        [Column(Name = "CD_CONHECIMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "CD_DESTINATARIO")]
        public int CodigoDestinatario { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_SERVICO")]
        public int CodigoServico { get; set; }

        /// <summary>
        /// This and the other int? properties may load as null. Non-nullable value-type properties
        /// need a non-NULL value in every row that LINQ to SQL materializes into this class.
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

        /// <summary>
        /// Typed as an enum, so LINQ to SQL converts between the stored column value and
        /// EStatusLancamento, and queries can compare against enum members directly.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "CD_STATUS_CTE_RETORNO")]
        public int? CodigoStatusCteRetorno { get; set; }

        [Column(Name = "CD_CIDADE_INICIAL")]
        public int CodigoCidadeInicial { get; set; }

        [Column(Name = "CD_CIDADE_FINAL")]
        public int CodigoCidadeFinal { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// Non-nullable, so a new instance that is never assigned a value carries DateTime.MinValue
        /// into the insert. DataAtualizacao behaves the same way.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// This is the only property with an initializer. A newly constructed instance inserts an
        /// empty string here instead of null, while DescricaoObsInterna and DescricaoObsGerais
        /// start as null.
        /// </summary>
        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; } = string.Empty;

        /// <summary>
        /// The binary column is held as a whole byte array and, with no delay loading configured,
        /// is fetched with the row on every query. The same holds for the XML and QR code image
        /// columns.
        /// </summary>
        [Column(Name = "IM_CODIGO_BARRAS")]
        public byte[] ImagemCodigoBarras { get; set; }

        [Column(Name = "DS_CFOP")]
        public string DescricaoCfop { get; set; }

        /// <summary>
        /// Kept separate from DataEmissao; each is assigned on its own and nothing in this class
        /// combines the two.
        /// </summary>
        [Column(Name = "HR_EMISSAO")]
        public DateTime? HoraEmissao { get; set; }

        [Column(Name = "NR_FINALIDADE_CTE")]
        public int NumeroFinalidadeCte { get; set; }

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
        public int NumeroConhecimento { get; set; }

        [Column(Name = "NR_CHAVE_CTE")]
        public string NumeroChaveCte { get; set; }

        [Column(Name = "NR_PROTOCOLO_CTE")]
        public string NumeroProtocoloCte { get; set; }

        [Column(Name = "NR_PLACA")]
        public string NumeroPlaca { get; set; }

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

        [Column(Name = "PR_REDUCAO")]
        public decimal PorcentagemReducao { get; set; }

        /// <summary>
        /// The freight value sits beside ValorOutros, ValorDesconto and ValorTotal. The total is a
        /// stored column and is not computed here, so changing Valor alone leaves ValorTotal as it
        /// was.
        /// </summary>
        [Column(Name = "VL_FRETE")]
        public decimal Valor { get; set; }

        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }

        [Column(Name = "VL_OUTROS")]
        public decimal ValorOutros { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// The ICMS base, rate (AliquotaIcms) and amount are independent columns. For example,
        /// setting a base of 100 and a rate of 12 does not fill ValorIcms with 12; whoever sets the
        /// rate must also set the amount.
        /// </summary>
        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "NR_PESO")]
        public decimal NumeroPeso { get; set; }

        /// <summary>
        /// Bool columns start false on a new instance, so an unassigned flag is saved as false
        /// rather than NULL.
        /// </summary>
        [Column(Name = "X_RETIRA")]
        public bool BoolRetira { get; set; }

        [Column(Name = "DS_MOTIVO_CANCELAMENTO")]
        public string DescricaoMotivoCancelamento { get; set; }

        [Column(Name = "CD_MODALIDADE_CTE")]
        public string CodigoModalidadeCte { get; set; }

        [Column(Name = "NR_SERIE")]
        public int NumeroSerie { get; set; }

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

        [Column(Name = "VL_BASE_COMISSAO_MOTORISTA")]
        public decimal ValorBaseComissaoMotorista { get; set; }

        /// <summary>
        /// The deletion flag is an ordinary column with no filtering in the mapping. Queries
        /// through this entity return rows with it set unless they filter on it themselves.
        /// </summary>
        [Column(Name = "X_REGISTRO_EXCLUIDO")]
        public bool BoolRegistroExcluido { get; set; }

        [Column(Name = "NR_CHAVE_CTE_ANULACAO")]
        public string NumeroChaveCteAnulacao { get; set; }

        [Column(Name = "DT_CTE_ANULACAO")]
        public DateTime? DataCteAnulacao { get; set; }

        [Column(Name = "VL_TOTAL_TRIBUTOS")]
        public decimal ValorTotalTributos { get; set; }

        [Column(Name = "VL_RECEBER")]
        public decimal ValorReceber { get; set; }

        [Column(Name = "DS_VERSAO_SCHEMA")]
        public string DescricaoVersaoSchema { get; set; }

        [Column(Name = "CD_CIDADE_EMISSAO")]
        public int? CodigoCidadeEmissao { get; set; }

        /// <summary>
        /// These columns hold the destination-state FCP and ICMS rates, the interstate rate and its
        /// share, with the related bases and amounts below. As elsewhere, each value is stored as
        /// given and none is recalculated here.
        /// </summary>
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

        [Column(Name = "DT_VIAGEM")]
        public DateTime? DataViagem { get; set; }

        [Column(Name = "HR_VIAGEM")]
        public DateTime? HoraViagem { get; set; }

        [Column(Name = "IM_QR_CODE")]
        public byte[] ImagemQrCode { get; set; }

        /// <summary>
        /// The IBS (municipal and state), CBS and Imposto Seletivo groups follow the same base,
        /// rate and amount triple. Decimal properties default to 0, so a group that is never filled
        /// is saved as zeros rather than NULL.
        /// </summary>
        [Column(Name = "VL_BASE_IBS_MUNICIPAL")]
        public decimal ValorBaseIbsMunicipal { get; set; }

        [Column(Name = "AL_IBS_MUNICIPAL")]
        public decimal AliquotaIbsMunicipal { get; set; }

        [Column(Name = "VL_IBS_MUNICIPAL")]
        public decimal ValorIbsMunicipal { get; set; }

        [Column(Name = "VL_BASE_IBS_ESTADUAL")]
        public decimal ValorBaseIbsEstadual { get; set; }

        [Column(Name = "AL_IBS_ESTADUAL")]
        public decimal AliquotaIbsEstadual { get; set; }

        [Column(Name = "VL_IBS_ESTADUAL")]
        public decimal ValorIbsEstadual { get; set; }

        [Column(Name = "VL_BASE_CBS")]
        public decimal ValorBaseCbs { get; set; }

        [Column(Name = "AL_CBS")]
        public decimal AliquotaCbs { get; set; }

        [Column(Name = "VL_CBS")]
        public decimal ValorCbs { get; set; }
        
        [Column(Name = "VL_BASE_IMPOSTO_SELETIVO")]
        public decimal ValorBaseImpostoSeletivo { get; set; }

        [Column(Name = "AL_IMPOSTO_SELETIVO")]
        public decimal AliquotaImpostoSeletivo { get; set; }

        [Column(Name = "VL_IMPOSTO_SELETIVO")]
        public decimal ValorImpostoSeletivo { get; set; }
        
        #endregion
    }
}
