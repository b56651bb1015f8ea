/*
 * Wraps the int Codigo nested in both CondicaoVenda types.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class MetodoValoracaoCover
    {
        public int Codigo { get; set; }
    }
}
