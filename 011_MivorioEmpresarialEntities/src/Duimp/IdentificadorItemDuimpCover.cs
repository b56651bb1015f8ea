/*
 * Adds an int NumeroItem to the Numero and Versao pair of IdentificadorDuimpCover.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class IdentificadorItemDuimpCover
    {
        public string Numero { get; set; }
        public string Versao { get; set; }
        public int NumeroItem { get; set; }
    }
}
