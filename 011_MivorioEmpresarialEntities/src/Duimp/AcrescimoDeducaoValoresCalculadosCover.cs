/*
 * Pairs a Tipo and Denominacao with a ValorBRL double; unlike AcrescimoDeducaoCover it carries no
 * Moeda.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class AcrescimoDeducaoValoresCalculadosCover
    {
        public string Tipo { get; set; }
        public DenominacaoAcrescimoDeducaoCover Denominacao { get; set; }
        public double ValorBRL { get; set; }

    }
}
