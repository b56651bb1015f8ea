/*
 * Stores each order line as public fields, and its CodigoPedido holds the Pedido.Codigo of the
 * order the line belongs to. Quantities, prices, discounts, weights and dimensions are stored
 * exactly as assigned, with no calculation between them.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities
{
    /// <summary>
    /// Order line item. It maps to TBL_PEDIDOS_ITENS, the same table name used by PedidoItem. It declares no
    /// IsPrimaryKey column, and CodigoPedido plus CodigoItem identify the line.
    /// </summary>
    [Table(Name = "TBL_PEDIDOS_ITENS")]
    public class ProdutoPedido : IEntidadeBase
    {
        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido;

        [Column(Name = "CD_ITEM")]
        public int CodigoItem;

        /// <summary>
        /// The property name differs from its column: CodigoProduto maps to CD_MATERIAL.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int CodigoProduto;

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoProduto;

        [Column(Name = "DS_UNIDADE")]
        public string SiglaUnidade;

        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade;

        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario;

        /// <summary>
        /// Not computed from Quantidade and ValorUnitario here, so 3 × 10 does not force a stored
        /// 30; callers must keep it consistent.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal;

        [Column(Name = "NR_PESO")]
        public decimal Peso;

        /// <summary>
        /// The percentage and the amount of the item discount are independent fields, and neither
        /// is derived from the other in this class.
        /// </summary>
        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto;

        /// <summary>
        /// Declared as decimal, whereas Pedido.CodigoVendedor is int?, so copying between them
        /// needs an explicit conversion.
        /// </summary>
        [Column(Name = "CD_VENDEDOR")]
        public decimal CodigoVendedor;

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDesconto;

        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal PesoLiquido;

        [Column(Name = "NR_ALTURA_ITEM")]
        public decimal Altura;

        [Column(Name = "NR_LARGURA_ITEM")]
        public decimal Largura;

        /// <summary>
        /// Also a decimal, so it needs a cast before use where an int code is expected.
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO")]
        public decimal CodigoAlmoxarifado;

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
