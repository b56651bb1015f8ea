/*
 * An int Codigo with Versao and NiResponsavel strings.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class ProdutoCover
    {
        public int Codigo { get; set; }
        public string Versao { get; set; }
        public string NiResponsavel { get; set; }
    }
}
