/*
 * Wraps a single string Codigo, nested inside DadosCambiaisCover as CoberturaCambial.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class CoberturaCambialCover
    {
        public string Codigo { get; set; }
    }
}
