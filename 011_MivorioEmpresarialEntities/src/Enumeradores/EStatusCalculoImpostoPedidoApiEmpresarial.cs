namespace Mivorio.Empresarial.Entities.Enumeradores
{
    /// <summary>
    /// Tax calculation state for orders received by the API; Erro is 9, not 3.
    /// </summary>
    public enum EStatusCalculoImpostoPedidoApiEmpresarial
    {
        /// <summary>
        /// Nenhum
        /// </summary>
        Nenhum = 0,
        /// <summary>
        /// Pendente de calcular os impostos
        /// </summary>
        Pendente = 1,
        /// <summary>
        /// Impostos calculados
        /// </summary>
        Calculado = 2,
        /// <summary>
        /// Erro ao calcular impostos
        /// </summary>
        Erro = 9,
        NaoProcessado = Pendente,
        Finalizado = Calculado,
        FinalizadoComFalha = Erro
    }
}
