/*
 * Pairs CodigoMoedaNegociada with the double ValorMoedaNegociada that it qualifies.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class FreteCover
    {
        public string CodigoMoedaNegociada { get; set; }
        public double ValorMoedaNegociada { get; set; }
    }
}
