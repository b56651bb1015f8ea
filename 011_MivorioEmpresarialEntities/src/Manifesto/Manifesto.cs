using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Manifesto
{
    /// <summary>
    /// A freight manifest (MDF-e) as the manifest repository reads it by its code; the full row is
    /// BD.Tabelas.TransportesManifestoCarga.
    /// </summary>
    [Table(Name = "TBL_TRANSPORTES_MANIFESTO_CARGA")]
    public class Manifesto
    {
        [Column(Name = "CD_MANIFESTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
    }
}
