/*
 * Binds result rows to a flat object through LinqToDB Column attributes, using the same
 * withholding and invoice columns as DadosNotafiscalEntradaGerarRetencaoImposto. It has no Table
 * attribute, so it names no source of its own and only fixes which result column fills each
 * property. It holds every column of that class except CD_FORNECEDOR, CD_CARTEIRA,
 * CD_FORMA_PAGAMENTO and the VL_VARIACAO_ and CD_IMPOSTO_RETIDO_ pairs. Several properties take
 * different names or types for the same column, so matching the two classes must go by column, not
 * by property name.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Bibliotecas;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    public class DadosRegraImpostoRetidoNotaEntradaDto
    {
        [Column(Name = "AL_COFINS_RETIDO")]
        public decimal AliquotaCofinsRetido { get; set; }

        [Column(Name = "AL_CSLL_RETIDO")]
        public decimal AliquotaCsllRetido { get; set; }

        /// <summary>
        /// This is declared decimal here, while the entity maps AL_FUNRURAL as double, so values
        /// copied between the two classes need an explicit conversion.
        /// </summary>
        [Column(Name = "AL_FUNRURAL")]
        public decimal AliquotaFunrural { get; set; }

        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }

        [Column(Name = "AL_ICMS_SUBST")]
        public decimal AliquotaIcmsSubst { get; set; }

        [Column(Name = "AL_INSS_RETIDO")]
        public decimal AliquotaInssRetido { get; set; }

        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }

        [Column(Name = "AL_IRRF_RETIDO")]
        public decimal AliquotaIrrfRetido { get; set; }

        [Column(Name = "AL_ISS_RETIDO")]
        public decimal AliquotaIssRetido { get; set; }

        [Column(Name = "AL_PIS_RETIDO")]
        public decimal AliquotaPisRetido { get; set; }

        [Column(Name = "CD_CME")]
        public int CodigoCme { get; set; }

        [Column(Name = "CD_ENTRADA")]
        public int CodigoEntrada { get; set; }

        [Column(Name = "CD_ID")]
        public int CodigoId { get; set; }

        /// <summary>
        /// The rule texts, one per withheld tax, each property named after the tax of its column.
        /// </summary>
        [Column(Name = "DS_REGRA_BASE_CALCULO_CSLL_RETIDO")]
        public string DescricaoRegraBaseCalculoCsllRetido { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_INSS_RETIDO")]
        public string DescricaoRegraBaseCalculoInssRetido { get; set; }

        /// <summary>
        /// It is named IssRetido here for the column that the entity binds to
        /// DescricaoRegraBaseCalculoIssfRetido.
        /// </summary>
        [Column(Name = "DS_REGRA_BASE_CALCULO_ISS_RETIDO")]
        public string DescricaoRegraBaseCalculoIssRetido { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_IRRF_RETIDO")]
        public string DescricaoRegraBaseCalculoIrrfRetido { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_PIS_RETIDO")]
        public string DescricaoRegraBaseCalculoPisRetido { get; set; }

        [Column(Name = "DS_REGRA_BASE_CALCULO_COFINS_RETIDO")]
        public string DescricaoRegraBaseCalculoCofinsRetido { get; set; }

        /// <summary>
        /// This is the same X_GERAR_IMPOSTOS_RETIDOS flag that the entity exposes as
        /// BoolGerarImpostosRetidos.
        /// </summary>
        [Column(Name = "X_GERAR_IMPOSTOS_RETIDOS")]
        public bool GerarImpostosRetidos { get; set; }

        /// <summary>
        /// This is nullable here, so a NULL column value comes through as null rather than being
        /// forced into an int; check HasValue before using it.
        /// </summary>
        [Column(Name = "NR_FINALIDADE_RETENCAO")]
        public int? NumeroFinalidadeRetencao { get; set; }

        /// <summary>
        /// NR_QUANTIDADE is decimal, so fractional quantities bind without rounding.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        /// <summary>
        /// These are Percentual* properties here for the PR_ columns that the entity maps to
        /// Porcentagem*.
        /// </summary>
        [Column(Name = "PR_FCP")]
        public decimal PercentualFcp { get; set; }

        [Column(Name = "PR_FCP_ST")]
        public decimal PercentualFcpSt { get; set; }

        [Column(Name = "X_SERVICO")]
        public bool Servico { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal ValorBaseIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_ST_GNRE")]
        public decimal ValorBaseIcmsStGnre { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal ValorBaseIcmsSubst { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal ValorCofins { get; set; }

        [Column(Name = "VL_CSLL")]
        public decimal ValorCsll { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_DESCONTO_CABECALHO")]
        public decimal ValorDescontoCabecalho { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItem { get; set; }

        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal ValorDescontoItens { get; set; }

        [Column(Name = "VL_FCP_ICMS")]
        public decimal ValorFcpIcms { get; set; }

        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSt { get; set; }

        /// <summary>
        /// This is ValorFreteNf here; the entity names the same VL_FRETENF column ValorFretenf.
        /// </summary>
        [Column(Name = "VL_FRETENF")]
        public decimal ValorFreteNf { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal ValorIcms { get; set; }

        [Column(Name = "VL_ICMS_ST_GNRE")]
        public decimal ValorIcmsStGnre { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubst { get; set; }

        [Column(Name = "VL_INSS")]
        public decimal ValorInss { get; set; }

        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }

        [Column(Name = "VL_IRRF")]
        public decimal ValorIrrf { get; set; }

        [Column(Name = "VL_ISS")]
        public decimal ValorIss { get; set; }

        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }

        [Column(Name = "VL_OUTRAS_DESPESAS")]
        public decimal ValorOutrasDespesas { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal ValorPis { get; set; }

        [Column(Name = "VL_PIS_RETIDO")]
        public decimal ValorPisRetido { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        /// <summary>
        /// VL_TOTAL and VL_TOTAL_CABECALHO are separate columns, and neither is computed from the
        /// other in this class.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        [Column(Name = "VL_TOTAL_CABECALHO")]
        public decimal ValorTotalCabecalho { get; set; }
    }
}
