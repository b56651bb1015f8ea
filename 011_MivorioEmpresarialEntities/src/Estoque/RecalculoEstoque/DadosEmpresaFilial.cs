/*
 * Groups a company, material and branch code in one plain object with no table mapping. Each code
 * defaults to 0.
 */
namespace Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque
{
    public class DadosEmpresaFilial
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoMaterial { get; set; }
        public int CodigoFilial { get; set; }
    }
}
