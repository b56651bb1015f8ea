namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Pairs a Tipo string with its ValoresTributoDuimpCover amount breakdown.
    /// </summary>
    public class TributoCalculadoDuimpCover
    {
        public string Tipo { get; set; }
        public ValoresTributoDuimpCover ValoresBRL { get; set; }
    }
}
