/*
 * Adjusts a rule expression: each whole @-prefixed value name is zeroed or renamed, then every "@"
 * and space is removed and commas become dots.
 */
using System.Text.RegularExpressions;

namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    sealed class ContabilizacaoRegraOutrasNotas : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            // The regex puts a space before each non-word character followed by a non-space, and
            // the appended space ends a name at the very end, so "@VL_FRETE_NF+@VL_OUTROS" becomes
            // " @VL_FRETE_NF + @VL_OUTROS ". The patterns ending in a space therefore match whole
            // names only: "@VL_OUTROS " leaves "@VL_OUTROS_ACRESCIMOS_BAIXA" alone.
            return Regex.Replace(regra + " ", @"(\W)(?=\S)", " $1")
                        .Replace("@VL_DESCONTO_BAIXA ", "0")
                        .Replace("@VL_DESCONTO_RATEADO ", "@VL_DESCONTO")
                        .Replace("@VL_DESPESAS_ACESSORIAS ", "0")
                        .Replace("@VL_FRETE_AP ", "@VL_FRETEAP")
                        .Replace("@VL_FRETE_NF ", "@VL_FRETE")
                        .Replace("@VL_ISS_RETIDO ", "0")
                        .Replace("@VL_JUROS_BAIXA ", "0")
                        .Replace("@VL_MULTA_BAIXA ", "0")
                        .Replace("@VL_OUTRAS_ADICAO ", "0")
                        .Replace("@VL_OUTRAS_DEDUCOES_BAIXA ", "0")
                        .Replace("@VL_OUTROS_ACRESCIMOS_BAIXA ", "0")
                        .Replace("@VL_OUTROS ", "@VL_OUTRAS")
                        .Replace("@VL_PAGAMENTO ", "0")
                        .Replace("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS ", "@VL_PRODUTOS_SERVICOS")
                        .Replace("@", "")
                        .Replace(",", ".")
                        .Replace(" ", "");
        }
    }
}
