/*
 * Holds Codigo, Versao and NiOperador strings with a nested Pais; matches FabricanteCover except
 * for the country type.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class ExportadorCover
    {
        public string Codigo { get; set; }
        public string Versao { get; set; }
        public string NiOperador { get; set; }
        public PaisExportadorCover Pais { get; set; }
    }
}
