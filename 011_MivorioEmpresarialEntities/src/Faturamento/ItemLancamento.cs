/*
 * Plain data holder carrying no mapping attributes, so LINQ to SQL does not bind it to a table.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class ItemLancamento
    {
        public int CodigoItem { get; set; }
        public int CodigoLancamento { get; set; }
        public int CodigoMaterial { get; set; }
        public int CodigoLote { get; set; }
        public decimal Quantidade { get; set; }
    }
}
