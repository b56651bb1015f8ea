/*
 * Holds the double ValorBRL behind CondicaoVendaValoresCalculadosCover.Frete.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class FreteValoresCalculadosItemCover
    {
        public double ValorBRL { get; set; }
    }
}
