/*
 * One keyword tied to a material's online store description through CodigoEcommerceDescricao.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Ecommerce
{
	public class MaterialEcommerceDescricaoPalavraChave
	{
		#region Propriedades
		public int CodigoPalavraChave { get; set; }
		public string DescricaoPalavraChave { get; set; }
		public int CodigoEcommerceDescricao { get; set; }
		#endregion
	}
}
