/*
 * Stores NumeroItem as a string, unlike IdentificacaoItemCover's int, so comparing the two needs
 * parsing.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class IdentificacaoItemCriadoCover
    {
        public string NumeroItem { get; set; }
    }
}
