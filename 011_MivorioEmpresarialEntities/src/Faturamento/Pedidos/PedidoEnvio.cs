/*
 * Maps shipment rows of TBL_PEDIDOS_ECOMMERCE_ENVIOS for LINQ to SQL. Each row is tied to an order
 * by CD_PEDIDO and carries the shipping method, the number of delivery days, the tracking object,
 * the cost, a delivered flag, and the user codes and dates of creation and update.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_ECOMMERCE_ENVIOS")]
    public class PedidoEnvio : IEntidadeBase
    {

        #region PROPRIEDADES

        /// <summary>
        /// CodigoEnvio is the sole key column; CodigoPedido is a plain column and not part of the
        /// key.
        /// </summary>
        [Column(Name = "CD_ENVIO", IsPrimaryKey=true)]
        public int CodigoEnvio { get; set; }

        [Column(Name = "CD_PEDIDO")]
        public int CodigoPedido { get; set; }

        [Column(Name = "DS_FORMA_ENVIO")]
        public string FormaEnvio { get; set; }

        [Column(Name = "NR_PRAZO_DIAS")]
        public int PrazoDias { get; set; }

        [Column(Name = "DS_OBJETO_RASTREAMENTO")]
        public string ObjetoRastreamento { get; set; }
        
        [Column(Name = "VL_ENVIO")]
        public decimal ValorEnvio { get; set; }
          
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Nullable: a database NULL reads back as null.
        /// </summary>
        [Column(Name = "CD_EXTERNO")]
        public int? CodigoExterno { get; set; }

        /// <summary>
        /// A non-nullable bool with no null state; false is its default.
        /// </summary>
        [Column(Name = "X_ENTREGUE")]
        public bool Entregue { get; set; }

        #endregion

    }

}
