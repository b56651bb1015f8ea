/*
 * Maps rows of TBL_MATERIAIS_ALMOXARIFADO to objects for LinqToDB, one property per column, with
 * three flag columns read as bool.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_MATERIAIS_ALMOXARIFADO")]
    public class MaterialAlmoxarifado : TabelaBase
    {
        /// <summary>
        /// Identity key: LinqToDB leaves it out of INSERTs and the database assigns it, and updates
        /// and deletes by entity match on it alone.
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO", IsPrimaryKey = true, IsIdentity = true)] public int CodigoAlmoxarifado { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name = "DS_ALMOXARIFADO")] public string DescricaoAlmoxarifado { get; set; }
        [Column(Name = "DS_OBS")] public string DescricaoObs { get; set; }
        [Column(Name = "X_PERMITE_VENDER")] public bool PermiteVender { get; set; }
        [Column(Name = "X_DEDUZIR_CONSULTA_ESTOQUE")] public bool DeduzirConsultaEstoque { get; set; }
        [Column(Name = "X_INTEGRAR_ECOMMERCE")] public bool IntegrarEcommerce { get; set; }
    }
}
