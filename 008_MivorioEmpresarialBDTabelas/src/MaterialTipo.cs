/*
 * Maps rows of TBL_MATERIAIS_TIPOS to objects through LinqToDB attributes: a code, a description
 * and an observations text, each tied to its column.
 */
namespace Mivorio.Empresarial.BD.Tabelas
{
	using System.ComponentModel.DataAnnotations;
	using Mivorio.Empresarial.BD.Enumeradores;
	using LinqToDB.Mapping;
	
	[Table(Name="TBL_MATERIAIS_TIPOS")]
	public class MaterialTipo : TabelaBase
	{
		[Column(Name="CD_TIPO")]
        public int Codigo { get; set; }
		
		[Column(Name="DS_TIPO")]
        public string Descricao { get; set; }

		[Column(Name="DS_OBSERVACOES")]
		public string DescricaoObservacoes { get; set; }
    }
}
