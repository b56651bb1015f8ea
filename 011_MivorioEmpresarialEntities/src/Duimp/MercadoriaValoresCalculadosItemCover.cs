/*
 * Pairs two double amounts, ValorLocalEmbarqueBRL and ValorAduaneiroBRL; neither is derived here.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class MercadoriaValoresCalculadosItemCover
    {
        public double ValorLocalEmbarqueBRL { get; set; }
        public double ValorAduaneiroBRL { get; set; }

    }
}
