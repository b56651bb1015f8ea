using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Manifesto
{
    /// <summary>
    /// A payment of a freight manifest; its instalments are ParcelaManifesto rows with the same
    /// CD_PAGAMENTO. No file gives the table: its name follows the manifest's own table.
    /// </summary>
    [Table(Name = "TBL_TRANSPORTES_MANIFESTO_CARGA_PAGAMENTOS")]
    public class PagamentoManifesto
    {
        [Column(Name = "CD_PAGAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_MANIFESTO")]
        public int CodigoManifesto { get; set; }
    }
}
