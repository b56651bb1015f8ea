/*
 * Unmapped data holder: the numbers start at zero, the description at null, and nothing here
 * computes ValorTotal from the quantity and unit value.
 */
namespace Mivorio.Empresarial.Entities.Materiais
{
    public class MaterialConsumoItens
    {
        public int CodigoMaterial { get; set; } = 0;
        public int CodigoItem { get; set; } = 0;
        public string DescricaoMaterial { get; set; }
        public decimal NumeroQuantidadeApontada { get; set; } = 0;
        public decimal ValorUnitario { get; set; } = 0;
        public decimal ValorTotal { get; set; } = 0;
    }
}
