/*
 * Maps SEL_TABELA_PRECOS_ITENS through LINQ to SQL. Each row gives a material's unit price,
 * minimum value and commission and discount percentages within a price table, portfolio and
 * payment method.
 */
using System.Data.Linq.Mapping;
 
namespace Mivorio.Empresarial.Entities.Estoque.TabelaPreco
{
    [Table(Name = "SEL_TABELA_PRECOS_ITENS")]
    public class DadosTabelaPrecoItens
    {
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }      

        [Column(Name = "CD_TABELA_PRECO")]
        public int CodigoTabelaPreco { get; set; }
         
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        /// <summary>
        /// No column is marked IsPrimaryKey, so these rows can be queried but not submitted back
        /// through a DataContext.
        /// </summary>
        [Column(Name = "PR_COMISSAO")]
        public decimal PorcentagemComissao { get; set; }




        [Column(Name = "VL_MINIMO")]
        public decimal ValorMinimo { get; set; }
        [Column(Name = "PR_DESCONTO")]
        public decimal PorcentagemDesconto { get; set; }



    }
}
