namespace Mivorio.Empresarial.Entities.Financeiro
{
    /// <summary>
    /// Ignorar (0) makes the search skip the code, which is also the default value.
    /// </summary>
    public enum TipoCodigoBuscaParcela
    {
        /// <summary>
        /// Código ignorado na pesquisa
        /// </summary>
        Ignorar = 0,

        /// <summary>
        /// Nota Faturamento x Parcelas
        /// </summary>
        NotaFaturamento = 1,

        /// <summary>
        /// Outras Notas x Parcelas
        /// </summary>
        OutrasNotas = 2,

        /// <summary>
        /// Contas à Receber x Parcelas
        /// </summary>
        ContaAReceber = 3
    }
}
