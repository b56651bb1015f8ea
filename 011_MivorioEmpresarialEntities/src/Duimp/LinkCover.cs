/*
 * Holds Rel, Href and Method strings; RespostaApiItens carries a list of these.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class LinkCover
    {
        public string Rel { get; set; }
        public string Href { get; set; }
        public string Method { get; set; }
    }
}
