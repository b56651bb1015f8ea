/*
 * Shares MetodoValoracao and Incoterm with CondicaoVendaConsultaItemCover, but Frete and Seguro
 * are ItemFreteCover and ItemSeguroCover, and it holds no amounts itself; AcrescimosDeducoes
 * starts null.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    public class CondicaoVendaCover
    {
        public MetodoValoracaoCover MetodoValoracao { get; set; }
        public IncotermCover Incoterm { get; set; }
        public ItemFreteCover Frete { get; set; }
        public ItemSeguroCover Seguro { get; set; }
        public List<AcrescimoDeducaoCover> AcrescimosDeducoes { get; set; }
    }
}
