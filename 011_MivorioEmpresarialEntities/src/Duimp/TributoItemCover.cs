using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Groups a tax's Tributo, Regime and Fundamento objects with a list of attributes; each
    /// reference stays null until set.
    /// </summary>
    public class TributoItemCover
    {
        public TributoCover Tributo { get; set; }
        public RegimeCover Regime { get; set; }
        public FundamentoCover Fundamento { get; set; }

        public List<AtributoTributoCover> Atributos { get; set; }
    }
}
