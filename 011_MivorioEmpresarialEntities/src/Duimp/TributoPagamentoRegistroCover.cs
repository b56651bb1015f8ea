namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Wraps a single string, Tipo, which is null until set.
    /// </summary>
    public class TributoPagamentoRegistroCover
    {
        public string Tipo { get; set; }
    }
}
