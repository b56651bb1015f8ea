/*
 * Holds a Tipo string, Moeda and Denominacao objects, and a ValorBRL double that reads 0 until
 * set.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class AcrescimoDeducaoConsultaItemCover
    {
        public string Tipo { get; set; }
        public MoedaAcrescimoDeducaoCover Moeda { get; set; }
        public double ValorBRL { get; set; }
        public DenominacaoAcrescimoDeducaoCover Denominacao { get; set; }

    }
}
