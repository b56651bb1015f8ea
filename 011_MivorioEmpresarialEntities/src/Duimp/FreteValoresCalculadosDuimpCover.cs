/*
 * Holds one double ValorTotalBRL for CargaValoresCalculadosDuimpCover.Frete.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class FreteValoresCalculadosDuimpCover
    {
        public double ValorTotalBRL { get; set; }
    }
}
