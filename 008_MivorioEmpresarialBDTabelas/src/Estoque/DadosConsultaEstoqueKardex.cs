/*
 * Maps the SEL_CONSULTA_ESTOQUE_KARDEX source for LinqToDB queries. Each row pairs a material,
 * company and branch with three stock quantities and an X_ATIVA flag.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    /// <summary>
    /// No member carries IsPrimaryKey, so this mapping gives no key. A row is picked out only by
    /// the filter a query supplies.
    /// </summary>
    [Table(Name = "SEL_CONSULTA_ESTOQUE_KARDEX")]
    public class DadosConsultaEstoqueKardex
    {
        #region Propriedades da Classe SelConsultaEstoqueKardex
        [Column(Name = "CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name = "CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "NR_ESTOQUE")] public decimal NumeroEstoque { get; set; }
        [Column(Name = "NR_QUANTIDADE_PEDIDOS")] public decimal NumeroQuantidadePedidos { get; set; }
        [Column(Name = "NR_ESTOQUE_DISPONIVEL")] public decimal NumeroEstoqueDisponivel { get; set; }
        /// <summary>
        /// X_ATIVA is read into a bool, so the stored value must be one the provider can convert to
        /// true or false.
        /// </summary>
        [Column(Name = "X_ATIVA")] public bool BoolAtiva { get; set; }
        #endregion
    }
}
