namespace Mivorio.Empresarial.Entities.Padroes.Enum
{
    /// <summary>
    /// Empresarial is 0 and is the default.
    /// </summary>
    public enum Sistema
    {
        Empresarial = 0,
        Cereais = 1,
        CTE = 2,
        PDV = 3,
    }
}
