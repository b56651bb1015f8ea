/*
 * Plain data holder with settable properties and no logic; each value keeps its default (zero or
 * null) until a caller assigns it.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Unimake.Nfe.DTo
{
    public class RetornoIteracaoDceDTo
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }        
        public string ChDCe { get; set; }        
        public string NProt { get; set; }
        /// <summary>
        /// Nullable, so an unassigned time stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? DhRecbto { get; set; }
        public int TpAmb { get; set; }
        public string DigVal { get; set; }
        public string VerAplic { get; set; }
        public string XmlAssinado { get; set; }
        public string XmlDistribuicao { get; set; }
    }
}
