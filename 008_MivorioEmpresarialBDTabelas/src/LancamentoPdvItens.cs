/*
 * Maps each row of TBL_PDV_ITENS to one sold item of a PDV sale. A row holds material and CME
 * codes, descriptive texts, quantity and prices, and the tax rates, bases and values for ICMS,
 * PIS, COFINS, ISS and IPI, plus IBS, CBS and selective tax, along with discount, surcharge and
 * cancel flags. Every property is a plain auto-property, so no value is computed from another
 * here. Totals, bases and taxes hold whatever the caller set or the row held.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_PDV_ITENS")]
    public class LancamentoPdvItens
    {
        /// <summary>
        /// Not marked as identity, so linq2db sends this value on insert as it stands; the caller
        /// has to fill it, because an unset int goes in as 0.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)] public int Codigo { get; set; }
        /// <summary>
        /// CD_PDV and CD_ID are both marked as key, so linq2db updates and deletes by item filter
        /// on the sale code and the item code together and touch only that item.
        /// </summary>
        [Column(Name = "CD_PDV", IsPrimaryKey = true)] public int CodigoPdv { get; set; }
        /// <summary>
        /// Non-nullable ints such as this one are written as 0 when never set, never as NULL; only
        /// the int? codes further down can store NULL.
        /// </summary>
        [Column(Name = "CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name = "CD_CME")] public int CodigoCme { get; set; }
        [Column(Name = "DS_MATERIAL")] public string DescricaoMaterial { get; set; }
        [Column(Name = "DS_UNIDADE")] public string DescricaoUnidade { get; set; }
        /// <summary>
        /// Text columns are plain strings with no length or content check here; a null string is
        /// written as NULL.
        /// </summary>
        [Column(Name = "DS_SITTRIBUTARIA")] public string DescricaoSituacaoTributaria { get; set; }
        [Column(Name = "DS_NATUREZA")] public string DescricaoNatureza { get; set; }
        [Column(Name = "DS_CFOP")] public string DescricaoCfop { get; set; }
        [Column(Name = "DS_CME")] public string DescricaoCme { get; set; }
        /// <summary>
        /// Quantity and the value columns after it are stored exactly as set; nothing in this class
        /// rounds them or checks that the total matches quantity times unit price.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")] public decimal NumeroQuantidade { get; set; }
        [Column(Name = "VL_UNITARIO")] public decimal ValorUnitario { get; set; }
        [Column(Name = "VL_TOTAL")] public decimal ValorTotal { get; set; }
        [Column(Name = "AL_ICMS")] public decimal AliquotaIcms { get; set; }
        [Column(Name = "AL_ICMS_SUBST")] public decimal AliquotaIcmsSubstituicao { get; set; }
        [Column(Name = "AL_MARGEM_SUBST")] public decimal AliquotaMargemSubstituicao { get; set; }
        [Column(Name = "AL_PIS")] public decimal AliquotaPis { get; set; }
        [Column(Name = "AL_COFINS")] public decimal AliquotaCofins { get; set; }
        [Column(Name = "PR_REDUCAO")] public decimal PercentualReducao { get; set; }
        [Column(Name = "PR_COMISSAO")] public decimal PercentualComissao { get; set; }
        [Column(Name = "PR_DESCONTO")] public decimal PercentualDesconto { get; set; }
        [Column(Name = "VL_BASE_ICMS")] public decimal ValorBaseIcms { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")] public decimal ValorBaseIcmsSubstituicao { get; set; }
        [Column(Name = "VL_ICMS")] public decimal ValorIcms { get; set; }
        [Column(Name = "VL_ICMS_SUBST")] public decimal ValorIcmsSubstituicao { get; set; }
        [Column(Name = "VL_PIS")] public decimal ValorPis { get; set; }
        [Column(Name = "VL_COFINS")] public decimal ValorCofins { get; set; }
        [Column(Name = "VL_COMISSAO")] public decimal ValorComissao { get; set; }
        [Column(Name = "VL_DESCONTO_ITEM")] public decimal ValorDescontoItem { get; set; }
        [Column(Name = "VL_ISS")] public decimal ValorIss { get; set; }
        /// <summary>
        /// A cancelled item is marked only by this flag, not by any change to the key, so a sum
        /// over a sale's rows includes it unless the query filters on X_CANCELADO.
        /// </summary>
        [Column(Name = "X_CANCELADO")] public bool Cancelado { get; set; }
        [Column(Name = "VL_DESCONTO_RATEADO")] public decimal ValorDescontoRateado { get; set; }
        [Column(Name = "NR_SITTRIBUTARIA_ECF")] public string NumeroSituacaoTributariaEcf { get; set; }
        [Column(Name = "X_SERVICO")] public bool Servico { get; set; }
        [Column(Name = "AL_ISS")] public decimal AliquotaIss { get; set; }
        [Column(Name = "VL_BASE_ISS")] public decimal ValorBaseIss { get; set; }
        [Column(Name = "NR_SERIE")] public string NumeroSerie { get; set; }
        [Column(Name = "X_ALTEROU_DADO_BANCO")] public bool AlterouDadoBanco { get; set; }
        [Column(Name = "NR_CONTADOR_CUPOM_FISCAL")] public int NumeroContadorCupomFiscal { get; set; }
        [Column(Name = "NR_CUPOM_FISCAL")] public int NumeroCupomFiscal { get; set; }
        [Column(Name = "VL_ACRESCIMO_RATEADO")] public decimal ValorAcrescimoRateado { get; set; }
        [Column(Name = "X_PROMOCAO")] public bool Promocao { get; set; }
        [Column(Name = "VL_ACRESCIMO_ITEM")] public decimal ValorAcrescimoItem { get; set; }
        [Column(Name = "VL_BASE_PIS")] public decimal ValorBasePis { get; set; }
        [Column(Name = "VL_BASE_COFINS")] public decimal ValorBaseCofins { get; set; }
        [Column(Name = "CD_LOTE")] public int CodigoLote { get; set; }
        [Column(Name = "VL_MARGEM_CALCULADA")] public decimal ValorMargemCalculada { get; set; }
        [Column(Name = "PR_MARGEM_CALCULADA")] public decimal PercentualMargemCalculada { get; set; }
        [Column(Name = "PR_LUCRO_CALCULADO")] public decimal PercentualLucroCalcaulado { get; set; }
        /// <summary>
        /// CD_VENDEDOR is nullable, so an item without a seller is written as NULL instead of 0;
        /// the same holds for the almoxarifado, return CME, standalone PDV and promotion name codes
        /// below.
        /// </summary>
        [Column(Name = "CD_VENDEDOR")] public int? CodigoVendedor { get; set; }
        [Column(Name = "VL_RECEITA_PIS_COFINS")] public decimal ValorReceitaPisCofins { get; set; }
        [Column(Name = "CD_ALMOXARIFADO")] public int? CodigoAlmoxarifado { get; set; }
        [Column(Name = "CD_CME_DEVOLUCAO")] public int? CodigoCmeDevolucao { get; set; }
        [Column(Name = "CD_PDV_STANDALONE")] public int? CodigoPdvStandAlone { get; set; }
        [Column(Name = "NR_SERIE_STANDALONE")] public string NumeroSerieStandAlone { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF")] public decimal NumeroAliquotaTributosNf { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF")] public decimal ValorTributosNf { get; set; }
        [Column(Name = "CD_NOME_PROMOCAO")] public int? CodigoNomePromocao { get; set; }
        /// <summary>
        /// Unlike the nullable codes, both promotion dates are non-nullable DateTime, so an item
        /// with no promotion is written with DateTime.MinValue unless the caller sets a date.
        /// </summary>
        [Column(Name = "DT_INICIO_PROMOCAO")] public DateTime DataInicioPromocao { get; set; }
        [Column(Name = "DT_FIM_PROMOCAO")] public DateTime DataFimPromocao { get; set; }
        [Column(Name = "VL_IPI")] public decimal ValorIpi { get; set; }
        [Column(Name = "VL_BASE_IPI")] public decimal ValorBaseIpi { get; set; }
        [Column(Name = "AL_IPI")] public decimal AliquotaIpi { get; set; }
        [Column(Name = "VL_IPI_ACRESCIMO")] public decimal ValorIpiAcrescimo { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_FEDERAL")] public decimal NumeroAliquotaTributosNfFederal { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF_FEDERAL")] public decimal ValorTributosNfFederal { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_ESTADUAL")] public decimal NumeroAliquotaTributosNfEstadual { get; set; }
        /// <summary>
        /// The Column name decides the SQL column, not the property name, so the spelling of
        /// PercentualLucroCalcaulado, ValorTributsNfEstadual and ValorTributosNfMuniipal never
        /// reaches the database, and renaming any of them changes only the code that uses it.
        /// </summary>
        [Column(Name = "VL_TRIBUTOS_NF_ESTADUAL")] public decimal ValorTributsNfEstadual { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_MUNICIPAL")] public decimal NumeroAliquotaTributosNfMunicipal { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF_MUNICIPAL")] public decimal ValorTributosNfMuniipal { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_IMPORTADO_FEDERAL")] public decimal NumeroAliquotaNfImportadoFederal { get; set; }
        [Column(Name = "VL_TRIBUTOS_NF_IMPORTADO_FEDERAL")] public decimal ValorTributosNfImportadoFederal { get; set; }
        [Column(Name = "PR_ACRESCIMO")] public decimal PercentualAcrescimo { get; set; }
        [Column(Name = "X_ACRESCIMO_CANCELADO")] public bool AcrescimoCancelado { get; set; }
        [Column(Name = "X_DESCONTO_CANCELADO")] public bool DescontoCancelado { get; set; }
        /// <summary>
        /// CD_ITEM holds the item's sequence but is not marked as key, so two objects with the same
        /// sequence are told apart only by CD_ID and CD_PDV.
        /// </summary>
        [Column(Name = "CD_ITEM")] public int SequenciaItem { get; set; }
        [Column(Name = "VL_FRETE_RATEADO")] public decimal ValorFreteRateado { get; set; }
        /// <summary>
        /// These four tax values are decimal?, so an item without them is written as NULL, whereas
        /// every other decimal on this class is written as 0 when unset.
        /// </summary>
        [Column(Name = "VL_IBS_ESTADUAL")] public decimal? ValorIbsEstadual { get; set; }
        [Column(Name = "VL_IBS_MUNICIPAL")] public decimal? ValorIbsMunicipal { get; set; }
        [Column(Name = "VL_CBS")] public decimal? ValorCbs { get; set; }
        [Column(Name = "VL_IMPOSTO_SELETIVO")] public decimal? ValorImpostoSeletivo { get; set; }
    }
}
