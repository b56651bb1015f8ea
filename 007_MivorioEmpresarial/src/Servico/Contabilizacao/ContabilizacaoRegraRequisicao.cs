namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    /// <summary>
    /// Requisition rules. Patterns have no space delimiter, so they can match the start of a longer
    /// name.
    /// </summary>
    sealed class ContabilizacaoRegraRequisicao : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            // @VL_PRODUTOS and @VL_SERVICOS are zeroed before @VL_TOTAL_ITEM and @VL_TOTAL_SERVICO
            // are renamed to them. The new names carry no "@", so they survive the zeroing.
            // @VL_TOTAL_ITEM_PRODUTOS_SERVICOS is renamed before "@VL_TOTAL_ITEM" can cut it short.
            return regra.Replace("@VL_ADUANEIRO", "0")
                        .Replace("@VL_DESCONTO_BAIXA", "0")
                        .Replace("@VL_DESCONTO_RATEADO", "@VL_DESCONTO")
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
                        .Replace("@VL_TOTAL_ITEM", "VL_PRODUTOS")
                        .Replace("@VL_TOTAL_SERVICO", "VL_SERVICOS")
                        .Replace("@", "")
                        .Replace(",", ".");
        }
    }
}
