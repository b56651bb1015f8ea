/*
 * Adjusts a rule expression by plain substring replacement, with no spacing pass, so each pattern
 * also matches the start of longer names and step order matters; "@" is then dropped and commas
 * become dots.
 */
namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoRegraRequisicaoItens : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            // "@VL_DESCONTO_RATEADO" loses its "@" before "@VL_DESCONTO" runs, so it isn't
            // rewritten twice. The longer _BAIXA, _ADICAO and TOTAL_ITEM_PRODUTOS_SERVICOS names
            // are handled before shorter prefixes could cut them.
            return regra.Replace("@VL_ADUANEIRO", "0")
                        .Replace("@VL_DESCONTO_BAIXA", "0")
                        .Replace("@VL_DESCONTO_RATEADO", "VL_DESCONTO_RATEADO")
                        .Replace("@VL_DESCONTO", "VL_DESCONTO_RATEADO")
                        .Replace("@VL_FRETE_AP", "0")
                        .Replace("@VL_FRETE_NF", "@VL_FRETE")
                        .Replace("@VL_IOF", "0")
                        .Replace("@VL_JUROS_BAIXA", "0")
                        .Replace("@VL_MULTA_BAIXA", "0")
                        .Replace("@VL_OUTRAS_ADICAO", "0")
                        .Replace("@VL_OUTRAS_DEDUCOES_BAIXA", "0")
                        .Replace("@VL_OUTRAS", "0")
                        .Replace("@VL_OUTROS_ACRESCIMOS_BAIXA", "0")
                        .Replace("@VL_PAGAMENTO", "0")
                        .Replace("@VL_PRODUTOS", "0")
                        .Replace("@VL_SERVICOS", "0")
                        .Replace("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS", "@VL_PRODUTOS_SERVICOS")
                        .Replace("@VL_TOTAL", "0")
                        .Replace("@", "")
                        .Replace(",", ".");
        }
    }
}
