using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Combines an item's identification, sale condition and goods values with its list of
    /// calculated taxes, which stays null until assigned.
    /// </summary>
    public class ValoresCalculadosItemCover
    {
        public IdentificadorItemDuimpCover Identificacao { get; set; }
        public CondicaoVendaValoresCalculadosCover CondicaoVenda { get; set; }
        public MercadoriaValoresCalculadosItemCover Mercadoria { get; set; }
        public List<TributoCalculadoItemCover> TributosCalculados { get; set; }
    }
}
