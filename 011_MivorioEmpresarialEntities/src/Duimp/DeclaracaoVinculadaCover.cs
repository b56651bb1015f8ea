/*
 * Identifies a declaration by Tipo, Numero and ChaveAcesso, plus an int NumeroItem that reads 0
 * when unset.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class DeclaracaoVinculadaCover
    {
        public string Tipo { get; set; }
        public string Numero { get; set; }
        public int NumeroItem { get; set; }
        public string ChaveAcesso { get; set; }
    }
}
