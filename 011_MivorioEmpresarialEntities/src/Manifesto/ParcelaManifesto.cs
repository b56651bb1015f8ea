using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Manifesto
{
    /// <summary>
    /// An instalment of a manifest payment (PagamentoManifesto). No file gives the table: its name
    /// follows the payments' table.
    /// </summary>
    [Table(Name = "TBL_TRANSPORTES_MANIFESTO_CARGA_PAGAMENTOS_PARCELAS")]
    public class ParcelaManifesto
    {
        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }
    }
}
