/*
 * Maps TBL_ENTIDADES_CONDICOES_ESPECIAIS to a linq2db entity that ties an entidade and item to a
 * payment form, a material and a subgroup. Each row also carries a sale value and a discount
 * percentage.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ENTIDADES_CONDICOES_ESPECIAIS")]
    public class EntidadesCondicoesEspeciais : TabelaBase
    {
        /// <summary>
        /// The key CD_ID is skipped on insert, so its value comes from the database.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }
        
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        
        [Column(Name = "CD_SUBGRUPO")]
        public int CodigoSubGrupo { get; set; }
        
        /// <summary>
        /// Sale value and discount are decimal, which keeps exact base-10 amounts without
        /// floating-point rounding.
        /// </summary>
        [Column(Name = "VL_VENDA")]
        public decimal ValorVenda { get; set; }
        
        [Column(Name = "PR_DESCONTO")]
        public decimal PorcentagemDesconto { get; set; }
    }
}
