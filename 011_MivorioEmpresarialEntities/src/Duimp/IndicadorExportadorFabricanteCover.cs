/*
 * Same single string Codigo shape as IndicadorCompradorVendedorCover.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class IndicadorExportadorFabricanteCover
    {
        public string Codigo { get; set; }
    }
}
