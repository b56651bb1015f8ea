/*
 * Wraps one int Codigo; an unset instance reads code 0.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class DenominacaoAcrescimoDeducaoCover
    {
        public int Codigo { get; set; }
    }
}
