/*
 * Gathers MetodoValoracao, Incoterm, Frete, Seguro and an AcrescimosDeducoes list with two double
 * amounts, ValorBRL and ValorMoedaNegociada, which read 0 when unset. The list is null, not empty,
 * until assigned.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class CondicaoVendaConsultaItemCover
    {
        public MetodoValoracaoCover MetodoValoracao { get; set; }
        public IncotermCover Incoterm { get; set; }
        public double ValorBRL { get; set; }
        public double ValorMoedaNegociada { get; set; }
        public FreteConsultaItemCover Frete { get; set; }
        public SeguroConsultaItemCover Seguro { get; set; }
        public List<AcrescimoDeducaoConsultaItemCover> AcrescimosDeducoes { get; set; }
    }
}
