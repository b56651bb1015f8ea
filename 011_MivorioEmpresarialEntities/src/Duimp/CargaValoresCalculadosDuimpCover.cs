/*
 * Groups the calculated Frete and Seguro totals; either reference may be null.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class CargaValoresCalculadosDuimpCover
    {
        public FreteValoresCalculadosDuimpCover Frete { get; set; }
        public SeguroValoresCalculadosDuimpCover Seguro { get; set; }
    }
}
