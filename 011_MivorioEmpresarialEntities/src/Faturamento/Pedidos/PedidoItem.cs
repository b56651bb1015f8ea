/*
 * Maps TBL_PEDIDOS_ITENS through LINQ to SQL, keyed by CD_ID: each row is one order line with
 * quantities, prices, discounts, tax bases and rates, freight, volume and promotion data. It
 * implements IItemEstoqueLancamento, IItemLancamento and IItemNota, so the same object can be
 * passed wherever any of those interfaces is expected. The class holds no logic; every total, tax
 * amount and derived value is stored exactly as written by the code that fills it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
     
    /// <summary>
    /// Each property is bound through the Name argument of its Column attribute, so a property name
    /// can differ from its column, as CodigoLancamento does for CD_PEDIDO.
    /// </summary>
    [Table(Name = "TBL_PEDIDOS_ITENS")]
    public class PedidoItem: IItemEstoqueLancamento, IItemLancamento, IItemNota
    {
        /// <summary>
        /// CD_ID is the only primary key member, so LINQ to SQL identifies, updates and deletes
        /// each line by it alone.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int CodigoId { get; set; } 
        
        /// <summary>
        /// CD_PEDIDO is exposed as CodigoLancamento and links this line to its order.
        /// </summary>
        [Column(Name = "CD_PEDIDO")]
        public Int32 CodigoLancamento { get; set; }
        
        /// <summary>
        /// Tax rates are plain decimals that the class never scales, so whatever unit the table
        /// stores is passed through unchanged.
        /// </summary>
        [Column(Name = "AL_COFINS")]
        public decimal AliquotaCofins { get; set; }
        
        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }
        
        [Column(Name = "AL_ICMS_ANTIGA")]
        public decimal AliquotaIcmsAntiga { get; set; }
        
        /// <summary>
        /// Column names are matched as given, mixed case included, so the letter case must agree
        /// with the table wherever the database compares names case-sensitively.
        /// </summary>
        [Column(Name = "Al_ICMS_SUBST")]
        public decimal AliquotaIcmsSubst { get; set; }
        
        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }
        
        [Column(Name = "AL_MARGEM_SUBST")]
        public decimal AliquotaMargemSubst { get; set; }
        
        [Column(Name = "AL_PIS")]
        public decimal AliquotaPis { get; set; }
        
        /// <summary>
        /// Nullable&lt;Int32&gt; columns accept NULL; LINQ to SQL raises an error when loading NULL
        /// into a non-nullable member such as CD_ITEM, so those columns need a value in every row.
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO")]
        public Nullable<Int32> CodigoAlmoxarifado { get; set; }
        
        [Column(Name = "CD_CLASSIFICACAO_ENTIDADE")]
        public Nullable<Int32> CodigoClassificacaoEntidade { get; set; }
        
        [Column(Name = "CD_CME")]
        public Nullable<Int32> CodigoCme { get; set; }
        
        [Column(Name = "CD_ENTIDADE_VENDA_ORDEM")]
        public Nullable<Int32> CodigoEntidadeVendaOrdem { get; set; }
        
        [Column(Name = "CD_ID_VOLUME")]
        public Nullable<Int32> CodigoIdVolume { get; set; }
        
        /// <summary>
        /// CD_ITEM is not part of the key; only CD_ID identifies the row to LINQ to SQL.
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        
        [Column(Name = "CD_LOTE")]
        public Nullable<Int32> CodigoLote { get; set; }
        
        /// <summary>
        /// CD_MATERIAL maps to Int64, unlike the Int32 material codes in the stock and price-table
        /// entities, so codes copied from there widen without loss while copying back needs an
        /// explicit cast.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public System.Int64 CodigoMaterial { get; set; }
        
        /// <summary>
        /// Non-nullable int, so every order line stores a number here even when X_PROMOCAO is
        /// false.
        /// </summary>
        [Column(Name = "CD_NOME_PROMOCAO")]
        public int CodigoNome_promocao { get; set; }
        
        [Column(Name = "CD_OBRA")]
        public Nullable<Int32> CodigoObra { get; set; }
        
        [Column(Name = "CD_TABELA_PRECO")]
        public Nullable<Int32> CodigoTabelaPreco { get; set; }
        
        [Column(Name = "CD_TIPO_EMBALAGEM")]
        public Nullable<Int32> CodigoTipoEmbalagem { get; set; }
        
        [Column(Name = "CD_UNIDADE_INDICE")]
        public Nullable<Int32> CodigoUnidade { get; set; }
        
        /// <summary>
        /// The three user codes are non-nullable ints, so each row carries a value for the creating
        /// user, the discount authorizer and the updating user.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        
        [Column(Name = "CD_USUARIO_AUTORIZOU_DESCONTO")]
        public int CodigoUsuarioAutorizouDesconto { get; set; }
        
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        
        [Column(Name = "CD_VENDEDOR")]
        public Nullable<Int32> CodigoVendedor { get; set; }
        
        [Column(Name = "CD_VENDEDOR_INDICADOR")]
        public Nullable<Int32> CodigoVendedorIndicador { get; set; }
        
        [Column(Name = "DS_CME")]
        public string Cme { get; set; }
        
        [Column(Name = "DS_COMANDO")]
        public string Comando { get; set; }
        
        /// <summary>
        /// DescontoCascata is stored as text, apart from the numeric discount columns below, so any
        /// value it encodes has to be parsed by its reader.
        /// </summary>
        [Column(Name = "DS_DESCONTO_CASCATA")]
        public string DescontoCascata { get; set; }
        
        [Column(Name = "DS_ESPECIE_VOLUME")]
        public string EspecieVolume { get; set; }
        
        [Column(Name = "DS_MARCA_VOLUME")]
        public string MarcaVolume { get; set; }
        
        [Column(Name = "DS_MATERIAL")]
        public string Material { get; set; }
        
        [Column(Name = "DS_MODELO")]
        public string Modelo { get; set; }
        
        [Column(Name = "DS_MOTIVO_VL_UNITARIO")]
        public string MotivoValorUnitario { get; set; }
        
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        
        [Column(Name = "DS_PEDIDO_COMPRA")]
        public string Pedido_compra { get; set; }
        
        [Column(Name = "DS_UNIDADE")]
        public string Unidade { get; set; }
        
        [Column(Name = "DS_UNIDADE_VOLUME")]
        public string UnidadeVolume { get; set; }
        
        /// <summary>
        /// Non-nullable DateTime columns; an unset property holds DateTime.MinValue, which lies
        /// below the earliest date a SQL Server datetime column accepts.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }
        
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }
        
        /// <summary>
        /// Delivery and promotion dates are nullable, so a line can have no delivery date or
        /// promotion window.
        /// </summary>
        [Column(Name = "DT_ENTREGA")]
        public Nullable<System.DateTime> DataEntrega { get; set; }
        
        [Column(Name = "DT_FIM_PROMOCAO")]
        public Nullable<System.DateTime> DataFimPromocao { get; set; }
        
        [Column(Name = "DT_INICIO_PROMOCAO")]
        public Nullable<System.DateTime> DataInicioPromocao { get; set; }
        
        [Column(Name = "NR_ALTURA_ITEM")]
        public decimal AlturaItem { get; set; }
        
        /// <summary>
        /// Mapped to string despite the NR_ prefix, so it may hold non-numeric text.
        /// </summary>
        [Column(Name = "NR_ITEM_ORDEM_COMPRA")]
        public string ItemOrdemCompra { get; set; }
        
        [Column(Name = "NR_LARGURA_ITEM")]
        public decimal LarguraItem { get; set; }
        
        [Column(Name = "NR_PESO")]
        public decimal Peso { get; set; }
        
        [Column(Name = "NR_PESO_BRUTO_VOLUME")]
        public decimal PesoBrutoVolume { get; set; }
        
        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal PesoLiquido { get; set; }
        
        [Column(Name = "NR_PESO_LIQUIDO_VOLUME")]
        public decimal PesoLiquidoVolume { get; set; }
        
        /// <summary>
        /// Ordered and invoiced quantities are independent columns; nothing here keeps
        /// QuantidadeFaturada at or below Quantidade.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }
        
        [Column(Name = "NR_QUANTIDADE_FATURADA")]
        public decimal QuantidadeFaturada { get; set; }
        
        [Column(Name = "NR_QUANTIDADE_PRODUTO_PRINCIPAL_FT")]
        public decimal QuantidadeProdutoPrincipalFt { get; set; }
        
        [Column(Name = "NR_QUANTIDADE_VOLUME")]
        public decimal QuantidadeVolume { get; set; }
        
        /// <summary>
        /// NR_VOLUME is an int while NR_VOLUMES_CALCULADOS is a decimal, so a calculated volume
        /// count can be fractional.
        /// </summary>
        [Column(Name = "NR_VOLUME")]
        public int Volume { get; set; }
        
        [Column(Name = "NR_VOLUMES_CALCULADOS")]
        public decimal VolumesCalculados { get; set; }
        
        /// <summary>
        /// PR_ percentages sit beside VL_ amounts, such as PR_DESCONTO and VL_DESCONTO; neither is
        /// derived from the other here, so code changing a rate must also set the matching amount.
        /// </summary>
        [Column(Name = "PR_COMISSAO")]
        public decimal PercentualComissao { get; set; }
        
        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }
        
        [Column(Name = "PR_DESCONTO_AUTOMATICO")]
        public decimal PercentualDescontoAutomatico { get; set; }
        
        [Column(Name = "PR_LUCRO_CALCULADO")]
        public decimal PercentualLucroCalculado { get; set; }
        
        [Column(Name = "PR_MARGEM_CALCULADA")]
        public decimal PercentualMargemCalculada { get; set; }
        
        [Column(Name = "PR_REDUCAO")]
        public decimal PercentualReducao { get; set; }
        
        [Column(Name = "PR_REDUCAO_ST")]
        public decimal PercentualReducaoSt { get; set; }
        
        [Column(Name = "VL_ALTURA")]
        public decimal ValorAltura { get; set; }
        
        /// <summary>
        /// Tax bases and tax amounts are stored separately and nothing here computes one from the
        /// other, so they have to be written together by the code that fills them.
        /// </summary>
        [Column(Name = "VL_BASE_COFINS")]
        public decimal ValorBaseCofins { get; set; }
        
        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }
        
        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSubst { get; set; }
        
        [Column(Name = "VL_BASE_II")]
        public decimal ValorBaseIi { get; set; }
        
        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }
        
        [Column(Name = "VL_BASE_PIS")]
        public decimal ValorBasePis { get; set; }
        
        [Column(Name = "Vl_COFINS")]
        public decimal ValorCofins { get; set; }
        
        [Column(Name = "VL_COMISSAO")]
        public decimal ValorComissao { get; set; }
        
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        
        [Column(Name = "VL_DESCONTO_AUTOMATICO")]
        public decimal ValorDescontoAutomatico { get; set; }
        
        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }
        
        [Column(Name = "VL_DESCONTO_PIS_COFINS")]
        public decimal ValorDescontoPisCofins { get; set; }
        
        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal ValorDescontoRateado { get; set; }
        
        [Column(Name = "VL_FCP_ICMS")]
        public decimal ValorFcpIcms { get; set; }
        
        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSt { get; set; }
        
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }
        
        [Column(Name = "VL_FRETE_FOB")]
        public decimal ValorFreteFob { get; set; }
        
        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }
        
        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubst { get; set; }
        
        [Column(Name = "VL_II")]
        public decimal ValorIi { get; set; }
        
        [Column(Name = "Vl_IPI")]
        public decimal ValorIpi { get; set; }
        
        [Column(Name = "VL_LARGURA")]
        public decimal ValorLargura { get; set; }
        
        [Column(Name = "VL_M2")]
        public decimal ValorMetroQuadrado { get; set; }
        
        [Column(Name = "VL_M2_CALCULADO")]
        public decimal ValorMetroQuadradoCalculado { get; set; }
        
        [Column(Name = "VL_MARGEM_CALCULADA")]
        public decimal ValorMargemCalculada { get; set; }
        
        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }
        
        [Column(Name = "Vl_PIS")]
        public decimal ValorPis { get; set; }
        
        [Column(Name = "VL_PRE_EMPREGO")]
        public decimal ValorPreEmprego { get; set; }
        
        [Column(Name = "VL_RECEITA_PIS_COFINS")]
        public decimal ValorReceitaPisCofins { get; set; }
        
        [Column(Name = "VL_ROYLATIE")]
        public decimal ValorRoylatie { get; set; }
        
        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }
        
        /// <summary>
        /// Totals are stored, not computed, so changing Quantidade or ValorUnitario leaves them
        /// unchanged until other code recalculates them.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }
        
        [Column(Name = "VL_TOTAL_LIQUIDO")]
        public decimal ValorTotalLiquido { get; set; }
        
        /// <summary>
        /// The _MOEDA values sit beside the local ones, and this line keeps no rate for converting
        /// between them.
        /// </summary>
        [Column(Name = "VL_TOTAL_MOEDA")]
        public decimal ValorTotalMoeda { get; set; }
        
        /// <summary>
        /// The unit price variants below are independent columns with no relationship enforced
        /// between them.
        /// </summary>
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }
        
        [Column(Name = "VL_UNITARIO_FRETE")]
        public decimal ValorUnitarioFrete { get; set; }
        
        [Column(Name = "VL_UNITARIO_LIQUIDO")]
        public decimal ValorUnitarioLiquido { get; set; }
        
        [Column(Name = "VL_UNITARIO_MOEDA")]
        public decimal ValorUnitarioMoeda { get; set; }
        
        [Column(Name = "VL_UNITARIO_SEM_TROCA")]
        public decimal ValorUnitarioSemTroca { get; set; }
        
        [Column(Name = "VL_UNITARIO_ST")]
        public decimal ValorUnitarioSt { get; set; }
        
        [Column(Name = "VL_UNITARIO_VENDA")]
        public decimal ValorUnitarioVenda { get; set; }
        
        /// <summary>
        /// X_PROMOCAO maps to bool, so its stored value must convert to true or false; the nullable
        /// promotion dates above are independent of it.
        /// </summary>
        [Column(Name = "X_PROMOCAO")]
        public bool Promocao { get; set; }
		
    }
}
