/*
 * Carries only an int TotalItem, which is 0 until assigned.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class DiagnosticoCover
    {
        public int TotalItem { get; set; }
    }
}
