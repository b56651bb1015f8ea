/*
 * Maps TBL_MATERIAIS_DESCONTO_QUANTIDADE through LinqToDB: for a material and item, it holds two
 * quantities, NR_QUANTIDADE and NR_QUANTIDADE_FINAL, and a discount percentage.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    [Table(Name = "TBL_MATERIAIS_DESCONTO_QUANTIDADE")]
    public class MaterialDescontoQuantidade
    {
        /// <summary>
        /// No column in this class sets IsPrimaryKey, CD_ID included.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }
        [Column(Name = "PR_DESCONTO")]
        public decimal PorcentagemDesconto { get; set; }
        [Column(Name = "NR_QUANTIDADE_FINAL")]
        public decimal NumeroQuantidadeFinal { get; set; }
    }
}
