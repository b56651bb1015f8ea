/*
 * Container for tax figures: ICMS, ICMS substitution, IPI, Funrural, PIS and Cofins rates, bases
 * and values, along with product totals and descriptive text. Nothing is computed here, because
 * every property is set by the caller. Until a property is assigned, its decimal value stays zero
 * and its string stays null.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class CalculoImpostos
    {
        public decimal ValorICMS { get; set; }
        public decimal AliquotaICMS { get; set; }
        public decimal AliquotaICMSSubstituicao { get; set; }
        public decimal ValorBaseICMS { get; set; }
        public decimal ValorICMSSubstituicao { get; set; }
        public decimal ValorICMSSubstituicaoGrade { get; set; }
        public decimal ValorBaseICMSSubstituicaoGrade { get; set; }
        public decimal ValorBaseICMSSubstituicao { get; set; }
        public decimal ValorICMSFrete { get; set; }
        public decimal ValorIPI { get; set; }
        public decimal AliquotaIPI { get; set; }
        public decimal ValorBaseIPI { get; set; }
        public decimal AliquotaFunrural { get; set; }
        public decimal ValorFunrural { get; set; }
        public decimal ValorPISFrete { get; set; }
        public decimal ValorPIS { get; set; }
        public decimal ValorBasePIS { get; set; }
        public decimal ValorCofinsFrete { get; set; }
        public decimal ValorCofins { get; set; }
        public decimal ValorBaseCofins { get; set; }
        public decimal ValorCustoOperacao { get; set; }
        public decimal ValorProduto { get; set; }
        public decimal ValorTotalProdutos { get; set; }
        public string DescricaoSituacaoTributaria { get; set; }
        public string DescricaoUnidade { get; set; }
        /// <summary>
        /// Unlike the decimal rates above, these two percentages are float, so combining them with
        /// the decimal values needs an explicit conversion.
        /// </summary>
        public float PercentualPIS { get; set; }
        public float PercentualCofins { get; set; }
        public decimal MargemAjustavelSituacaoTributaria { get; set; }
    }
}
