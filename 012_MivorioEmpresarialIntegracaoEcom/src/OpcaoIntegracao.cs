namespace Mivorio.Empresarial.IntegracaoEcommerce
{
    /// <summary>
    /// Chooses whether a run processes normal records, log records or both.
    /// </summary>
    public enum OpcaoIntegracao
    {
        Completa = 0,
        SemRegistrosLog = 1,
        ApenasRegistrosLog = 2
    }
}
