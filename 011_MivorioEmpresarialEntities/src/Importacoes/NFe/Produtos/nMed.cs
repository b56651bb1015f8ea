/*
 * Medicine data of a product, kept as raw strings: the ANVISA code and vPMC.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos
{
    public class nMed
    {
        public string cProdANVISA { get; set; }
        public string vPMC { get; set; }
    }
}
