/*
 * Whether a note comes from a sale (1) or from other notes (2).
 */
namespace Mivorio.Empresarial.Entities.Danfe.Enums
{
    public enum OrigemNota
    {
        NotaVenda = 1,
        OutrasNotas = 2,
    }
}
