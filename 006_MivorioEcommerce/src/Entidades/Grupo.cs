/*
 * A group record with an external code, a name and a Padrao flag.
 */
namespace Mivorio.Ecommerce.Entidades
{
	public class Grupo
	{
		public string Caminho { get; set; }

		public int CodigoExterno { get; set; }

		public string Nome { get; set; }

		public bool Padrao { get; set; }
	}
}
