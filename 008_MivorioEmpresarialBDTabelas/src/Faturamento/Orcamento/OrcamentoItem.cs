/*
 * LinqToDB mapping of one quote item in TBL_ORCAMENTOS_ITENS. It covers the material, quantity and
 * prices, plus taxes such as IPI, ICMS, ST, PIS, COFINS and FCP. It also holds discounts and
 * surcharges, commission and margin, promotion, dimension, currency and delivery data. Every
 * amount is stored independently and nothing here derives one field from another. For example,
 * setting Quantidade from 2 to 3 leaves ValorTotal as it was until the caller recomputes it. The
 * class inherits from TabelaBase and can load the related PontoRetirada through an association.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Orcamento;

[Table(Name = "TBL_ORCAMENTOS_ITENS")]
public class OrcamentoItem : TabelaBase
{
    /// <summary>
    /// CD_ORCAMENTO, CD_ITEM and CD_ID are all marked IsPrimaryKey, so LinqToDB matches rows on
    /// updates and deletes by all three together.
    /// </summary>
    [Column(Name = "CD_ORCAMENTO", IsPrimaryKey = true)]
    public int CodigoOrcamento { get; set; }

    [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
    public int CodigoItem { get; set; }

    [Column(Name = "CD_MATERIAL")]
    public int CodigoMaterial { get; set; }

    /// <summary>
    /// Defaults to string.Empty so a new item does not insert null here; DescricaoUnidade does the
    /// same, while the other strings start as null.
    /// </summary>
    [Column(Name = "DS_MATERIAL")]
    public string DescricaoMaterial { get; set; } = string.Empty;

    [Column(Name = "NR_QUANTIDADE")]
    public decimal Quantidade { get; set; }

    [Column(Name = "DS_UNIDADE")]
    public string DescricaoUnidade { get; set; } = string.Empty;

    [Column(Name = "VL_UNITARIO")]
    public decimal ValorUnitario { get; set; }

    /// <summary>
    /// Stored as given; not computed from Quantidade and ValorUnitario.
    /// </summary>
    [Column(Name = "VL_TOTAL")]
    public decimal ValorTotal { get; set; }

    /// <summary>
    /// Rates and the IPI/ICMS values below are separate columns, so changing a rate does not change
    /// its value.
    /// </summary>
    [Column(Name = "AL_IPI")]
    public decimal AliquotaIpi { get; set; }

    [Column(Name = "AL_ICMS")]
    public decimal AliquotaIcms { get; set; }

    [Column(Name = "VL_IPI")]
    public decimal ValorIpi { get; set; }

    [Column(Name = "VL_ICMS")]
    public decimal ValorIcms { get; set; }

    /// <summary>
    /// Identity key skipped on both insert and update: the database assigns it, and it is never
    /// written back even if changed in memory.
    /// </summary>
    [Column(Name = "CD_ID", IsIdentity = true, IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
    public int Codigo { get; set; }

    [Column(Name = "DS_MOTIVO_VL_UNITARIO")]
    public string DescricaoMotivoVlUnitario { get; set; }

    /// <summary>
    /// Nullable, as are the other optional references below (tabela de preço, CME, vendedor,
    /// almoxarifado and so on), meaning the item may have none.
    /// </summary>
    [Column(Name = "CD_LOTE")]
    public int? CodigoLote { get; set; }

    /// <summary>
    /// Discount is kept as a value, a percentage and an apportioned value, each saved as set with
    /// no consistency check here.
    /// </summary>
    [Column(Name = "VL_DESCONTO")]
    public decimal ValorDesconto { get; set; }

    [Column(Name = "PR_DESCONTO")]
    public decimal PercentualDesconto { get; set; }

    [Column(Name = "VL_DESCONTO_RATEADO")]
    public decimal ValorDescontoRateado { get; set; }

    [Column(Name = "DS_OBS")]
    public string DescricaoObs { get; set; }

    [Column(Name = "X_PROMOCAO")]
    public bool BoolPromocao { get; set; }

    [Column(Name = "CD_TABELA_PRECO")]
    public int? CodigoTabelaPreco { get; set; }

    [Column(Name = "VL_OUTRAS")]
    public decimal ValorOutras { get; set; }

    [Column(Name = "VL_FRETE")]
    public decimal ValorFrete { get; set; }

    /// <summary>
    /// Cancellation is a flag on the row; the item's other data is kept unchanged.
    /// </summary>
    [Column(Name = "X_CANCELADO")]
    public bool BoolCancelado { get; set; }

    [Column(Name = "X_ALTEROU_DADO_BANCO")]
    public bool BoolAlterouDadoBanco { get; set; }

    [Column(Name = "CD_CME")]
    public int? CodigoCme { get; set; }

    [Column(Name = "DS_CME")]
    public string DescricaoCme { get; set; }

    /// <summary>
    /// Substitution-tax rate and margin; their base and value are the separate VL_BASE_ICMS_SUBST
    /// and VL_ICMS_SUBST columns further down.
    /// </summary>
    [Column(Name = "Al_ICMS_SUBST")]
    public decimal AliquotaIcmsSubstituicaoTributaria { get; set; }

    [Column(Name = "AL_MARGEM_SUBST")]
    public decimal AliquotaMargemSubst { get; set; }

    [Column(Name = "AL_PIS")]
    public decimal AliquotaPis { get; set; }

    [Column(Name = "AL_COFINS")]
    public decimal AliquotaCofins { get; set; }

    [Column(Name = "VL_BASE_ICMS")]
    public decimal ValorBaseIcms { get; set; }

    [Column(Name = "VL_BASE_ICMS_SUBST")]
    public decimal ValorBaseIcmsSubst { get; set; }

    [Column(Name = "VL_ICMS_SUBST")]
    public decimal ValorIcmsSubst { get; set; }

    [Column(Name = "VL_BASE_IPI")]
    public decimal ValorBaseIpi { get; set; }

    [Column(Name = "Vl_PIS")]
    public decimal ValorPis { get; set; }

    [Column(Name = "Vl_COFINS")]
    public decimal ValorCofins { get; set; }

    [Column(Name = "VL_BASE_PIS")]
    public decimal ValorBasePis { get; set; }

    [Column(Name = "VL_BASE_COFINS")]
    public decimal ValorBaseCofins { get; set; }

    [Column(Name = "VL_IRRF")]
    public decimal ValorIrrf { get; set; }

    [Column(Name = "AL_ICMS_ANTIGA")]
    public decimal AliquotaIcmsAntiga { get; set; }

    [Column(Name = "VL_SEGURO")]
    public decimal ValorSeguro { get; set; }

    /// <summary>
    /// Reduction percentages for the ICMS and ST bases, kept apart from the stored base values.
    /// </summary>
    [Column(Name = "PR_REDUCAO")]
    public decimal PorcentagemReducao { get; set; }

    [Column(Name = "PR_REDUCAO_ST")]
    public decimal PorcentagemReducaoSt { get; set; }

    [Column(Name = "PR_COMISSAO")]
    public decimal PorcentagemComissao { get; set; }

    [Column(Name = "VL_COMISSAO")]
    public decimal ValorComissao { get; set; }

    [Column(Name = "VL_PRE_EMPREGO")]
    public decimal ValorPreEmprego { get; set; }

    [Column(Name = "VL_MARGEM_CALCULADA")]
    public decimal ValorMargemCalculada { get; set; }

    [Column(Name = "PR_MARGEM_CALCULADA")]
    public decimal PorcentagemMargemCalculada { get; set; }

    [Column(Name = "PR_LUCRO_CALCULADO")]
    public decimal PorcentagemLucroCalculado { get; set; }

    /// <summary>
    /// Net unit and total values are stored alongside the gross ones and are not derived from them
    /// here.
    /// </summary>
    [Column(Name = "VL_UNITARIO_LIQUIDO")]
    public decimal ValorUnitarioLiquido { get; set; }

    [Column(Name = "VL_TOTAL_LIQUIDO")]
    public decimal ValorTotalLiquido { get; set; }

    [Column(Name = "CD_VENDEDOR")]
    public int? CodigoVendedor { get; set; }

    [Column(Name = "CD_ALMOXARIFADO")]
    public int? CodigoAlmoxarifado { get; set; }

    [Column(Name = "NR_SITTRIBUTARIA_ECF")]
    public string NumeroSittributariaEcf { get; set; }

    [Column(Name = "CD_DEPARTAMENTO")]
    public int? CodigoDepartamento { get; set; }

    [Column(Name = "CD_TIPO_EMBALAGEM")]
    public int? CodigoTipoEmbalagem { get; set; }

    [Column(Name = "CD_SUBDEPARTAMENTO")]
    public int? CodigoSubdepartamento { get; set; }

    [Column(Name = "CD_VENDEDOR_INDICADOR")]
    public int? CodigoVendedorIndicador { get; set; }

    /// <summary>
    /// Nullable, so an item can have no delivery date.
    /// </summary>
    [Column(Name = "DT_ENTREGA")]
    public DateTime? DataEntrega { get; set; }

    /// <summary>
    /// Promotion code and its start and end dates are all optional and are not checked against
    /// X_PROMOCAO here.
    /// </summary>
    [Column(Name = "CD_NOME_PROMOCAO")]
    public int? CodigoNomePromocao { get; set; }

    [Column(Name = "DT_INICIO_PROMOCAO")]
    public DateTime? DataInicioPromocao { get; set; }

    [Column(Name = "DT_FIM_PROMOCAO")]
    public DateTime? DataFimPromocao { get; set; }

    [Column(Name = "VL_CUSTO_DIGITADO")]
    public decimal ValorCustoDigitado { get; set; }

    [Column(Name = "NR_INDICADOR_DESCONTO")]
    public int NumeroIndicadorDesconto { get; set; }

    [Column(Name = "CD_USUARIO_AUTORIZOU_DESCONTO")]
    public int? CodigoUsuarioAutorizouDesconto { get; set; }

    /// <summary>
    /// Item height and width, with the per-m² price and calculated per-m² value below, all stored
    /// as given.
    /// </summary>
    [Column(Name = "NR_ALTURA_ITEM")]
    public decimal NumeroAlturaItem { get; set; }

    [Column(Name = "NR_LARGURA_ITEM")]
    public decimal NumeroLarguraItem { get; set; }

    [Column(Name = "DS_COMANDO")]
    public string DescricaoComando { get; set; }

    [Column(Name = "DS_MODELO")]
    public string DescricaoModelo { get; set; }

    [Column(Name = "VL_M2")]
    public decimal ValorM2 { get; set; }

    [Column(Name = "VL_M2_CALCULADO")]
    public decimal ValorM2Calculado { get; set; }

    /// <summary>
    /// Cascade discount kept as free text; this class defines no format for it.
    /// </summary>
    [Column(Name = "DS_DESCONTO_CASCATA")]
    public string DescricaoDescontoCascata { get; set; }

    /// <summary>
    /// Each DS_MD5_ column pairs by name with a data column of the item. This class only stores the
    /// strings and computes none of them.
    /// </summary>
    [Column(Name = "DS_MD5_CD_ORCAMENTO")]
    public string CodigoDsMd5Orcamento { get; set; }

    [Column(Name = "DS_MD5_DT_CADASTRO")]
    public string DescricaoMd5DtCadastro { get; set; }

    [Column(Name = "DS_MD5_CD_ITEM")]
    public string CodigoDsMd5Item { get; set; }

    [Column(Name = "DS_MD5_CD_MATERIAL")]
    public string CodigoDsMd5Material { get; set; }

    [Column(Name = "DS_MD5_DS_MATERIAL")]
    public string DescricaoMd5Material { get; set; }

    [Column(Name = "DS_MD5_NR_QUANTIDADE")]
    public string NumeroDsMd5Quantidade { get; set; }

    [Column(Name = "DS_MD5_DS_UNIDADE")]
    public string DescricaoMd5Unidade { get; set; }

    [Column(Name = "DS_MD5_VL_UNITARIO")]
    public string DescricaoMd5VlUnitario { get; set; }

    [Column(Name = "DS_MD5_VL_DESCONTO")]
    public string DescricaoMd5VlDesconto { get; set; }

    [Column(Name = "DS_MD5_VL_ACRESCIMO")]
    public string DescricaoMd5VlAcrescimo { get; set; }

    [Column(Name = "DS_MD5_AL_ICMS")]
    public string DescricaoMd5AlIcms { get; set; }

    [Column(Name = "DS_MD5_X_CANCELADO")]
    public string DescricaoMd5XCancelado { get; set; }

    [Column(Name = "DS_MD5_SITTRIBUTARIA_ECF")]
    public string DescricaoMd5SittributariaEcf { get; set; }

    [Column(Name = "DS_MD5_VL_TOTAL")]
    public string DescricaoMd5VlTotal { get; set; }

    /// <summary>
    /// Unit and total values in another currency, stored beside the main-currency values without
    /// conversion here.
    /// </summary>
    [Column(Name = "VL_UNITARIO_MOEDA")]
    public decimal ValorUnitarioMoeda { get; set; }

    [Column(Name = "VL_TOTAL_MOEDA")]
    public decimal ValorTotalMoeda { get; set; }

    [Column(Name = "NR_VOLUMES_CALCULADOS")]
    public decimal NumeroVolumesCalculados { get; set; }

    [Column(Name = "CD_OBRA")]
    public int? CodigoObra { get; set; }

    [Column(Name = "VL_FRETE_FOB")]
    public decimal ValorFreteFob { get; set; }

    [Column(Name = "VL_UNITARIO_ST")]
    public decimal ValorUnitarioSt { get; set; }

    /// <summary>
    /// Unlike the other amounts, surcharge value and percentage are nullable, so readers must
    /// handle null as well as zero.
    /// </summary>
    [Column(Name = "VL_ACRESCIMO")]
    public decimal? ValorAcrescimo { get; set; }

    [Column(Name = "PR_ACRESCIMO")]
    public decimal? PorcentagemAcrescimo { get; set; }

    /// <summary>
    /// FCP values and rates for ICMS and ST, stored independently like the other taxes.
    /// </summary>
    [Column(Name = "VL_FCP_ST")]
    public decimal ValorFcpSt { get; set; }

    [Column(Name = "VL_FCP_ICMS")]
    public decimal ValorFcpIcms { get; set; }

    [Column(Name = "AL_FCP")]
    public decimal AliquotaFcp { get; set; }

    [Column(Name = "AL_FCP_ST")]
    public decimal AliquotaFcpSt { get; set; }

    /// <summary>
    /// Nullable foreign key used by the PontoRetirada association below.
    /// </summary>
    [Column(Name = "CD_PONTO_RETIRADA")]
    public int? CodigoPontoRetirada { get; set; }

    /// <summary>
    /// Joins CodigoPontoRetirada to PontoRetirada.CodigoLancamento. It is not a column, so it is
    /// never written on insert or update. It is filled only when a query loads it, and stays null
    /// when CodigoPontoRetirada is null.
    /// </summary>
    [Association(ThisKey = "CodigoPontoRetirada", OtherKey = "CodigoLancamento")]
    public PontoRetirada PontoRetirada { get; set; }
}
