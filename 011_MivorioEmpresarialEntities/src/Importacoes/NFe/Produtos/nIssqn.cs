/*
 * Holds the ISSQN values of one imported product item. Every field is a raw string, rates and
 * amounts included, and any value never set stays null.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos
{
    public class nIssqn
    {
        public string cListServ { get; set; }
        public string cMunFG { get; set; }
        public string cSitTrib { get; set; }
        public string vAliq { get; set; }
        public string vBC { get; set; }
        public string vISSQN { get; set; }
    }
}
