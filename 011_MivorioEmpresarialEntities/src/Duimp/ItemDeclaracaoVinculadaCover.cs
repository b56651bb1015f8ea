/*
 * Nested in DeclaracaoVinculadaCoverConsulta.Item; holds an int item number, a decimal-valued
 * Frete, a Seguro, a double QtdUnidadeEstatistica and an Ncm string.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class ItemDeclaracaoVinculadaCover
    {
        public int NumeroItemDeclaracaoVinculada { get; set; }
        public FreteItemDeclaracaoVinculadaCover Frete { get; set; }
        public SeguroItemDeclaracaoVinculadaCover Seguro { get; set; }
        public double QtdUnidadeEstatistica { get; set; }
        public string Ncm { get; set; }
    }
}
