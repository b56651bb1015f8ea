
/*
 * Plain data carrier for an item's code, registration date, branch, company and material codes,
 * with no table mapping.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Outras_Notas
{
    public class DadosItemOutrasNotas
    {
        public int Codigo { get; set; }
        public System.DateTime DataCadastro { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoMaterial { get; set; }
    }
}
