/*
 * Reports recalculation progress as text fields plus two nullable counts, so a report can carry a
 * message without item totals.
 */
namespace Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque
{
    public class DadosProgressoRecalculo
    {
        public string Mensagem { get; set; }
        public string Processo { get; set; }
        public string Produto { get; set; }
        public int? ItensProcessados { get; set; }
        public int? TotalItens { get; set; }
    }
}
