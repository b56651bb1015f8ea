/*
 * Extends the lot stock record with warehouse quantities, so a single object carries item, lot and
 * almoxarifado balances together.
 */
namespace Mivorio.Empresarial.Entities.Estoque.ControleEstoque
{
    public class EstoqueAlmoxarifado : EstoqueLote
    {
        public int CodigoAlmoxarifado { get; set; }
        public decimal QuantidadeTotalAlmoxarifado { get; set; }
        public decimal QuantidadeAlmoxarifado { get; set; }
        public decimal QuantidadeLoteAlmoxarifado { get; set; }
    }
}
