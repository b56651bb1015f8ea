namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    /// <summary>
    /// TEF is 0, so a default value reads as TEF.
    /// </summary>
    public enum TipoPagamentoCartao
    {
        TEF = 0,
        POS = 1,
        Tef = TEF,
        PosTef = POS,
        // Names of the payment services: a TEF transaction is "Credito", a POS terminal one
        // "Debito" (credit or debit itself is carried by TipoCartao); card data typed in by hand
        // is "Manual".
        Credito = TEF,
        Debito = POS,
        Manual = 2
    }
}
