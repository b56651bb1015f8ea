/*
 * Wraps the int Codigo referenced by DadosCambiaisCover.InstituicaoFinanciadora.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class InstituicaoFinanciadoraCover
    {
        public int Codigo { get; set; }
    }
}
