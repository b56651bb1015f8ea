/*
 * Declares what an invoice item exposes: item, material and entry codes, an optional lot and
 * warehouse, and a quantity.
 */
using System.Data.SqlTypes;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface IItemNota
    {
        int CodigoItem { get; set; }
        long CodigoMaterial { get; set; }
        int CodigoLancamento { get; set; }
        int? CodigoLote { get; set; }
        int? CodigoAlmoxarifado { get; set; }
        decimal Quantidade { get; set; }
    }
}
