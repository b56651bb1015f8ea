/*
 * Holds seven filter strings for a stock recalculation, one for each of stock, queue, kardex and
 * their date or auxiliary variants. Each is null until set.
 */
namespace Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque
{
    public class FiltrosRecalculoEstoque
    {
        public string Filtro { get; set; }
        public string FiltroEstoque { get; set; }
        public string FiltroFila { get; set; }
        public string FiltroKardex { get; set; }
        public string FiltroDataFila { get; set; }
        public string FiltroDataKardex { get; set; }
        public string FiltroEstoqueAuxiliar { get; set; }
    }
}
