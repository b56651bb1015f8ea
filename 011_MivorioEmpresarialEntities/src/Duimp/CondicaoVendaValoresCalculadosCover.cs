/*
 * Holds a ValorBRL with Frete, Seguro and an AcrescimosDeducoes list of the calculated-value
 * types; the list is null until assigned rather than empty.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class CondicaoVendaValoresCalculadosCover
    {
        public double ValorBRL { get; set; }
        public FreteValoresCalculadosItemCover Frete { get; set; }
        public SeguroValoresCalculadosItemCover Seguro { get; set; }
        public List<AcrescimoDeducaoValoresCalculadosCover> AcrescimosDeducoes { get; set; }
    }
}
