namespace Mivorio.Empresarial.Enumerador
{
    /// <summary>
    /// Tipo de pagamento da nota de saída: 0 à vista, 1 e 2 a prazo.
    /// </summary>
    public enum TiposPagamentoNfeSaida
    {
        Prazo = 1,
        PrazoFaturado = 2
    }
}
