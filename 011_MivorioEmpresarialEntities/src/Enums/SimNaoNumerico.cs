namespace Mivorio.Empresarial.Entities.Enums
{
    /// <summary>
    /// Yes/no flag stored as 0/1 (X_ columns such as X_TRANSFORMACAO).
    /// </summary>
    public enum SimNaoNumerico
    {
        Nao = 0,
        Sim = 1
    }
}
