/*
 * Describes how one entry's item value is split across a subgroup, an optional management account
 * and an optional cost centre, with the split percentage.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class DadosDesdobramentoCusto
    {
        public int CodigoLancamento { get; set; }
        public decimal ValorItem { get; set; }
        public decimal ValorTotal { get; set; }
        public int CodigoSubGrupo { get; set; }
        public int? CodigoContaGerencial { get; set; }
        public int? CodigoCentroCusto { get; set; }
        public decimal PercetualDesdobramento { get; set; }
    }
}
