/*
 * Maps TBL_PEDIDOS_ITENS rows to PedidoItem for LinqToDB, one row per order line. Each row holds
 * the material and its descriptions, the users who created and changed it, quantities, weights and
 * dimensions, tax rates and bases, percentages and money values, and IBS/CBS tax codes. CD_ID is
 * the only declared key and is left out of both INSERT and UPDATE statements, while every other
 * mapped property is written as set. All numeric columns are non-nullable decimal, int or bool,
 * except CD_CME, which is int?.
 */
using System;
using LinqToDB;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_ITENS")]
    public class PedidoItem
    {
        #region CAMPOS 
        /// <summary>
        /// SkipOnInsert keeps CD_ID out of INSERT, so its value comes from the database side, and a
        /// plain Insert leaves CodigoId on the object unchanged. SkipOnUpdate keeps it out of SET,
        /// while as the key it still drives the WHERE of key-based updates and deletes.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int CodigoId { get; set; }
        /// <summary>
        /// CodigoPedido and CodigoItem place the line within an order but are not declared keys, so
        /// LinqToDB matches rows only by CD_ID.
        /// </summary>
        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        /// <summary>
        /// Null when the line has no CD_CME value; its text is held in DescricaoNatureza.
        /// </summary>
        [Column(Name = "CD_CME")]
        public int? CodigoNatureza { get; set; }
        [Column(Name = "DS_CME")]
        public string DescricaoNatureza { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "CD_VENDEDOR")]
        public int CodigoVendedor { get; set; }
        /// <summary>
        /// Both dates are plain DateTime, so an unset property is written as DateTime.MinValue
        /// rather than NULL.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// These text columns are plain strings, with no length limit declared in the mapping.
        /// </summary>
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }
        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }
        [Column(Name = "DS_OBS")]
        public string DescricaoObservacao { get; set; }
        /// <summary>
        /// X_PROMOCAO maps to a bool, so the provider converts the stored flag to true or false.
        /// </summary>
        [Column(Name = "X_PROMOCAO")]
        public bool Promocao { get; set; }
        /// <summary>
        /// Columns prefixed NR_ hold quantities, weights and measures, typed decimal even where the
        /// property name starts with Valor.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal ValorQuantidade { get; set; }
        [Column(Name = "NR_PESO")]
        public decimal ValorPeso { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal ValorPesoLiquido { get; set; }
        [Column(Name = "NR_QUANTIDADE_VOLUME")]
        public decimal ValorQuantidadeVolume { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO_VOLUME")]
        public decimal ValorPesoLiquidoVolume { get; set; }
        [Column(Name = "NR_PESO_BRUTO_VOLUME")]
        public decimal ValorPesoBrutoVolume { get; set; }
        /// <summary>
        /// NR_VOLUME is the one int among these counts; NR_VOLUMES_CALCULADOS below stays decimal.
        /// </summary>
        [Column(Name = "NR_VOLUME")]
        public int ValorVolume { get; set; }
        [Column(Name = "NR_QUANTIDADE_FATURADA")]
        public decimal ValorQuantidadeFaturada { get; set; }
        [Column(Name = "NR_ALTURA_ITEM")]
        public decimal ValorAlturaItem { get; set; }
        [Column(Name = "NR_LARGURA_ITEM")]
        public decimal ValorLarguraItem { get; set; }
        [Column(Name = "NR_ALTURA")]
        public decimal ValorAltura { get; set; }
        [Column(Name = "NR_INDICE_PESO")]
        public decimal IndicePeso { get; set; }
        [Column(Name = "NR_LARGURA")]
        public decimal ValorLargura { get; set; }
        [Column(Name = "NR_ESPESSURA")]
        public decimal ValorEspessura { get; set; }
        [Column(Name = "NR_QUANTIDADE_METRAGEM")]
        public decimal QuantidadeMetragem { get; set; }
        [Column(Name = "NR_COMPRIMENTO")]
        public decimal Comprimento { get; set; }
        [Column(Name = "NR_VOLUMES_CALCULADOS")]
        public decimal ValorVolumesCalculados { get; set; }
        [Column(Name = "NR_QUANTIDADE_PRODUTO_PRINCIPAL_FT")]
        public decimal ValorQuantidadeProdutoPrincipalFt { get; set; }
        /// <summary>
        /// AL_ columns are tax rates and PR_ columns are percentages, stored as given with no scale
        /// implied by the class.
        /// </summary>
        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }
        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }
        /// <summary>
        /// The column name is passed to LinqToDB exactly as spelled, mixed case included, as with
        /// Vl_IPI, Vl_PIS and Vl_COFINS below.
        /// </summary>
        [Column(Name = "Al_ICMS_SUBST")]
        public decimal AliquotaIcmsSubst { get; set; }
        [Column(Name = "AL_MARGEM_SUBST")]
        public decimal AliquotaMargemSubst { get; set; }
        [Column(Name = "AL_PIS")]
        public decimal AliquotaPis { get; set; }
        [Column(Name = "AL_COFINS")]
        public decimal AliquotaCofins { get; set; }
        [Column(Name = "AL_ICMS_ANTIGA")]
        public decimal AliquotaIcmsAntiga { get; set; }
        [Column(Name = "PR_COMISSAO")]
        public decimal PercentualComissao { get; set; }
        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }
        [Column(Name = "PR_REDUCAO")]
        public decimal PercentualReducao { get; set; }
        [Column(Name = "PR_DESCONTO_AUTOMATICO")]
        public decimal PercentualDescontoAutomatico { get; set; }
        [Column(Name = "PR_REDUCAO_ST")]
        public decimal PercentualReducaoSt { get; set; }
        [Column(Name = "PR_MARGEM_CALCULADA")]
        public decimal PercentualMargemCalculada { get; set; }
        [Column(Name = "PR_LUCRO_CALCULADO")]
        public decimal PercentualLucroCalculado { get; set; }
        /// <summary>
        /// VL_ columns are money amounts, and the class derives none of them from the others; for
        /// example, ValorTotal is not computed from ValorQuantidade and ValorUnitario here.
        /// </summary>
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        /// <summary>
        /// Tax bases and amounts come in pairs, such as VL_BASE_ICMS with VL_ICMS and VL_BASE_IPI
        /// with Vl_IPI, and each is written independently.
        /// </summary>
        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSubst { get; set; }
        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }
        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubst { get; set; }
        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }
        [Column(Name = "Vl_IPI")]
        public decimal ValorIpi { get; set; }
        [Column(Name = "Vl_PIS")]
        public decimal ValorPis { get; set; }
        [Column(Name = "Vl_COFINS")]
        public decimal ValorCofins { get; set; }
        [Column(Name = "VL_COMISSAO")]
        public decimal ValorComissao { get; set; }
        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }
        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }
        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }
        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal ValorDescontoRateado { get; set; }
        [Column(Name = "VL_PRE_EMPREGO")]
        public decimal ValorPreEmprego { get; set; }
        [Column(Name = "VL_ROYLATIE")]
        public decimal ValorRoylatie { get; set; }
        /// <summary>
        /// The MOEDA values sit beside the plain VL_UNITARIO and VL_TOTAL and are stored separately
        /// from them.
        /// </summary>
        [Column(Name = "VL_UNITARIO_MOEDA")]
        public decimal ValorUnitarioMoeda { get; set; }
        [Column(Name = "VL_TOTAL_MOEDA")]
        public decimal ValorTotalMoeda { get; set; }
        [Column(Name = "VL_DESCONTO_AUTOMATICO")]
        public decimal ValorDescontoAutomatico { get; set; }
        [Column(Name = "VL_UNITARIO_VENDA")]
        public decimal ValorUnitarioVenda { get; set; }
        /// <summary>
        /// VL_BASE_II and VL_II pair a base with its amount, like the other taxes.
        /// </summary>
        [Column(Name = "VL_BASE_II")]
        public decimal ValorBaseIi { get; set; }
        [Column(Name = "VL_II")]
        public decimal ValorIi { get; set; }
        [Column(Name = "VL_M2")]
        public decimal ValorM2 { get; set; }
        [Column(Name = "VL_BASE_PIS")]
        public decimal ValorBasePis { get; set; }
        [Column(Name = "VL_BASE_COFINS")]
        public decimal ValorBaseCofins { get; set; }
        [Column(Name = "VL_IRRF")]
        public decimal ValorIrrf { get; set; }
        [Column(Name = "VL_FRETE_FOB")]
        public decimal ValorFreteFob { get; set; }
        [Column(Name = "VL_M2_CALCULADO")]
        public decimal ValorM2Calculado { get; set; }
        [Column(Name = "VL_UNITARIO_FRETE")]
        public decimal ValorUnitarioFrete { get; set; }
        [Column(Name = "VL_MARGEM_CALCULADA")]
        public decimal ValorMargemCalculada { get; set; }
        /// <summary>
        /// Net unit and total values are stored columns, not calculated from the gross ones by this
        /// class.
        /// </summary>
        [Column(Name = "VL_UNITARIO_LIQUIDO")]
        public decimal ValorUnitarioLiquido { get; set; }
        [Column(Name = "VL_TOTAL_LIQUIDO")]
        public decimal ValorTotalLiquido { get; set; }
        [Column(Name = "VL_RECEITA_PIS_COFINS")]
        public decimal ValorReceitaPisCofins { get; set; }
        [Column(Name = "VL_UNITARIO_SEM_TROCA")]
        public decimal ValorUnitarioSemTroca { get; set; }
        [Column(Name = "VL_DESCONTO_PIS_COFINS")]
        public decimal ValorDescontoPisCofins { get; set; }
        [Column(Name = "VL_UNITARIO_ST")]
        public decimal ValorUnitarioSt { get; set; }
        /// <summary>
        /// FCP rates and values follow the same AL_ and VL_ split used above.
        /// </summary>
        [Column(Name = "AL_FCP")]
        public decimal AliquotaFcp { get; set; }
        [Column(Name = "AL_FCP_ST")]
        public decimal AliquotaFcpSt { get; set; }
        [Column(Name = "VL_FCP_ICMS")]
        public decimal ValorFcpIcms { get; set; }
        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSt { get; set; }
        /// <summary>
        /// CST and tax classification codes for IBS/CBS are strings, so leading zeros survive and
        /// null is allowed.
        /// </summary>
        [Column(Name = "CD_CST_IBS_CBS")]
        public string CodigoCstIbsCbs { get; set; }
        [Column(Name = "CD_CLASSIFICACAO_TRIBUTARIA_IBS_CBS")]
        public string CodigoClassificacaoTributariaIbsCbs { get; set; }

        #endregion 
    }
}
