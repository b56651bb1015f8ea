/*
 * Rewrites accounting rule formulas written with @-prefixed variable names into expressions over
 * plain column names, with one subclass per origin or item level. ObterRegra is the entry point:
 * it supplies a default for empty rules where the subclass does not, then calls the subclass's
 * ObterRegraAjustada. That override maps each variable to a column or to 0, removes the @ signs
 * and turns commas into dots. AjustarRegra is a separate rewrite, driven by an origin string, for
 * payable and receivable settlements. Because string.Replace matches any substring, a longer name
 * must be rewritten before any shorter name it starts with.
 */
namespace Mivorio.Empresarial.Servico.Contabilizacao
{
    internal abstract class ContabilizacaoRegra
    {
        public string ObterRegra(string regra)
        {

           // Daily entries and production orders go to their override even when the rule is empty,
           // since those overrides decide their own result. For every other type, an empty or null
           // rule becomes VL_TOTAL and never reaches a Replace call. For example,
           // ContabilizacaoRegraNotaVenda returns VL_TOTAL for "" and VL_IPI for "@VL_IPI".
           if(this is ContabilizacaoRegraLancamentoDiario)
                return ObterRegraAjustada(regra);

            if (this is ContabilizacaoRegraOrdemProducao)
                return ObterRegraAjustada(regra);

            if (!string.IsNullOrEmpty(regra) && this is ContabilizacaoRegraNotaCompra)
                return ObterRegraAjustada(regra);

            if (string.IsNullOrEmpty(regra))                
                return "VL_TOTAL";
            

            return ObterRegraAjustada(regra);
        }

        public string AjustarRegra(string ValorRegra, string origem)
        {
            if(origem == "ContasPagarBaixa" || origem == "ContasReceberBaixa" || origem == "ContasReceberNotaFaturamento")
            {
                ValorRegra = ValorRegra.Replace("@VL_ADUANEIRO", "0");
                ValorRegra = ValorRegra.Replace("@VL_BASE_ICMS_SUBST", "0");
                ValorRegra = ValorRegra.Replace("@VL_BASE_ICMS", "0");
                ValorRegra = ValorRegra.Replace("@VL_BASE_II", "0");
                ValorRegra = ValorRegra.Replace("@VL_BASE_IPI", "0");
                ValorRegra = ValorRegra.Replace("@VL_COFINS_RETIDO", "0");
                ValorRegra = ValorRegra.Replace("@VL_COFINS", "0");
                ValorRegra = ValorRegra.Replace("@VL_CSLL_RETIDO", "0");
                ValorRegra = ValorRegra.Replace("@VL_DESCONTO_BAIXA", "@VL_DESCONTO");
                ValorRegra = ValorRegra.Replace("@VL_DESCONTO_ITENS", "0");
                ValorRegra = ValorRegra.Replace("@VL_DESCONTO_RATEADO", "0");
                ValorRegra = ValorRegra.Replace("@VL_FRETE_AP", "0");
                ValorRegra = ValorRegra.Replace("@VL_FRETE_FOB", "0");
                ValorRegra = ValorRegra.Replace("@VL_FRETE_NF", "0");
                ValorRegra = ValorRegra.Replace("@VL_ICMS_SUBST", "0");
                ValorRegra = ValorRegra.Replace("@VL_ICMS", "0");
                ValorRegra = ValorRegra.Replace("@VL_II", "0");
                ValorRegra = ValorRegra.Replace("@VL_INSS_RETIDO", "0");
                ValorRegra = ValorRegra.Replace("@VL_IOF", "0");
                ValorRegra = ValorRegra.Replace("@VL_IPI", "0");
                ValorRegra = ValorRegra.Replace("@VL_IRRF_RETIDO", "0");
                ValorRegra = ValorRegra.Replace("@VL_ISS_RETIDO", "0");
                ValorRegra = ValorRegra.Replace("@VL_JUROS_BAIXA", "@VL_JURO");
                ValorRegra = ValorRegra.Replace("@VL_MULTA_BAIXA", "@VL_MULTA");
                ValorRegra = ValorRegra.Replace("@VL_OUTRAS_ADICAO", "0");
                ValorRegra = ValorRegra.Replace("@VL_PIS_RETIDO", "0");
                ValorRegra = ValorRegra.Replace("@VL_PIS", "0");
                ValorRegra = ValorRegra.Replace("@VL_PRODUTOS", "0");
                ValorRegra = ValorRegra.Replace("@VL_SEGURO", "0");
                ValorRegra = ValorRegra.Replace("@VL_SERVICOS", "0");
                ValorRegra = ValorRegra.Replace("@VL_TOTAL", "@VL_PAGAMENTO");
            } 

            // Each origin then maps the generic _BAIXA names to its own payable (CP) or receivable
            // (CR) columns. Any other origin string goes straight to the common tail.
            if(origem == "ContasPagarBaixa")
            {
                ValorRegra = ValorRegra.Replace("@VL_OUTROS_ACRESCIMOS_BAIXA", "@VL_OUTROS_ACRESCIMOS_CP");
                ValorRegra = ValorRegra.Replace("@VL_OUTRAS_DEDUCOES_BAIXA", "@VL_OUTRAS_DEDUCOES_CP");
                ValorRegra = ValorRegra.Replace("@VL_PARCELA", "@VL_PAGAMENTO");
                ValorRegra = ValorRegra.Replace("@VARIACAO", "@VL_VARIACAO");
            }
            else if(origem == "ContasReceberBaixa")
            {
                ValorRegra = ValorRegra.Replace("@VL_OUTROS_ACRESCIMOS_BAIXA", "@VL_OUTROS_ACRESCIMOS_CR");
                ValorRegra = ValorRegra.Replace("@VL_OUTRAS_DEDUCOES_BAIXA", "@VL_OUTRAS_DEDUCOES_CR");
                ValorRegra = ValorRegra.Replace("@VARIACAO", "@VL_VARIACAO");
            }
            else if(origem == "ContasReceberNotaFaturamento")
            {
                ValorRegra = ValorRegra.Replace("@VL_OUTROS_ACRESCIMOS_BAIXA", "@VL_OUTROS_ACRESCIMOS_CR");
                ValorRegra = ValorRegra.Replace("@VL_OUTRAS_DEDUCOES_BAIXA", "@VL_OUTRAS_DEDUCOES_CR");
            }

            ValorRegra = ValorRegra.Replace("@VL_OUTRAS_ADICAO", "0");
            ValorRegra = ValorRegra.Replace("@VL_OUTRAS_DEDUCOES_BAIXA", "0");
            // @VL_OUTRAS is a prefix of the mapped deduction names, so this line turns
            // @VL_OUTRAS_DEDUCOES_CR into 0_DEDUCOES_CR, and the next two lines restore it. For
            // ContasReceberBaixa, @VL_OUTRAS_DEDUCOES_BAIXA becomes @VL_OUTRAS_DEDUCOES_CR, then
            // 0_DEDUCOES_CR, then @VL_OUTRAS_DEDUCOES_CR, and finally VL_OUTRAS_DEDUCOES_CR. The
            // two lines above must stay ahead of this one for the same reason.
            ValorRegra = ValorRegra.Replace("@VL_OUTRAS", "0");
            ValorRegra = ValorRegra.Replace("0_DEDUCOES_CR", "@VL_OUTRAS_DEDUCOES_CR");            
            ValorRegra = ValorRegra.Replace("0_DEDUCOES_CP", "@VL_OUTRAS_DEDUCOES_CP");
            // Removing every @ leaves plain column names, and commas become dots, so a constant
            // written 1,5 becomes 1.5.
            ValorRegra = ValorRegra.Replace("@", "");
            ValorRegra = ValorRegra.Replace(",", ".");            

            return ValorRegra;
        }

        /// <summary>
        /// Receives the rule as it reached ObterRegra; only the daily-entry and production-order
        /// overrides can get an empty or null one.
        /// </summary>
        protected abstract string ObterRegraAjustada(string regra);
    }

    internal sealed class ContabilizacaoRegraConhecimentoTransporte : ContabilizacaoRegra
    {
        /// <summary>
        /// Only removes @ and turns commas into dots, so variable names pass through otherwise
        /// unchanged.
        /// </summary>
        protected override string ObterRegraAjustada(string regra)
        {
            return regra.Replace("@", "").Replace(",", ".");
        }
    }

    internal sealed class ContabilizacaoRegraLancamentoDiario : ContabilizacaoRegra
    {
        private readonly Enumerador.OrigemContabilizacao _origemContabilizacao;
        public ContabilizacaoRegraLancamentoDiario(Enumerador.OrigemContabilizacao origemContabilizacao)
        {
            _origemContabilizacao = origemContabilizacao;
        }

        /// <summary>
        /// The origin given at construction decides the result. Entry and exit origins ignore the
        /// formula and return a fixed column, while any other origin returns the rule unchanged,
        /// still with its @ signs and possibly empty or null.
        /// </summary>
        protected override string ObterRegraAjustada(string regra)
        {
            if (_origemContabilizacao == Enumerador.OrigemContabilizacao.LancamentoDiarioEntrada)
                return "VL_ENTRADA";
            else if (_origemContabilizacao == Enumerador.OrigemContabilizacao.LancamentoDiarioSaida)
                return "VL_SAIDA";
            else
                return regra;
        }
    }

    internal sealed class ContabilizacaoRegraNotaCompra : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            return regra.Replace("@VL_ADUANEIRO", "0")
                        .Replace("@VL_BASE_II", "0")
                        .Replace("@VL_DESCONTO_BAIXA", "0")
                        .Replace("@VL_DESCONTO_RATEADO", "@VL_DESCONTO")
                        .Replace("@VL_FRETE_AP", "@VL_FRETEAP")
                        .Replace("@VL_FRETE_NF", "@VL_FRETENF")
                        .Replace("@VL_II", "0")
                        .Replace("@VL_IOF", "0")
                        .Replace("@VL_MULTA_BAIXA", "0")
                        .Replace("@VL_OUTRAS_ADICAO", "0")
                        .Replace("@VL_OUTRAS_DEDUCOES_BAIXA", "0")
                        .Replace("@VL_OUTROS_ACRESCIMOS_BAIXA", "0")
                        .Replace("@VL_PAGAMENTO", "0")
                        .Replace("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS", "@VL_PRODUTOS_SERVICOS")
                        .Replace("@VL_TOTAL", "VL_TOTAL")
                        .Replace("@", "")
                        .Replace(",", ".");
        }
    }

    internal sealed class ContabilizacaoRegraNotaCompraItens : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            // Each non-word character that has a non-space after it gets a space put before it,
            // which leaves every variable name followed by a space or the end of text. The
            // trailing space in each pattern then matches whole names only, so "@VL_TOTAL " cannot
            // hit VL_TOTAL_ITEM_PRODUTOS_SERVICOS. A space is appended to the formula so a
            // variable at the very end is matched as well. All spaces are removed at
            // the end.
            return System.Text.RegularExpressions.Regex.Replace(regra + " ", @"(\W)(?=\S)", " $1")
                        .Replace("@VL_OUTROS ", "@VL_OUTRAS ")
                        .Replace("@VL_ADUANEIRO ", "0")
                        .Replace("@VL_BASE_II ", "0")
                        .Replace("@VL_DESCONTO_RATEADO ", "VL_DESCONTO_RATEADO")
                        .Replace("@VL_DESCONTO_ITEM ", "VL_DESCONTO_ITEM")
                        .Replace("@VL_DESCONTO_BAIXA ", "0")
                        .Replace("@VL_FRETE_AP ", "VL_FRETEAP")
                        .Replace("@VL_FRETE_NF","VL_FRETENF")
                        .Replace("@VL_II ", "0")
                        .Replace("@VL_IOF ", "0")
                        .Replace("@VL_OUTRAS ", "VL_OUTRAS")                        
                        .Replace("@VL_MULTA_BAIXA ", "0")
                        .Replace("@VL_OUTRAS_ADICAO ", "0")
                        .Replace("@VL_OUTRAS_DEDUCOES_BAIXA ", "0")
                        .Replace("@VL_OUTROS_ACRESCIMOS_BAIXA ", "0")
                        .Replace("@VL_PAGAMENTO ", "0")
                        .Replace("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS ", "VL_PRODUTOS_SERVICOS")
                        .Replace("@VL_TOTAL ", "0")
                        .Replace("@", "").Replace(",", ".").Replace(" ", "");
        }
    }

    internal sealed class ContabilizacaoRegraNotaVenda : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            // The outer regex renames the whole name @VL_OUTROS to @VL_OUTRAS. Its lookahead needs
            // a space or the end after the name, so @VL_OUTROS_ACRESCIMOS_BAIXA is left for its
            // own rule. Padding makes every name end in a space, so each pattern matches whole
            // names only. For example, "@VL_FRETE_NF+@VL_OUTROS" becomes "VL_FRETE+VL_OUTRAS".
            return System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(regra + " ", @"(\W)(?=\S)", " $1"), @"@VL_OUTROS(?=\s|$)", "@VL_OUTRAS")
                        .Replace("@VL_ADUANEIRO ", "0")
                        .Replace("@VL_DESCONTO_RATEADO ", "@VL_DESCONTO")
                        .Replace("@VL_DESCONTO_BAIXA ", "0")
                        .Replace("@VL_DESPESAS_ACESSORIAS ", "0")
                        .Replace("@VL_FRETE_AP ", "0")
                        .Replace("@VL_FRETE_NF ", "@VL_FRETE")
                        .Replace("@VL_IOF ", "0")
                        .Replace("@VL_JUROS_BAIXA ", "0")
                        .Replace("@VL_MULTA_BAIXA ", "0")
                        .Replace("@VL_OUTRAS_ADICAO ", "0")
                        .Replace("@VL_OUTRAS_DEDUCOES_BAIXA ", "0")
                        .Replace("@VL_OUTROS_ACRESCIMOS_BAIXA ", "0")
                        .Replace("@VL_PAGAMENTO ", "0")
                        .Replace("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS ", "@VL_PRODUTOS_SERVICOS")
                        .Replace("@", "").Replace(",", ".").Replace(" ", "");
        }
    }

    internal sealed class ContabilizacaoRegraNotaVendaItens : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            // Whole-name matching lets @VL_DESCONTO map to VL_DESCONTO_RATEADO without touching
            // the longer discount names. Results are written without @, so no later rule catches
            // them again. For example, "@VL_DESCONTO+@VL_DESCONTO_ITEM" becomes
            // "VL_DESCONTO_RATEADO+VL_DESCONTO_ITEM".
            return System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(regra + " ", @"(\W)(?=\S)", " $1"), @"@VL_OUTROS(?=\s|$)", "@VL_OUTRAS")
                        .Replace("@VL_DESPESAS_ACESSORIAS ", "0 ")
                        .Replace("@VL_ADUANEIRO ", "0")
                        .Replace("@VL_DESCONTO_RATEADO ", "VL_DESCONTO_RATEADO")
                        .Replace("@VL_DESCONTO_ITEM ", "VL_DESCONTO_ITEM")
                        .Replace("@VL_DESCONTO ", "VL_DESCONTO_RATEADO")
                        .Replace("@VL_DESCONTO_BAIXA ", "0")
                        .Replace("@VL_FRETE_AP ", "0")
                        .Replace("@VL_FRETE_NF ", "@VL_FRETE")
                        .Replace("@VL_IOF ", "0")
                        .Replace("@VL_JUROS_BAIXA ", "0")
                        .Replace("@VL_MULTA_BAIXA ", "0")
                        .Replace("@VL_OUTRAS_ADICAO ", "0")
                        .Replace("@VL_OUTRAS_DEDUCOES_BAIXA ", "0")
                        .Replace("@VL_OUTROS_ACRESCIMOS_BAIXA ", "0")
                        .Replace("@VL_OUTRAS ", "VL_OUTRAS")
                        .Replace("@VL_PAGAMENTO ", "0")
                        .Replace("@VL_TOTAL_ITEM_PRODUTOS_SERVICOS ", "@VL_PRODUTOS_SERVICOS")
                        .Replace("@", "").Replace(",", ".").Replace(" ", "");
        }
    }

    internal sealed class ContabilizacaoRegraOrdemProducao : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            // ObterRegra sends this type here before its own empty check, so an empty or null
            // production-order rule yields VL_TOTAL_CUSTO_CONSUMO rather than VL_TOTAL.
            if (string.IsNullOrEmpty(regra))            
                return "VL_TOTAL_CUSTO_CONSUMO";
            

            return regra.Replace("@", "").Replace(",", ".");
        }
    }

    internal sealed class ContabilizacaoRegraOrdemProducaoItens : ContabilizacaoRegra
    {
        protected override string ObterRegraAjustada(string regra)
        {
            // Every listed name maps to itself without the @, so the output is the formula with
            // all @ removed and commas as dots. An empty rule never arrives here, since ObterRegra
            // returns VL_TOTAL first for this type.
            return regra.Replace("@VL_CUSTO_MEDIO", "VL_CUSTO_MEDIO")
                        .Replace("@VL_TOTAL_CUSTO_CONSUMO", "VL_TOTAL_CUSTO_CONSUMO")
                        .Replace("@NR_QUANTIDADE_SOLICITADA", "NR_QUANTIDADE_SOLICITADA")
                        .Replace("@NR_QUANTIDADE_PRODUZIDA", "NR_QUANTIDADE_PRODUZIDA")
                        .Replace("@VL_UNITARIO_CUSTO_CONSUMO", "VL_UNITARIO_CUSTO_CONSUMO")
                        .Replace("@NR_QUANTIDADE_APONTADA", "NR_QUANTIDADE_APONTADA")
                        .Replace("@NR_QUANTIDADE_FT", "NR_QUANTIDADE_FT")
                        .Replace("@VL_CUSTO_TOTAL_QUANTIDADE_FT", "VL_CUSTO_TOTAL_QUANTIDADE_FT")
                        .Replace("@VL_CUSTO_TOTAL_QUANTIDADE_APONTADA", "VL_CUSTO_TOTAL_QUANTIDADE_APONTADA").Replace("@", "").Replace(",", ".");
        }
    }
}
