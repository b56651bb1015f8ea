/*
 * Binds four non-nullable integer columns to properties through LINQ to SQL Column attributes,
 * marking CD_ID as the key; no Table attribute names their source.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
	public class FichaTecnicaCustosAgregados
	{
		[Column(Name = "CD_ID", IsPrimaryKey = true)]
		public int cdId { get; set; }
		[Column(Name = "CD_ITEM_FICHA_TECNICA")]
		public int cdItemFichaTecnica { get; set; }
		[Column(Name = "CD_MATERIAL_FICHA_TECNICA")]
		public int cdMaterialFichaTecnica { get; set; }
		[Column(Name = "CD_CUSTO_AGREGADO")]
		public int cdCustoAgregado { get; set; }
	}
}
