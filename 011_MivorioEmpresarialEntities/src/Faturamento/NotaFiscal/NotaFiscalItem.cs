/*
 * Maps one product line of TBL_NOTAS_FATURAMENTO_ITENS, tied to its header through CD_LANCAMENTO.
 * It holds the item identity, stock location, quantities, prices, tax rates with their bases and
 * values, and conference status. It implements IItemEstoqueLancamento, so instances fit the
 * NotaFiscal.Itens list. The class has no behaviour: every total and tax value is stored as given
 * and never computed here.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaFiscal
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_ITENS")]
    public class NotaFiscalItem : IEntidadeBase, IItemEstoqueLancamento, IItemLancamento
    {
        /// <summary>
        /// The primary key is CD_ID, while CodigoItem is a separate mapped column holding the
        /// item's own number.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        /// <summary>
        /// Holds the header's CD_LANCAMENTO value and links this line to its NotaFiscal.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// The material code is a long, whereas most other codes in these entities are int.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public long CodigoMaterial { get; set; }
        [Column(Name = "DS_MATERIAL")]
        public string Material { get; set; }
        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }
        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }
        /// <summary>
        /// The stored line total is not derived from Quantidade times ValorUnitario in this class,
        /// so any code that changes either value must also update this one.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }
        [Column(Name = "CD_CME")]
        public int? CodigoCme { get; set; }
        [Column(Name = "DS_CME")]
        public string DescricaoCme { get; set; }
        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }
        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }
        [Column(Name = "DS_CFOP")]
        public string DescricaoCfop { get; set; }
        /// <summary>
        /// Rates (AL_ columns) and their calculated amounts (VL_ columns) are stored side by side;
        /// nothing here keeps a value consistent with its rate and base.
        /// </summary>
        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }
        [Column(Name = "AL_ICMS_SUBST")]
        public decimal AliquotaIcmsSubstituicao { get; set; }
        [Column(Name = "AL_MARGEM_SUBST")]
        public decimal AliquotaMargemSubstituicao { get; set; }
        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }
        [Column(Name = "AL_PIS")]
        public decimal AliquotaPis { get; set; }
        [Column(Name = "AL_COFINS")]
        public decimal AliquotaCofins { get; set; }
        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseICms { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseICmsSubstituicao { get; set; }
        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }
        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }
        [Column(Name = "VL_COFINS")]
        public decimal ValorCofins { get; set; }
        [Column(Name = "PR_REDUCAO")]
        public decimal PorcentagemReducao { get; set; }
        [Column(Name = "PR_DESCONTO")]
        public decimal PorcentagemDesconto { get; set; }
        [Column(Name = "PR_REDUCAO_ST")]
        public decimal PorcentagemReducaoSituacaoTributaria { get; set; }
        [Column(Name = "DS_INFO_ADICIONAL_NFE")]
        public string InformacaoAdicionalNfe { get; set; }
        /// <summary>
        /// The delivered quantity is tracked separately from Quantidade, so a line can be partly
        /// delivered.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_ENTREGUE")]
        public decimal NumeroQuantidadeEntregue { get; set; }
        /// <summary>
        /// The only nullable decimal on the line, so a missing average cost stays distinct from a
        /// cost of 0.
        /// </summary>
        [Column(Name = "VL_CUSTO_MEDIO")]
        public decimal? ValorCustoMedio { get; set; }
        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSt { get; set; }
        [Column(Name = "VL_ICMS_ST_DESONERADO")]
        public decimal ValorIcmsStDesonerado { get; set; }
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }
        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutros { get; set; }
        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }
        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal ValorDescontoRateado { get; set; }
        /// <summary>
        /// The conference flag is paired with QuantidadeConferida, which records how much of the
        /// line was checked.
        /// </summary>
        [Column(Name = "X_CONFERIDO")]
        public bool Conferido { get; set; }
        [Column(Name = "NR_QUANTIDADE_CONFERIDA")]
        public decimal QuantidadeConferida { get; set; }
        [Column(Name = "VL_CSLL_RETIDO")]
        public decimal ValorCSSLRetido { get; set; }
        [Column(Name = "VL_IRRF_RETIDO")]
        public decimal ValorIRRFRetido { get; set; }
        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }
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
        /// A single mapped base column, VL_BASE_PIS, serves as the base for both PIS and COFINS.
        /// </summary>
        [Column(Name = "VL_BASE_PIS")]
        public decimal ValorBasePisCofins { get; set; }
    }
}
