namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Wraps one string, Codigo, which stays null until something sets it.
    /// </summary>
    public class TributoCover
    {
        public string Codigo { get; set; }
    }
}
