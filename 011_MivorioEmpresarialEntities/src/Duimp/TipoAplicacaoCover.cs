namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Wraps a single string, Codigo, with no validation or lookup.
    /// </summary>
    public class TipoAplicacaoCover
    {
        public string Codigo { get; set; }
    }
}
