namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Holds seven double amounts for one tax on an item; none is nullable, so any unset amount
    /// reads 0 rather than null.
    /// </summary>
    public class ValoresTributoItemCover
    {
        public double Calculado { get; set; }
        public double AReduzir { get; set; }
        public double Devido { get; set; }
        public double Suspenso { get; set; }
        public double ARecolher { get; set; }
        public double OriginalDevido { get; set; }
        public double CalculadoPagProporcional { get; set; }
    }
}
