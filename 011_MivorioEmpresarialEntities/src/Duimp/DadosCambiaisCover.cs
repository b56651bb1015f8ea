/*
 * Groups the CoberturaCambial, InstituicaoFinanciadora and MotivoSemCobertura codes with NumeroROF
 * and ValorCoberturaCambial; the amount is a string, so it must be parsed before any calculation.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class DadosCambiaisCover
    {
        public CoberturaCambialCover CoberturaCambial { get; set; }
        public string NumeroROF { get; set; }
        public InstituicaoFinanciadoraCover InstituicaoFinanciadora { get; set; }
        public string ValorCoberturaCambial { get; set; }
        public MotivoSemCoberturaCambialCover MotivoSemCobertura { get; set; }
    }
}
