namespace Mivorio.Empresarial.Enumerador
{
    /// <summary>
    /// Tipo de pagamento da nota; os códigos 1 e 2 são a prazo.
    /// </summary>
    public enum TipoPagamento
    {
        A_Vista = 0
    }
}
