/*
 * Declares no members, so an instance carries no data of its own.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class DocumentosCover
    {
    }
}
