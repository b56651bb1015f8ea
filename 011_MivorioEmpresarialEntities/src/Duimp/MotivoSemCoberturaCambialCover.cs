/*
 * Wraps the int Codigo behind DadosCambiaisCover.MotivoSemCobertura.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class MotivoSemCoberturaCambialCover
    {
        public int Codigo { get; set; }
    }
}
