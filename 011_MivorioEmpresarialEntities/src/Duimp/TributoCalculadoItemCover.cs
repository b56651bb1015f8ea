namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Pairs a Tipo string with the item's tax amounts and a MemoriaCalculoItemCover object.
    /// </summary>
    public class TributoCalculadoItemCover
    {
        public string Tipo { get; set; }
        public ValoresTributoItemCover ValoresBRL { get; set; }
        public MemoriaCalculoItemCover MemoriaCalculo { get; set; }
    }
}
