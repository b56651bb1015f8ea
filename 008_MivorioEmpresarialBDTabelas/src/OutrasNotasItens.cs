/*
 * Maps one item row of TBL_NOTAS_EMITIDAS_ITENS for linq2db, with one property per column for
 * quantity, prices and each tax's base, rate and amount. The class only carries data and computes
 * no tax, so each value is stored exactly as the caller set it. An item ties to its note through
 * CodigoNota. Two associations reach the material and its nature through CodigoProduto and
 * CodigoCme.
 */
using System;
using LinqToDB.Mapping;


namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// Essa classe representa a tabela "TBL_NOTAS_EMITIDAS_ITENS".
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS_ITENS")]
    public class OutrasNotasItens : TabelaBase
    {
        /// <summary>
        /// The database generates this identity key. linq2db leaves it out of INSERT and UPDATE
        /// statements, so a value set here before inserting is not written.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true, IsIdentity = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Unlike Codigo, this is an ordinary column written as set, so an item inserted without
        /// setting it stores 0.
        /// </summary>
        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        /// <summary>
        /// Kept apart from the generated Codigo: it is written as the caller sets it and is not a
        /// key in this mapping.
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "DS_CFOP")]
        public String DescricaoCfop { get; set; }

        [Column(Name = "DS_CME")]
        public String DescricaoCme { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        /// <summary>
        /// Column names go to the database exactly as written, mixed case included (Al_ICMS here,
        /// and Vl_IPI and Al_ICMS_SUBST below).
        /// </summary>
        [Column(Name = "Al_ICMS")]
        public decimal AliquotaIcms { get; set; }

        [Column(Name = "AL_FCP")]
        public decimal AliquotaFcp { get; set; }

        [Column(Name = "AL_FCP_ST")]
        public decimal AliquotaFcpSt { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "VL_ISENTAS_ICMS")]
        public decimal ValorIsentasIcms { get; set; }


        [Column(Name = "VL_SENAR")]
        public decimal ValorSenar { get; set; }

        [Column(Name = "VL_OUTRAS_ICMS")]
        public decimal ValorOutrasIcms { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public String DescricaoMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public String Unidade { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        /// <summary>
        /// The PIS and COFINS situation codes are ints, while CodigoSituacaoTributaria below maps a
        /// string column, so only the latter keeps leading zeros.
        /// </summary>
        [Column(Name = "CD_SITTRIBUTARIA_COFINS")]
        public int CodigoSituacaoTributariaCofins { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int CodigoVendedor { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }

        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }

        [Column(Name = "Vl_IPI")]
        public decimal ValorIpi { get; set; }

        [Column(Name = "DS_SITTRIBUTARIA")]
        public String CodigoSituacaoTributaria { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSt { get; set; }

        [Column(Name = "Al_ICMS_SUBST")]
        public decimal AliquotaIcmsSt { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSt { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }

        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }

        /// <summary>
        /// Nullable, so an absent lot, work or warehouse is written as NULL rather than 0.
        /// </summary>
        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }

        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        /// <summary>
        /// Maps CD_MATERIAL despite the property name. It is ThisKey of the Material association
        /// below, matched against Material.Codigo.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int CodigoProduto { get; set; }

        /// <summary>
        /// ThisKey of the NaturezaMaterial association, matched against NaturezaMaterial.Codigo.
        /// DescricaoCme stores its text in a separate column.
        /// </summary>
        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_PIS")]
        public int CodigoSituacaoTributariaPis { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal AliquotaPis { get; set; }
        [Column(Name = "AL_COFINS")]
        public decimal AliquotaCofins { get; set; }

        /// <summary>
        /// One base column serves both PIS and COFINS, since there is no separate COFINS base
        /// property.
        /// </summary>
        [Column(Name = "VL_BASE_PIS")]
        public decimal ValorBasePisCofins { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal ValorPis { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal ValorCofins { get; set; }

        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSubstituicao { get; set; }

        [Column(Name = "VL_FCP_ICMS")]
        public decimal ValorFcp { get; set; }

        [Column(Name = "VL_AJUSTE_BASE_ICMS")]
        public decimal ValorAjusteBaseIcms { get; set; }
        
        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }

        [Column(Name = "VL_AJUSTE_ICMS_SUBST")]
        public decimal ValorAjusteIcmsSt { get; set; }

        /// <summary>
        /// Maps VL_DESCONTO_RATEADO. It is distinct from ValorDescontoItem and PercentualDesconto
        /// above, and nothing here derives one from another.
        /// </summary>
        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_FUNRURAL")]
        public decimal ValorFunrural { get; set; }

        [Column(Name = "VL_ROYALTIE")]
        public decimal ValorRoyaltie { get; set; }

        [Column(Name = "VL_AJUSTE_ICMS")]
        public decimal ValorAjusteIcms { get; set; }

        [Column(Name = "VL_ICMS_RELATIVO_FCP_UF_DEST")]
        public decimal ValorIcmsRelativoFcpUfDestinatario { get; set; }

        [Column(Name = "VL_FRETE_FOB")]
        public decimal ValorFreteFob { get; set; }

        /// <summary>
        /// Valor2 maps VL_II. The property and column names differ, so LINQ queries must use
        /// Valor2.
        /// </summary>
        [Column(Name = "VL_II")]
        public decimal Valor2 { get; set; }

        [Column(Name = "VL_ICMS_ST_DESONERADO")]
        public decimal ValorIcmsStDesonerado { get; set; }

        [Column(Name = "VL_ICMS_DESONERADO")]
        public decimal ValorIcmsDesonerado { get; set; }

        [Column(Name = "NR_SEQUENCIAL_ARMAMENTO")]
        public int? SequencialArmamento { get; set; }

        [Column(Name = "CD_LANCAMENTO_DEVOLUCAO")]
        public int? CodigoLancamentoDevolucao { get; set; }

        [Column(Name = "CD_ITEM_DEVOLUCAO")]
        public int? CodigoItemDevolucao { get; set; }

        #region [ Novo Código Tributário Nacional ]

        /// <summary>
        /// Every property in this region is nullable, so an item saved without these values reads
        /// back as null, not 0. This lets callers tell an unset value from a zero rate.
        /// </summary>
        [Column(Name = "AL_CBS")]
        public decimal? AliquotaCbs { get; set; }

        [Column(Name = "AL_IBS_ESTADUAL")]
        public decimal? AliquotaIbsEstadual { get; set; }

        [Column(Name = "AL_IBS_MUNICIPAL")]
        public decimal? AliquotaIbsMunicipal { get; set; }

        [Column(Name = "AL_IMPOSTO_SELETIVO")]
        public decimal? AliquotaImpostoSeletivo { get; set; }

        [Column(Name = "AL_REDUCAO_IBS_ESTADUAL")]
        public decimal? AliquotaReducaoIbsEstadual { get; set; }

        [Column(Name = "AL_REDUCAO_IBS_MUNICIPAL")]
        public decimal? AliquotaReducaoIbsMunicipal { get; set; }

        [Column(Name = "AL_REDUCAO_CBS")]
        public decimal? AliquotaReducaoCbs { get; set; }

        [Column(Name = "VL_BASE_CBS")]
        public decimal? ValorBaseCbs { get; set; }

        [Column(Name = "VL_BASE_IBS_ESTADUAL")]
        public decimal? ValorBaseIbsEstadual { get; set; }

        [Column(Name = "VL_BASE_IBS_MUNICIPAL")]
        public decimal? ValorBaseIbsMunicipal { get; set; }

        [Column(Name = "VL_BASE_IMPOSTO_SELETIVO")]
        public decimal? ValorBaseImpostoSeletivo { get; set; }

        [Column(Name = "VL_CBS")]
        public decimal? ValorCbs { get; set; }

        [Column(Name = "VL_IBS_ESTADUAL")]
        public decimal? ValorIbsEstadual { get; set; }

        [Column(Name = "VL_IBS_MUNICIPAL")]
        public decimal? ValorIbsMunicipal { get; set; }

        [Column(Name = "VL_IMPOSTO_SELETIVO")]
        public decimal? ValorImpostoSeletivo { get; set; }

        [Column(Name = "CD_CST_IBS_CBS")]
        public string CodigoCstIbsCbs { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }

        #endregion
        #region [ Alíquotas de Zona Franca de Manaus ]

        /// <summary>
        /// Also nullable, and stored in columns separate from AliquotaCbs, AliquotaIbsEstadual and
        /// AliquotaIbsMunicipal.
        /// </summary>
        [Column(Name = "AL_EFETIVA_CBS")]
        public decimal? AliquotaEfetivaCbs { get; set; }

        [Column(Name = "AL_EFETIVA_IBS_ESTADUAL")]
        public decimal? AliquotaEfetivaIbsEstadual { get; set; }

        [Column(Name = "AL_EFETIVA_IBS_MUNICIPAL")]
        public decimal? AliquotaEfetivaIbsMunicipal { get; set; }

        #endregion

        /// <summary>
        /// These are non-nullable decimals again, so an item that never sets them is written with
        /// 0.
        /// </summary>
        [Column(Name = "AL_FUST")]
        public decimal AliquotaFust { get; set; }

        [Column(Name = "VL_BASE_FUST")]
        public decimal ValorBaseFust { get; set; }

        [Column(Name = "VL_FUST")]
        public decimal ValorFust { get; set; }

        [Column(Name = "AL_FUNTTEL")]
        public decimal AliquotaFunttel { get; set; }

        [Column(Name = "VL_BASE_FUNTTEL")]
        public decimal ValorBaseFunttel { get; set; }

        [Column(Name = "VL_FUNTTEL")]
        public decimal ValorFunttel { get; set; }

        /// <summary>
        /// Navigation only, not a column. linq2db joins CodigoCme to NaturezaMaterial.Codigo and
        /// fills this only when a query loads it, for example with LoadWith; otherwise it stays
        /// null.
        /// </summary>
        [Association(ThisKey = "CodigoCme", OtherKey = "Codigo")]
        public NaturezaMaterial NaturezaMaterial { get; set; }

        /// <summary>
        /// Same pattern as NaturezaMaterial, joined through CodigoProduto and Material.Codigo.
        /// </summary>
        [Association(ThisKey = "CodigoProduto", OtherKey = "Codigo")]
        public Material Material { get; set; }

        /// <summary>
        /// A plain bool, so an item that never sets it is written as false.
        /// </summary>
        [Column(Name = "X_INDICADOR_DOACAO")]
        public bool IndicadorDoacao { get; set; }

        #region [ Novo Código Tributário Nacional - Estorno ]

        /// <summary>
        /// Unlike the other IBS and CBS fields, these are non-nullable. An unset value is stored as
        /// 0 and cannot be told apart from a real zero.
        /// </summary>
        [Column(Name = "VL_ESTORNO_IBS")]
        public decimal ValorEstornoIbs { get; set; }

        [Column(Name = "VL_ESTORNO_CBS")]
        public decimal ValorEstornoCbs { get; set; }

        #endregion
    }
}
