/*
 * Maps each row of TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS to a NotaCompraItens object through
 * LinqToDB attributes, one property per column, with no logic of its own. A row is identified by
 * three key columns taken together. The remaining properties hold quantities, unit and total
 * values, and the rates, bases and amounts of each tax on the item. Properties typed int? or
 * decimal? can carry a database NULL, while the plain int and decimal ones always hold a number
 * once read. CodigoCme doubles as the join key to NaturezaMaterial.
 */
namespace Mivorio.Empresarial.BD.Tabelas
{
    using LinqToDB.Mapping;

    /// <summary>
    /// Table binds the class to this table, and every Column name below has to match a column in
    /// it.
    /// </summary>
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS")]
    public class NotaCompraItens : TabelaBase
    {
        /// <summary>
        /// CD_ENTRADA, CD_ITEM and CD_ID together form a composite primary key, so LinqToDB entity
        /// updates and deletes match a row only on all three values at once.
        /// </summary>
        [Column(Name = "CD_ENTRADA", IsPrimaryKey = true)]
        public int CodigoEntrada { get; set; }

        /// <summary>
        /// Codigo maps CD_ITEM and is only one part of the key, so on its own it does not pick out
        /// a row.
        /// </summary>
        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// CodigoId is the third key part and is not marked as identity, so an insert sends
        /// whatever the property holds, 0 if it was never set.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int CodigoId { get; set; }

        /// <summary>
        /// CodigoMaterial is a plain int with no association mapped here, and the material's name
        /// is stored separately in Material (DS_MATERIAL).
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// The general tax situation code is text, while the PIS, COFINS and combined PIS/COFINS
        /// situation codes below are nullable ints, so values cannot be moved between them without
        /// conversion.
        /// </summary>
        [Column(Name = "CD_SITTRIBUTARIA")]
        public string CodigoSituacaoTributaria { get; set; }

        [Column(Name = "DS_CFOP")]
        public string DescricaoCfop { get; set; }

        [Column(Name = "VL_RECEITA_PIS_COFINS")]
        public decimal ValorReceitaPisCofins { get; set; }

        /// <summary>
        /// ValorBasePisCofins is bound to VL_BASE_PIS only, and the COFINS base has its own
        /// property, ValorBaseCofins on VL_BASE_COFINS.
        /// </summary>
        [Column(Name = "VL_BASE_PIS")]
        public decimal ValorBasePisCofins { get; set; }

        /// <summary>
        /// Quantidade, QuantidadeConvertida and QuantidadePisCofins are separate stored columns,
        /// and none is derived from another in this class.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_PIS")]
        public int? CodigoSituacaoTributariaPis { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal AliquotaPis { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal ValorPis { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_COFINS")]
        public int? CodigoSituacaoTributariaCofins { get; set; }

        [Column(Name = "AL_COFINS")]
        public decimal AliquotaCofins { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal ValorCofins { get; set; }

        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string Material { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string Unidade { get; set; }

        /// <summary>
        /// Cme holds DS_CME as text, next to the numeric CodigoCme that the association uses.
        /// </summary>
        [Column(Name = "DS_CME")]
        public string Cme { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        [Column(Name = "VL_CUSTO_COMPRA")]
        public decimal ValorCustoCompra { get; set; }

        /// <summary>
        /// ValorTotal, ValorTotalCompra, ValorCustoCompra, ValorCustoOperacao and ValorCustoFinal
        /// are each stored as they are, and this class computes none of them from the others.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "VL_TOTAL_COMPRA")]
        public decimal ValorTotalCompra { get; set; }

        /// <summary>
        /// Column names such as Al_ICMS and Vl_IPI are mixed case, and the Name string is passed to
        /// LinqToDB exactly as written.
        /// </summary>
        [Column(Name = "Al_ICMS")]
        public decimal AliquotaIcms { get; set; }

        [Column(Name = "Al_ICMS_SUBST")]
        public decimal AliquotaIcmsSt { get; set; }

        [Column(Name = "AL_MARGEM_SUBST")]
        public decimal AliquotaMargemSt { get; set; }

        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSt { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }

        [Column(Name = "PR_REDUCAO")]
        public decimal PorcentagemReducao { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSt { get; set; }

        [Column(Name = "Vl_IPI")]
        public decimal ValorIpi { get; set; }

        [Column(Name = "VL_FRETEAP")]
        public decimal ValorFreteAp { get; set; }

        [Column(Name = "VL_FRETENF")]
        public decimal ValorFreteNf { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "VL_OUTROS")]
        public decimal ValorOutras { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_BASE_FUNRURAL")]
        public decimal ValorBaseFunrural { get; set; }

        [Column(Name = "VL_FUNRURAL")]
        public decimal ValorFunrural { get; set; }

        [Column(Name = "VL_CUSTO_OPERACAO")]
        public decimal ValorCustoOperacao { get; set; }

        [Column(Name = "DS_NATUREZA")]
        public string Natureza { get; set; }

        /// <summary>
        /// The accounting, history and batch codes are nullable: null writes NULL to the column,
        /// while 0 writes the number 0.
        /// </summary>
        [Column(Name = "CD_CONTA_CONTABIL")]
        public int? CodigoContaContabil { get; set; }

        [Column(Name = "CD_HISTORICO")]
        public int? CodigoHistorico { get; set; }

        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }

        [Column(Name = "VL_AJUSTE_BASE_ICMS")]
        public decimal ValorAjusteBaseIcms { get; set; }

        [Column(Name = "VL_AJUSTE_BASE_ICMS_SUBST")]
        public decimal ValorAjusteBaseIcmsSt { get; set; }

        [Column(Name = "VL_AJUSTE_ICMS")]
        public decimal ValorAjusteIcms { get; set; }

        [Column(Name = "VL_AJUSTE_ICMS_SUBST")]
        public decimal ValorAjusteIcmsSt { get; set; }

        [Column(Name = "VL_AJUSTE_BASE_IPI")]
        public decimal ValorAjusteBaseIpi { get; set; }

        [Column(Name = "VL_AJUSTE_IPI")]
        public decimal ValorAjusteIpi { get; set; }

        [Column(Name = "PR_DESCONTO")]
        public decimal PorcentagemDesconto { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "VL_UNITARIO_PAUTA_FILIAL")]
        public decimal ValorUnitarioPautaFilial { get; set; }

        [Column(Name = "VL_UNITARIO_PAUTA_ENTIDADE")]
        public decimal ValorUnitarioPautaEntidade { get; set; }

        /// <summary>
        /// Foreign-currency unit and total values sit beside the ordinary ones, and nothing here
        /// converts between them.
        /// </summary>
        [Column(Name = "VL_UNITARIO_MOEDA")]
        public decimal ValorUnitarioMoeda { get; set; }

        [Column(Name = "VL_TOTAL_MOEDA")]
        public decimal ValorTotalMoeda { get; set; }

        [Column(Name = "VL_OUTROS_CUSTOS")]
        public decimal ValorOutrosCustos { get; set; }

        /// <summary>
        /// ValorFreteAp has companion columns for PIS, COFINS and ICMS, each read and written
        /// independently of it.
        /// </summary>
        [Column(Name = "VL_FRETEAP_PIS")]
        public decimal ValorFreteApPis { get; set; }

        [Column(Name = "VL_FRETEAP_COFINS")]
        public decimal ValorFreteApCofins { get; set; }

        [Column(Name = "VL_FRETEAP_ICMS")]
        public decimal ValorFreteApIcms { get; set; }

        [Column(Name = "VL_ISENTAS_ICMS")]
        public decimal ValorIsentasIcms { get; set; }

        [Column(Name = "VL_OUTRAS_ICMS")]
        public decimal ValorOutrasIcms { get; set; }

        /// <summary>
        /// CodigoUnidadeConversao can be NULL, but QuantidadeConvertida and ValorUnitarioConvertido
        /// are plain decimals and cannot.
        /// </summary>
        [Column(Name = "CD_UNIDADE_CONVERSAO")]
        public int? CodigoUnidadeConversao { get; set; }

        [Column(Name = "VL_OUTRAS_DESPESAS")]
        public decimal ValorOutrasDespesas { get; set; }

        [Column(Name = "NR_QUANTIDADE_CONVERTIDA")]
        public decimal QuantidadeConvertida { get; set; }

        [Column(Name = "VL_UNITARIO_CONVERTIDO")]
        public decimal ValorUnitarioConvertido { get; set; }

        [Column(Name = "AL_ICMS_ANTIGA")]
        public decimal AliquotaIcmsAntiga { get; set; }

        [Column(Name = "VL_DESPESAS_ACESSORIAS")]
        public decimal ValorDespesasAcessorias { get; set; }

        [Column(Name = "VL_CUSTO_FINAL")]
        public decimal ValorCustoFinal { get; set; }

        [Column(Name = "PR_REDUCAO_ST")]
        public decimal PorcentagemReducaoSt { get; set; }

        [Column(Name = "VL_BASE_COFINS")]
        public decimal ValorBaseCofins { get; set; }

        /// <summary>
        /// Cost centre, management account, warehouse, return item and service order codes are all
        /// int?, so code reading them needs a null check before using the value.
        /// </summary>
        [Column(Name = "CD_CENTRO_CUSTO")]
        public int? CodigoCentroCusto { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL")]
        public int? CodigoContaGerencial { get; set; }

        [Column(Name = "VL_ST_GUIA")]
        public decimal ValorStGuia { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS")]
        public int? CodigoSituacaoTributariaPisCofins { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        [Column(Name = "VL_OUTROS_CREDITOS")]
        public decimal ValorOutrosCreditos { get; set; }

        [Column(Name = "CD_ITEM_DEVOLUCAO")]
        public int? CodigoItemDevolucao { get; set; }

        [Column(Name = "CD_ORDEM_SERVICO")]
        public int? CodigoOrdemServico { get; set; }

        /// <summary>
        /// The GRADE value, base and rates for ICMS and ICMS ST are separate columns from the
        /// ordinary ICMS ST ones and are not derived from them.
        /// </summary>
        [Column(Name = "VL_ICMS_SUBST_GRADE")]
        public decimal ValorIcmsStGrade { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST_GRADE")]
        public decimal ValorBaseIcmsStGrade { get; set; }

        [Column(Name = "NR_QUANTIDADE_PIS_COFINS")]
        public decimal QuantidadePisCofins { get; set; }

        [Column(Name = "NR_QUALIFICACAO_FORNECEDOR")]
        public int QualificacaoFornecedor { get; set; }

        [Column(Name = "AL_MVA_AJUSTAVEL")]
        public decimal AliquotaMvaAjustavel { get; set; }

        [Column(Name = "AL_ICMS_SUBST_GRADE")]
        public decimal AliquotaIcmsStGrade { get; set; }

        [Column(Name = "VL_ICMS_GUIA_GNRE")]
        public decimal ValorIcmsGuiaGnre { get; set; }

        [Column(Name = "AL_ICMS_GRADE")]
        public decimal AliquotaIcmsGrade { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }

        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSt { get; set; }        

        /// <summary>
        /// PorcentagemFcpSt is decimal? while PorcentagemFcp below is plain decimal, so only the ST
        /// percentage needs handling for null.
        /// </summary>
        [Column(Name = "PR_FCP_ST")]
        public decimal? PorcentagemFcpSt { get; set; }

        [Column(Name = "PR_FCP")]
        public decimal PorcentagemFcp { get; set; }        

        [Column(Name = "VL_FCP_ICMS")]
        public decimal ValorFcpIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST_RETIDO")]
        public decimal ValorBaseIcmsStRetido { get; set; }        

        [Column(Name = "VL_ICMS_SUBST_RETIDO")]
        public decimal ValorIcmsStRetido { get; set; }

        [Column(Name = "PR_ST")]
        public decimal PorcentagemSt { get; set; }

        [Column(Name = "VL_ICMS_SUBSTITUTO")]
        public decimal ValorIcmsSubstituto { get; set; }

        [Column(Name = "VL_ICMS_MONO")]
        public decimal ValorIcmsMonofasico { get; set; }

        /// <summary>
        /// The municipal IBS block holds nine values: the nominal, deferral, effective, reduction
        /// and regular rates, then the base, amount, deferral amount and regular amount. The Cidade
        /// mapping declares AliquotaIbsMunicipal as plain decimal, so copying from a city to an
        /// item converts implicitly, while copying back needs a null check.
        /// </summary>
        [Column(Name = "AL_IBS_MUNICIPAL")]
        public decimal? AliquotaIbsMunicipal { get; set; }

        [Column(Name = "AL_DIFERIMENTO_IBS_MUNICIPAL")]
        public decimal? AliquotaDiferimentoIbsMunicipal { get; set; }

        [Column(Name = "AL_EFETIVA_IBS_MUNICIPAL")]
        public decimal? AliquotaEfetivaIbsMunicipal { get; set; }

        [Column(Name = "AL_REDUCAO_IBS_MUNICIPAL")]
        public decimal? AliquotaReducaoIbsMunicipal { get; set; }

        [Column(Name = "AL_IBS_MUNICIPAL_REGULAR")]
        public decimal? AliquotaRegularIbsMunicipal { get; set; }

        [Column(Name = "VL_BASE_IBS_MUNICIPAL")]
        public decimal? ValorBaseIbsMunicipal { get; set; }

        [Column(Name = "VL_IBS_MUNICIPAL")]
        public decimal? ValorIbsMunicipal { get; set; }

        /// <summary>
        /// This and the other deferral and regular amounts for IBS and CBS are nullable decimal,
        /// like their rates and bases.
        /// </summary>
        [Column(Name = "VL_DIFERIMENTO_IBS_MUNICIPAL")]
        public decimal? ValorDiferimentoIbsMunicipal { get; set; }

        [Column(Name = "VL_IBS_MUNICIPAL_REGULAR")]
        public decimal? ValorRegularIbsMunicipal { get; set; }

        /// <summary>
        /// The state IBS block repeats the nine-column layout of the municipal block, using the
        /// ESTADUAL suffix.
        /// </summary>
        [Column(Name = "AL_IBS_ESTADUAL")]
        public decimal? AliquotaIbsEstadual { get; set; }

        [Column(Name = "AL_DIFERIMENTO_IBS_ESTADUAL")]
        public decimal? AliquotaDiferimentoIbsEstadual { get; set; }

        [Column(Name = "AL_EFETIVA_IBS_ESTADUAL")]
        public decimal? AliquotaEfetivaIbsEstadual { get; set; }

        [Column(Name = "AL_REDUCAO_IBS_ESTADUAL")]
        public decimal? AliquotaReducaoIbsEstadual { get; set; }

        [Column(Name = "AL_IBS_ESTADUAL_REGULAR")]
        public decimal? AliquotaRegularIbsEstadual { get; set; }

        [Column(Name = "VL_BASE_IBS_ESTADUAL")]
        public decimal? ValorBaseIbsEstadual { get; set; }

        [Column(Name = "VL_IBS_ESTADUAL")]
        public decimal? ValorIbsEstadual { get; set; }

        [Column(Name = "VL_DIFERIMENTO_IBS_ESTADUAL")]
        public decimal? ValorDiferimentoIbsEstadual { get; set; }

        [Column(Name = "VL_IBS_ESTADUAL_REGULAR")]
        public decimal? ValorRegularIbsEstadual { get; set; }

        /// <summary>
        /// The CBS block repeats the same nine-column layout once more.
        /// </summary>
        [Column(Name = "AL_CBS")]
        public decimal? AliquotaCbs { get; set; }

        [Column(Name = "AL_DIFERIMENTO_CBS")]
        public decimal? AliquotaDiferimentoCbs { get; set; }

        [Column(Name = "AL_EFETIVA_CBS")]
        public decimal? AliquotaEfetivaCbs { get; set; }

        [Column(Name = "AL_REDUCAO_CBS")]
        public decimal? AliquotaReducaoCbs { get; set; }

        [Column(Name = "AL_CBS_REGULAR")]
        public decimal? AliquotaRegularCbs { get; set; }

        [Column(Name = "VL_BASE_CBS")]
        public decimal? ValorBaseCbs { get; set; }

        [Column(Name = "VL_CBS")]
        public decimal? ValorCbs { get; set; }

        [Column(Name = "VL_DIFERIMENTO_CBS")]
        public decimal? ValorDiferimentoCbs { get; set; }

        [Column(Name = "VL_CBS_REGULAR")]
        public decimal? ValorRegularCbs { get; set; }

        /// <summary>
        /// A single CST code and a single classification code, both strings, cover the municipal
        /// IBS, state IBS and CBS blocks together.
        /// </summary>
        [Column(Name = "CD_CST_IBS_CBS")]
        public string CodigoCstIbsCbs { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }

        //IMPOSTO SELETIVO
        [Column(Name = "VL_BASE_IMPOSTO_SELETIVO")]
        public decimal? ValorBaseImpostoSeletivo { get; set; }

        /// <summary>
        /// The selective tax has only a base, a rate and an amount, all nullable, without the
        /// deferral and regular columns of IBS and CBS.
        /// </summary>
        [Column(Name = "AL_IMPOSTO_SELETIVO")]
        public decimal? AliquotaImpostoSeletivo { get; set; }

        [Column(Name = "VL_IMPOSTO_SELETIVO")]
        public decimal? ValorImpostoSeletivo { get; set; }

        /// <summary>
        /// ValorIcmsDesonerado is nullable, unlike ValorIcms and the other ICMS values above, which
        /// are plain decimal.
        /// </summary>
        [Column(Name = "VL_ICMS_DESONERADO")]
        public decimal? ValorIcmsDesonerado { get; set; }

        /// <summary>
        /// The association joins CodigoCme to NaturezaMaterial.Codigo by property name. Because
        /// CodigoCme is a non-nullable int, every row carries some code. The related object is not
        /// filled on a plain read, so a query has to load it, for example with LoadWith, or use it
        /// inside the query expression.
        /// </summary>
        [Association(ThisKey = "CodigoCme", OtherKey = "Codigo")]
        public NaturezaMaterial NaturezaMaterial { get; set; }
    }
}
