namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Holds eight double amounts for one tax at DUIMP level, from the calculated value through
    /// interest.
    /// </summary>
    public class ValoresTributoDuimpCover
    {
        public double Calculado { get; set; }
        public double AReduzir { get; set; }
        public double Devido { get; set; }
        public double Suspenso { get; set; }
        /// <summary>
        /// The only nullable field here, so a missing value stays null instead of 0.
        /// </summary>
        public double? ARecolher { get; set; }
        public double Recolhido { get; set; }
        public double Complementar { get; set; }
        public double Juros { get; set; }
    }
}
