/*
 * Holds Codigo and Complemento strings; nested in both CondicaoVenda types.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class IncotermCover
    {
        public string Codigo { get; set; }
        public string Complemento { get; set; }
    }
}
