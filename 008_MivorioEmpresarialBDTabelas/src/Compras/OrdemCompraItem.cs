/*
 * Maps TBL_COMPRAS_ORDEM_COMPRA_ITENS rows to OrdemCompraItem objects as plain LinqToDB-mapped
 * properties with no logic. CD_ORDEM_COMPRA and CD_ITEM together form the key, and the
 * CD_ORDEM_COMPRA value is what ties an item to an OrdemCompra row. Quantities, unit prices, tax
 * bases, rates and amounts are all stored as given; nothing here derives VL_TOTAL or any tax value
 * from the others.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    [Table(Name = "TBL_COMPRAS_ORDEM_COMPRA_ITENS")]
    public class OrdemCompraItem : TabelaBase
    {
        /// <summary>
        /// Both key properties are marked IsPrimaryKey, so LinqToDB builds the WHERE clause of an
        /// entity Update or Delete from CD_ORDEM_COMPRA and CD_ITEM together; neither is generated,
        /// so the caller sets both before inserting, for example order 15 with items 1, 2 and 3.
        /// </summary>
        [Column(Name = "CD_ORDEM_COMPRA", IsPrimaryKey = true)]
        public int CodigoOrdemCompra { get; set; }
        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }
        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }
        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }
        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }
        /// <summary>
        /// CD_ID is an identity but not part of the key: LinqToDB skips it on insert and update,
        /// and it plays no part in matching rows for updates or deletes.
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)]
        public int CodigoId { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO")]
        public int? CodigoCentroCusto { get; set; }
        /// <summary>
        /// The AL_ and PR_ columns are stored next to the VL_ amounts, but no formula links them in
        /// this class, so changing a rate or percentage does not change VL_ICMS, VL_IPI or any
        /// other amount.
        /// </summary>
        [Column(Name = "PR_REDUCAO")]
        public decimal PorcentagemReducao { get; set; }
        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }
        [Column(Name = "VL_UNITARIO_MOEDA")]
        public decimal ValorUnitarioMoeda { get; set; }
        [Column(Name = "VL_TOTAL_MOEDA")]
        public decimal ValorTotalMoeda { get; set; }
        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }
        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }
        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }
        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubst { get; set; }
        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }
        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }
        [Column(Name = "VL_CUSTO")]
        public decimal ValorCusto { get; set; }
        [Column(Name = "VL_PIS")]
        public decimal ValorPis { get; set; }
        [Column(Name = "VL_COFINS")]
        public decimal ValorCofins { get; set; }
        [Column(Name = "PR_PIS")]
        public decimal PorcentagemPis { get; set; }
        [Column(Name = "PR_COFINS")]
        public decimal PorcentagemCofins { get; set; }
        [Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA")]
        public decimal NumeroMargemSituacaoTributaria { get; set; }
        [Column(Name = "VL_FRETEAP")]
        public decimal ValorFreteap { get; set; }
        [Column(Name = "VL_FRETEAP_PIS")]
        public decimal ValorFreteapPis { get; set; }
        [Column(Name = "VL_FRETEAP_COFINS")]
        public decimal ValorFreteapCofins { get; set; }
        [Column(Name = "VL_FRETEAP_ICMS")]
        public decimal ValorFreteapIcms { get; set; }
        [Column(Name = "AL_ICMS_SUBST")]
        public decimal AliquotaIcmsSubst { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSubst { get; set; }
        [Column(Name = "CD_CLASSIFICACAO_ENTIDADE")]
        public int? CodigoClassificacaoEntidade { get; set; }
        [Column(Name = "VL_BASE_PIS")]
        public decimal ValorBasePis { get; set; }
        [Column(Name = "VL_BASE_COFINS")]
        public decimal ValorBaseCofins { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL")]
        public int? CodigoContaGerencial { get; set; }
        /// <summary>
        /// CD_UNIDADE_CONVERSAO is optional while the converted quantity and unit price are
        /// non-nullable decimals, so with no conversion unit they still hold a value, 0 on a new
        /// object.
        /// </summary>
        [Column(Name = "CD_UNIDADE_CONVERSAO")]
        public int? CodigoUnidadeConversao { get; set; }
        [Column(Name = "NR_QUANTIDADE_CONVERTIDA")]
        public decimal QuantidadeConvertida { get; set; }
        [Column(Name = "VL_UNITARIO_CONVERTIDO")]
        public decimal ValorUnitarioConvertido { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        [Column(Name = "PR_DESCONTO")]
        public decimal PorcentagemDesconto { get; set; }
        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }
        [Column(Name = "CD_CME")]
        public int? CodigoCme { get; set; }
        [Column(Name = "DS_CME")]
        public string DescricaoCme { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA")]
        public string CodigoSittributaria { get; set; }
        [Column(Name = "DT_ENTREGA")]
        public DateTime? DataEntrega { get; set; }
        [Column(Name = "CD_ORDEM_SERVICO")]
        public int? CodigoOrdemServico { get; set; }
        /// <summary>
        /// NR_SALDO and NR_SALDO_CONVERTIDO are nullable decimals, unlike the other quantities, so
        /// null is kept apart from 0.
        /// </summary>
        [Column(Name = "NR_SALDO")]
        public decimal? QuantidadeSaldo { get; set; }
        [Column(Name = "NR_SALDO_CONVERTIDO")]
        public decimal? QuantidadeSaldoConvertida { get; set; }
        [Column(Name = "AL_FUNRURAL")]
        public decimal AliquotaFunrural { get; set; }
        [Column(Name = "VL_FUNRURAL")]
        public decimal ValorFunrural { get; set; }
    }
}
