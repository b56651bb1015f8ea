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
        PosTef = POS
    }
}
