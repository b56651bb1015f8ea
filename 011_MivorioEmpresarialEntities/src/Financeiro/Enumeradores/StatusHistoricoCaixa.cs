namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    /// <summary>
    /// Starts at 1, so 0 is not a valid state.
    /// </summary>
    public enum StatusHistoricoCaixa
    {
        /// <summary>
        /// Estado aberto do caixa.
        /// </summary>
        Aberto = 1,

        /// <summary>
        /// Estado fechado do caixa.
        /// </summary>
        Fechado = 2,

        /// <summary>
        /// Estado conferido do caixa.
        /// </summary>
        Conferido = 3
    }
}
