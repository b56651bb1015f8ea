namespace Mivorio.Empresarial.Design.Tecnologia.Entidades
{
    /// <summary>
    /// One column of the generic search grid: header text, the item property it shows, its width
    /// (0 sizes it to the content) and an optional display format.
    /// </summary>
    public class ColunaGenerica
    {
        public string Cabecalho { get; set; }
        public string NomePropriedade { get; set; }
        public double LaguraColuna { get; set; }
        public string Formatacao { get; set; }
    }
}
