/*
 * Pairs a string Codigo with a double Valor, which is 0 when unset.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class MoedaAcrescimoDeducaoCover
    {
        public string Codigo { get; set; }
        public double Valor { get; set; }
    }
}
