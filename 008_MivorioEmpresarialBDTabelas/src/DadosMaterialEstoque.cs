/*
 * Maps rows of SEL_MATERIAIS_ESTOQUE to one object per row, carrying the company, branch and
 * material codes with the branch CNPJ, reference code, description, NCM code and available stock.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// No column here is marked as key, so linq2db has no key to build an update or delete filter
    /// from for a single object.
    /// </summary>
    [Table(Name = "SEL_MATERIAIS_ESTOQUE")]
    public class DadosMaterialEstoque
    {
        [Column(Name = "CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name = "NR_CNPJ_FILIAL")] public string CnpjFilial { get; set; }
        [Column(Name = "CD_REFERENCIA")] public int CodigoReferencia { get; set; }
        [Column(Name = "DS_MATERIAL")] public string DescricaoProduto { get; set; }
        [Column(Name = "NR_ESTOQUE_DISPONIVEL")] public decimal NumeroEstoqueDisponivel { get; set; }
        [Column(Name = "CD_NCM")] public int CodigoNcm { get; set; }
        /// <summary>
        /// Average cost is a money value, read with its cents.
        /// </summary>
        [Column(Name = "VL_CUSTO_MEDIO")] public decimal ValorCustoMedio { get; set; }
    }
}
