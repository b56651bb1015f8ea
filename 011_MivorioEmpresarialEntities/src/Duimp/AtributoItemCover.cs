/*
 * Another Codigo/Valor string pair; values are kept as raw text and are not parsed.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class AtributoItemCover
    {
        public string Codigo { get; set; }
        public string Valor { get; set; }
    }
}
