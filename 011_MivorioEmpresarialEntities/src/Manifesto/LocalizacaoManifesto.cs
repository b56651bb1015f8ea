using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Manifesto
{
    /// <summary>
    /// The location of a freight manifest, one row per manifest. No file gives the table: its name
    /// follows the manifest's own table.
    /// </summary>
    [Table(Name = "TBL_TRANSPORTES_MANIFESTO_CARGA_LOCALIZACAO")]
    public class LocalizacaoManifesto
    {
        [Column(Name = "CD_MANIFESTO")]
        public int CodigoManifesto { get; set; }
    }
}
