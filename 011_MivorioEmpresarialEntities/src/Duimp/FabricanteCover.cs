/*
 * Mirrors ExportadorCover but nests PaisFabricanteCover; Pais stays null unless assigned.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class FabricanteCover
    {
        public string Codigo { get; set; }
        public string Versao { get; set; }
        public string NiOperador { get; set; }
        public PaisFabricanteCover Pais { get; set; }
    }
}
