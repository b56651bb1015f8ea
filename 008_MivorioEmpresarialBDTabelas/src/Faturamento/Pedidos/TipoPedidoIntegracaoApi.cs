/*
 * Maps TBL_TIPO_PEDIDO_API rows for LinqToDB, pairing a long API order-type code with an internal
 * order type per company and branch, along with a deleted flag and an integration date.
 */
using System;
using LinqToDB;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos
{
    [Table("TBL_TIPO_PEDIDO_API")]
    public class TipoPedidoIntegracaoApi
    {
        #region CAMPOS

        /// <summary>
        /// Five columns form the key, so key-based updates and deletes match all five; CD_ID is
        /// omitted from INSERT, so a plain Insert leaves CodigoId on the object unchanged.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int CodigoId { get; set; }
        [Column(Name = "CD_EMPRESA", IsPrimaryKey = true)]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL", IsPrimaryKey = true)]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_TIPO_PEDIDO_API", IsPrimaryKey = true)]
        public long CodigoTipoPedidoApi { get; set; }
        [Column(Name = "CD_TIPO_PEDIDO", IsPrimaryKey = true)]
        public int CodigoTipoPedido { get; set; }
        /// <summary>
        /// The class deletes nothing itself, so reading code decides whether to skip rows with this
        /// flag set.
        /// </summary>
        [Column(Name = "X_EXCLUIDO")]
        public bool Excluido { get; set; }
        [Column(Name = "DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }

        #endregion CAMPOS
    }
}
