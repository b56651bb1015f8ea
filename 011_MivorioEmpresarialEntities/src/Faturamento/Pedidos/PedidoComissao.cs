/*
 * Maps commission rows of TBL_PEDIDOS_SERVICOS_COMISSOES for LINQ to SQL. ChaveEstrangeira
 * attributes from the Mivorio mapper name the table and column that a column points to:
 * CodigoLancamento points to TBL_PEDIDOS and CodigoVendedor to TBL_ENTIDADES.
 */
using Mivorio.Mapper.Anotacoes;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_SERVICOS_COMISSOES")]
    public class PedidoComissao
    {
        #region Propriedades

        [Column(Name = "CD_PEDIDO_COMISSAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_PEDIDO")]
        [ChaveEstrangeira("TBL_PEDIDOS", "CD_PEDIDO")]
        public int CodigoLancamento { get; set; }
        /// <summary>
        /// CodigoItemVenda and CodigoItem are separate columns, CD_ITEM_PEDIDO and CD_ITEM, and
        /// neither carries a foreign key attribute.
        /// </summary>
        [Column(Name = "CD_ITEM_PEDIDO")]
        public int CodigoItemVenda { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_VENDEDOR")]
        [ChaveEstrangeira("TBL_ENTIDADES", "CD_ENTIDADE")]
        public int CodigoVendedor { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// The PR_COMISSAO column is held as a decimal.
        /// </summary>
        [Column(Name = "PR_COMISSAO")]
        public decimal Comissao { get; set; }
        /// <summary>
        /// Has no Column attribute, so the seller description is not stored in this table and stays
        /// null unless code sets it.
        /// </summary>
        public string DescricaoVendedor { get; set; }

        #endregion
    }
}
