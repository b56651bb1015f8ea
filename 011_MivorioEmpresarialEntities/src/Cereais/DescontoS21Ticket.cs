/*
 * Holds per-ticket values for seven grain defect categories, with no column mappings at all. A
 * null value stays distinct from zero.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais
{
    public class DescontoS21Ticket
    {
        public int CodigoTicket { get; set; }

        public double? ValorAmarelos { get; set; }

        public double? ValorArdidoMofado { get; set; }

        public double? ValorBarriga { get; set; }

        public double? ValorGessados { get; set; }

        public double? ValorManchados { get; set; }

        public double? ValorQuebrados { get; set; }

        public double? ValorRajados { get; set; }
    }
}
