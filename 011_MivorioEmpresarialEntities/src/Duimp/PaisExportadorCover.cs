/*
 * Wraps the string Codigo used by ExportadorCover.Pais.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class PaisExportadorCover
    {
        public string Codigo { get; set; }
    }
}
