/*
 * Maps e-commerce details for an order in TBL_PEDIDOS_ECOMMERCE, linked by CD_PEDIDO and keyed by
 * CD_ID; it uses public fields rather than properties, which linq2db maps alike.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_ECOMMERCE")]
    public class PedidoDadosEcommerce
    {
        [Column("CD_ID", IsPrimaryKey = true)]
        public int Codigo;

        [Column("CD_PEDIDO")]
        public int CodigoPedido;

        /// <summary>
        /// Int64, unlike the other codes, so the external order number may exceed int range.
        /// </summary>
        [Column("CD_PEDIDO_ECOMMERCE")]
        public Int64 CodigoPedidoEcommerce;

        [Column("CD_SITUACAO_ECOMMERCE")]
        public int CodigoSituacaoEcommerce;

        [Column("DS_SITUACAO_ECOMMERCE")]
        public string DescricaoSituacaoEcommerce;

        [Column("DS_CUPOM_DESCONTO")]
        public string CupomDesconto;
    }
}
