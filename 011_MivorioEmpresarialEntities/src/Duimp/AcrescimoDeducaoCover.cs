/*
 * Like AcrescimoDeducaoConsultaItemCover but without ValorBRL; Moeda and Denominacao stay null
 * until assigned.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class AcrescimoDeducaoCover
    {
        public string Tipo { get; set; }
        public MoedaAcrescimoDeducaoCover Moeda { get; set; }
        public DenominacaoAcrescimoDeducaoCover Denominacao { get; set; }
    }
}
