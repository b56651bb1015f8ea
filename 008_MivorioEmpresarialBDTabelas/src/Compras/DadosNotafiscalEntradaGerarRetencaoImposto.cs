/*
 * Maps rows of SEL_COMPRAS_NOTAFISCAL_ENTRADA_GERAR_RETENCAO_IMPOSTOS into one flat object per row
 * through LinqToDB attributes. Each property binds to the column named in its Column attribute,
 * not to its own name. A row carries the entry and row codes and the switch and purpose number for
 * generating withheld taxes. It also carries the rate and rule text for each of six withheld
 * taxes, plus the invoice's totals, discounts, bases and tax values. No column is marked as
 * primary key, and the class holds no logic, so every use of these values happens in the code that
 * reads them.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Bibliotecas;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    [Table("SEL_COMPRAS_NOTAFISCAL_ENTRADA_GERAR_RETENCAO_IMPOSTOS")]
    public class DadosNotafiscalEntradaGerarRetencaoImposto
    {
        [Column(Name = "CD_ENTRADA")]
        public int CodigoEntrada { get; set; }

        [Column(Name = "CD_ID")]
        public int CodigoId { get; set; }

        /// <summary>
        /// X_ columns map to bool here. DadosRegraImpostoRetidoNotaEntradaDto maps this flag to
        /// GerarImpostosRetidos, and X_SERVICO to Servico instead of BoolServico.
        /// </summary>
        [Column(Name = "X_GERAR_IMPOSTOS_RETIDOS")]
        public bool BoolGerarImpostosRetidos { get; set; }

        [Column(Name = "AL_INSS_RETIDO")]
        public decimal AliquotaInssRetido { get; set; }

        [Column(Name = "AL_ISS_RETIDO")]
        public decimal AliquotaIssRetido { get; set; }

        [Column(Name = "AL_IRRF_RETIDO")]
        public decimal AliquotaIrrfRetido { get; set; }

        [Column(Name = "AL_PIS_RETIDO")]
        public decimal AliquotaPisRetido { get; set; }

        [Column(Name = "AL_COFINS_RETIDO")]
        public decimal AliquotaCofinsRetido { get; set; }

        [Column(Name = "AL_CSLL_RETIDO")]
        public decimal AliquotaCsllRetido { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "X_SERVICO")]
        public bool BoolServico { get; set; }

        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }

        /// <summary>
        /// This is a non-nullable int here, so it cannot hold null, whereas
        /// DadosRegraImpostoRetidoNotaEntradaDto declares the same column as int?.
        /// </summary>
        [Column(Name = "NR_FINALIDADE_RETENCAO")]
        public int NumeroFinalidadeRetencao { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_CSLL_RETIDO")]
        public string DescricaoRegraBaseCalculoCsllRetido { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_INSS_RETIDO")]
        public string DescricaoRegraBaseCalculoInssRetido { get; set; }

        /// <summary>
        /// The property name reads Issf, but the attribute binds it to
        /// DS_REGRA_BASE_CALCULO_ISS_RETIDO; the DTO calls the same column
        /// DescricaoRegraBaseCalculoIssRetido.
        /// </summary>
        [Column(Name = "DS_REGRA_BASE_CALCULO_ISS_RETIDO")]
        public string DescricaoRegraBaseCalculoIssfRetido { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_IRRF_RETIDO")]
        public string DescricaoRegraBaseCalculoIrrfRetido { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_PIS_RETIDO")]
        public string DescricaoRegraBaseCalculoPisRetido { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_COFINS_RETIDO")]
        public string DescricaoRegraBaseCalculoCofinsRetido { get; set; }

        /// <summary>
        /// CD_FORNECEDOR, CD_CARTEIRA and CD_FORMA_PAGAMENTO, and the VL_VARIACAO_ and
        /// CD_IMPOSTO_RETIDO_ columns below, exist only in this class and not in
        /// DadosRegraImpostoRetidoNotaEntradaDto.
        /// </summary>
        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoFornecedor { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// VL_VARIACAO_ and CD_IMPOSTO_RETIDO_ come as a pair for IRRF, PIS, COFINS and CSLL only;
        /// INSS and ISS have no such columns.
        /// </summary>
        [Column(Name = "VL_VARIACAO_IRRF")]
        public decimal ValorVariacaoIRRF { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_IRRF")]
        public int CodigoImpostoRetidoIRRF { get; set; }

        [Column(Name = "VL_VARIACAO_PIS")]
        public decimal ValorVariacaoPIS { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_PIS")]
        public int CodigoImpostoRetidoPIS { get; set; }

        [Column(Name = "VL_VARIACAO_COFINS")]
        public decimal ValorVariacaoCofins { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_COFINS")]
        public int CodigoImpostoRetidoCofins { get; set; }

        [Column(Name = "VL_VARIACAO_CSLL")]
        public decimal ValorVariacaoCSLL { get; set; }

        [Column(Name = "CD_IMPOSTO_RETIDO_CSLL")]
        public int CodigoImpostoRetidoCSLL { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        [Column(Name = "VL_TOTAL_CABECALHO")]
        public decimal ValorTotalCabecalho { get; set; }

        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }

        [Column(Name = "AL_ICMS_SUBST")]
        public decimal AliquotaIcmsSubst { get; set; }

        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }

        /// <summary>
        /// This is mapped as double, unlike every other rate here and unlike the decimal
        /// AliquotaFunrural in the DTO. C# has no implicit conversion between double and decimal,
        /// so copying or combining them needs an explicit cast.
        /// </summary>
        [Column(Name = "AL_FUNRURAL")]
        public double AliquotaFunrural { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSubst { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubst { get; set; }

        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }

        /// <summary>
        /// PR_ columns bind to Porcentagem* properties here and to Percentual* properties in the
        /// DTO.
        /// </summary>
        [Column(Name = "PR_FCP")]
        public decimal PorcentagemFcp { get; set; }

        [Column(Name = "PR_FCP_ST")]
        public decimal PorcentagemFcpSt { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }

        [Column(Name = "VL_OUTRAS_DESPESAS")]
        public decimal ValorOutrasDespesas { get; set; }

        [Column(Name = "VL_FRETENF")]
        public decimal ValorFretenf { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        [Column(Name = "VL_FCP_ICMS")]
        public decimal ValorFcpIcms { get; set; }

        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSt { get; set; }

        [Column(Name = "VL_BASE_ICMS_ST_GNRE")]
        public decimal ValorBaseIcmsStGnre { get; set; }

        [Column(Name = "VL_ICMS_ST_GNRE")]
        public decimal ValorIcmsStGnre { get; set; }

        [Column(Name = "VL_IRRF")]
        public decimal ValorIrrf { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal ValorPis { get; set; }

        [Column(Name = "VL_PIS_RETIDO")]
        public decimal ValorPisRetido { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal ValorCofins { get; set; }

        [Column(Name = "VL_ISS")]
        public decimal ValorIss { get; set; }

        [Column(Name = "VL_INSS")]
        public decimal ValorInss { get; set; }

        [Column(Name = "VL_CSLL")]
        public decimal ValorCsll { get; set; }

        /// <summary>
        /// Together with VL_DESCONTO and VL_DESCONTO_ITEM, there are four separate discount
        /// columns. Each is read on its own, and nothing in this class relates one to another.
        /// </summary>
        [Column(Name = "VL_DESCONTO_CABECALHO")]
        public decimal ValorDescontoCabecalho { get; set; }

        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal ValorDescontoItens { get; set; }
    }
}
