/*
 * Wraps the string Codigo used by FabricanteCover.Pais.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class PaisFabricanteCover
    {
        public string Codigo { get; set; }
    }
}
