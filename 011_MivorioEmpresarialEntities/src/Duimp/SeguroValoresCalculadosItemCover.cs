namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Holds a single double, ValorBRL; an unset value reads as 0.
    /// </summary>
    public class SeguroValoresCalculadosItemCover
    {
        public double ValorBRL { get; set; }
    }
}
