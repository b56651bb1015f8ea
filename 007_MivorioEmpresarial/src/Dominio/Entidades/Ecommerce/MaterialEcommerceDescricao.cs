/*
 * Online store text for one material: description, URL text and title, keyed by its own code and
 * an external code.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.Ecommerce
{
	public class MaterialEcommerceDescricao
	{
        #region Propriedades
        public int CodigoEcommerceDescricao { get; set; } 
        public int CodigoMaterial { get; set; } 
        public int CodigoExterno { get; set; } 
        public string DescricaoEcommerce { get; set; }
        public string DescricaoUrl { get; set; }
        public string DescricaoTitulo { get; set; }
        #endregion
    }
}
