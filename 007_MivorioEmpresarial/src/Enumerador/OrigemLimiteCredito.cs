namespace Mivorio.Empresarial.Enumerador
{
    /// <summary>
    /// Starts at 1; 0 is not a valid origin.
    /// </summary>
    public enum OrigemLimiteCredito
    {
        ContasReceberNotaFaturamento = 1,
        ContasReceber = 2,
        ContasReceberBaixa = 3,
        ChequesRecebidos = 4,
        ContasReceberPdv = 5
    }
}
