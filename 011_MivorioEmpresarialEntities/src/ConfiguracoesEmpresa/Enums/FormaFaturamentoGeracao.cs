namespace Mivorio.Empresarial.Entities.ConfiguracoesEmpresa.Enums
{
    /// <summary>
    /// Indica como será a forma da geração do faturamento para o farmacia popular
    /// Individual: Pula o pedido e faz nota direto
    /// Agrupado: Gera pedido e depois o faturamento do mesmo
    /// </summary>
    public enum FormaFaturamentoGeracao
    {
        /// <summary>
        /// 0 is the default, so an unset value means grouped billing.
        /// </summary>
        Agrupado = 0,
        Individual = 1
    }
}
