/*
 * Maps order shipment records in TBL_PEDIDOS_ECOMMERCE_ENVIOS: method, deadline in days, tracking
 * data, cost, a delivered flag and audit fields for who created and last updated the row.
 * CD_PEDIDO is not a key, so the mapping allows several shipments for one order.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_ECOMMERCE_ENVIOS")]
    public class PedidoEcommerceEnvio
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ENVIO out of INSERT so the database supplies it; it still
        /// identifies the row for updates and deletes.
        /// </summary>
        [Column(Name = "CD_ENVIO", IsPrimaryKey = true, SkipOnInsert = true)]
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

        /// <summary>
        /// Non-nullable, so an unset date is written as DateTime.MinValue rather than NULL.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Nullable: NULL when no external code is known.
        /// </summary>
        [Column(Name = "CD_EXTERNO")]
        public int? CodigoExterno { get; set; }

        [Column(Name = "X_ENTREGUE")]
        public bool Entregue { get; set; }

        [Column(Name = "CD_RASTREIO_ID_PLUGGTO")]
        public string CodigoRastreioIdPluggTo { get; set; }

        [Column(Name = "DS_URL_RASTREIO")]
        public string DescricaoUrlRastreio { get; set; }

        [Column(Name = "DS_METODO")]
        public string DescricaoMetodo { get; set; }
    }
}
