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
        // Other names the program's start (Delta) and the login (Produto) give the whole system.
        Delta = Empresarial,
        Produto = Empresarial,
    }
}
