/*
 * Does the same whole-name rewriting as ContabilizacaoRegraOutrasNotas, but both discount names
 * end up as VL_DESCONTO_RATEADO and both "other" names end up as VL_OUTRAS.
 */
using System.Text.RegularExpressions;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoRegraOutrasNotasItens : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            // "@VL_OUTROS " keeps its trailing space when renamed, so the later "@VL_OUTRAS " step
            // turns it into VL_OUTRAS as well. Names written without "@" can no longer be matched
            // by any later pattern, and the last pass removes every space.
            return Regex.Replace(regra + " ", @"(\W)(?=\S)", " $1")
                        .Replace("@VL_OUTROS ", "@VL_OUTRAS ")
                        .Replace("@VL_DESCONTO_BAIXA ", "0")
                        .Replace("@VL_DESCONTO_RATEADO ", "VL_DESCONTO_RATEADO")
                        .Replace("@VL_DESCONTO ", "VL_DESCONTO_RATEADO")
                        .Replace("@VL_FRETE_AP ", "@VL_FRETEAP")
                        .Replace("@VL_FRETE_NF ", "@VL_FRETE")
                        .Replace("@VL_ISS_RETIDO ", "0")
                        .Replace("@VL_JUROS_BAIXA ", "0")
                        .Replace("@VL_MULTA_BAIXA ", "0")
                        .Replace("@VL_OUTRAS_ADICAO ", "0")
                        .Replace("@VL_OUTRAS_DEDUCOES_BAIXA ", "0")
                        .Replace("@VL_OUTROS_ACRESCIMOS_BAIXA ", "0")
                        .Replace("@VL_PAGAMENTO ", "0")
                        .Replace("@VL_OUTRAS ", "VL_OUTRAS")
                        .Replace("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS ", "@VL_PRODUTOS_SERVICOS")
                        .Replace("@", "")
                        .Replace(",", ".")
                        .Replace(" ", "");
        }
    }
}
