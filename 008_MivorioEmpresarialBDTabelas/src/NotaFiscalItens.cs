/*
 * Maps each row of TBL_NOTAS_FATURAMENTO_ITENS to a NotaFiscalItens object for LinqToDB, with one
 * auto-property per column and no logic of its own. LinqToDB reads the Table and Column attributes
 * both to build SQL and to fill or read the properties. The Name strings, not the property names,
 * decide which columns a query touches. Nullable properties (int?, decimal?) can carry NULL as
 * distinct from zero, while the plain value-type ones cannot. The only link to another table is
 * the NaturezaMaterial association, which is matched through CodigoCme.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// The class name and the table name differ, so any raw SQL written against this entity must
    /// use the Name given here.
    /// </summary>
    [TableAttribute(Name = "TBL_NOTAS_FATURAMENTO_ITENS")]
    public class NotaFiscalItens : TabelaBase
    {
        /// <summary>
        /// CD_ID is the only column marked IsPrimaryKey, so LinqToDB builds the WHERE clause of
        /// updates and deletes of a single object from Codigo alone.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Lot and warehouse are int?, so an item can be stored with no lot or warehouse at all,
        /// which is not the same as code 0.
        /// </summary>
        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int CodigoVendedor { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }

        /// <summary>
        /// DescricaoCfop, Material and Unidade are strings, so each may come back null when the
        /// column is empty.
        /// </summary>
        [Column(Name = "DS_CFOP")]
        public string DescricaoCfop { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string Material { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string Unidade { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_COFINS")]
        public int CodigoSituacaoTributariaCofins { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        [Column(Name = "Al_ICMS")]
        public decimal AliquotaIcms { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "VL_ISENTAS_ICMS")]
        public decimal ValorIsentasIcms { get; set; }

        [Column(Name = "VL_OUTRAS_ICMS")]
        public decimal ValorOutrasIcms { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }

        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }

        [Column(Name = "Vl_IPI")]
        public decimal ValorIpi { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSt { get; set; }

        [Column(Name = "Al_ICMS_SUBST")]
        public decimal AliquotaIcmsSt { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSt { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        /// <summary>
        /// This is a string property mapped to a DS_ column, unlike the PIS and COFINS situation
        /// codes, which are int; code that compares them must convert explicitly.
        /// </summary>
        [Column(Name = "DS_SITTRIBUTARIA")]
        public string CodigoSituacaoTributaria { get; set; }

        /// <summary>
        /// The property name mentions PIS and COFINS, but it maps only to VL_BASE_PIS, so filtering
        /// on ValorBasePisCofins queries that single column.
        /// </summary>
        [Column(Name = "VL_BASE_PIS")]
        public decimal ValorBasePisCofins { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_PIS")]
        public int CodigoSituacaoTributariaPis { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal AlicotaPis { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal ValorCofins { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal ValorPis { get; set; }

        [Column(Name = "AL_COFINS")]
        public decimal AlicotaCofins { get; set; }

        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSt { get; set; }

        [Column(Name = "CD_REGISTRO_ARMAMENTO")]
        public int? CodigoRegistroArmamento { get; set; }

        /// <summary>
        /// The property is named as an account code but maps to CD_TABELA_CONTABIL; searches for
        /// the column name will not find this property by its name.
        /// </summary>
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoContaContabil { get; set; }

        [Column(Name = "VL_AJUSTE_ICMS_SUBST")]
        public decimal ValorAjusteIcmsSt { get; set; }

        [Column(Name = "VL_FCP_ICMS")]
        public decimal ValorFcpIcms { get; set; }

        [Column(Name = "VL_AJUSTE_IPI")]
        public decimal ValorAjusteIpi { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }

        /// <summary>
        /// ValorDesconto maps to the apportioned-discount column, while ValorDescontoItem above
        /// maps to VL_DESCONTO_ITEM; the two are separate columns and are not derived from each
        /// other here.
        /// </summary>
        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_ICMS_RELATIVO_FCP_UF_DEST")]
        public decimal ValorIcmsRelativoFcpUfDestinatario { get; set; }

        [Column(Name = "AL_FCP")]
        public decimal AliquotaFcp { get; set; }

        [Column(Name = "AL_FCP_ST")]
        public decimal AliquotaFcpSt { get; set; }

        [Column(Name = "X_CONFERIDO")]
        public bool Conferido { get; set; }

        /// <summary>
        /// Conferido and QuantidadeConferida are independent columns; nothing in this class keeps
        /// them in step.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_CONFERIDA")]
        public decimal QuantidadeConferida { get; set; }

        [Column(Name = "NR_SEQUENCIAL_ARMAMENTO")]
        public int? SequencialArmamento { get; set; }

        /// <summary>
        /// From here on, the value columns are decimal?, so a row where they were never filled
        /// reads as null rather than 0; sums over them must handle null.
        /// </summary>
        [Column(Name = "VL_CUSTO_MEDIO")]
        public decimal? CustoMedio { get; set; }

        [Column(Name = "PR_REDUCAO")]
        public decimal? PercentualReducao { get; set; }

        [Column(Name = "VL_PIS_RETIDO")]
        public decimal? ValorPisRetido { get; set; }

        [Column(Name = "Vl_COFINS_RETIDO")]
        public decimal? ValorCofinsRetido { get; set; }

        [Column(Name = "VL_CSLL_RETIDO")]
        public decimal? ValorCsllRetido { get; set; }

        [Column(Name = "VL_IRRF_RETIDO")]
        public decimal? ValorIRRFRetido { get; set; }

        /// <summary>
        /// The CBS, IBS and selective-tax group keeps rate, reduction rate, base, value and
        /// effective rate as separate nullable columns; none of them is computed from the others in
        /// this class.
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

        /// <summary>
        /// These two codes are strings, so any leading zeros are kept exactly as stored.
        /// </summary>
        [Column(Name = "CD_CST_IBS_CBS")]
        public string CodigoCstIbsCbs { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }

        [Column(Name = "AL_EFETIVA_CBS")]
        public decimal? AliquotaEfetivaCbs { get; set; }

        [Column(Name = "AL_EFETIVA_IBS_ESTADUAL")]
        public decimal? AliquotaEfetivaIbsEstadual { get; set; }

        [Column(Name = "AL_EFETIVA_IBS_MUNICIPAL")]
        public decimal? AliquotaEfetivaIbsMunicipal { get; set; }

        /// <summary>
        /// FUST and FUNTTEL fields are non-nullable decimals, so a NULL in those columns cannot be
        /// held by these properties.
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
        /// ThisKey and OtherKey are member names given as strings, so renaming CodigoCme or
        /// NaturezaMaterial.Codigo breaks the join only at run time. LinqToDB fills this property
        /// only when a query asks for it, for example with LoadWith; otherwise it stays null.
        /// </summary>
        [Association(ThisKey = "CodigoCme", OtherKey = "Codigo")]
        public NaturezaMaterial NaturezaMaterial { get; set; }


		/// <summary>
		/// Declared as bool, so the mapped column is read as a true or false flag.
		/// </summary>
		[Column(Name = "X_INDICADOR_DOACAO")]
		public bool IndicadorDoacao { get; set; }

		[Column(Name = "VL_ESTORNO_IBS")]
		public decimal ValorEstornoIbs { get; set; }

		[Column(Name = "VL_ESTORNO_CBS")]
		public decimal ValorEstornoCbs { get; set; }

		/// <summary>
		/// ValorEstornoIbs, ValorEstornoCbs and this field are non-nullable, unlike the other IBS
		/// and CBS values above, so they read as 0 rather than null when they hold no amount.
		/// </summary>
		[Column(Name = "VL_ICMS_DESONERADO")]
		public decimal ValorIcmsDesonerado { get; set; }
	}
}
