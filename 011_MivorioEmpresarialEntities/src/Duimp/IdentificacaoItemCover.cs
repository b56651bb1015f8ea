/*
 * Holds NumeroItem as an int; ItemCover.Identificacao points here.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class IdentificacaoItemCover
    {
        public int NumeroItem { get; set; }
    }
}
