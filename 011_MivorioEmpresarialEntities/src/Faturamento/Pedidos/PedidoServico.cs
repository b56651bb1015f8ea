/*
 * Maps service lines of TBL_PEDIDOS_SERVICOS for LINQ to SQL. Each row pairs an order, a service
 * and an item code with a description, an optional CD_CME code, and the user codes and dates of
 * creation and update.
 */
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_SERVICOS")]
    public class PedidoServico : IEntidadeBase
    {

        #region Propriedades

        /// <summary>
        /// No column carries IsPrimaryKey, and LINQ to SQL refuses inserts, updates and deletes
        /// through a Table&lt;T&gt; of a type without one.
        /// </summary>
        [Column(Name = "CD_PEDIDO")]
        public Int32 CodigoPedido { get; set; }

        [Column(Name = "CD_SERVICO")]
        public Int32 CodigoServico { get; set; }

        [Column(Name = "DS_SERVICO")]
        public String DescricaoServico { get; set; }

        [Column(Name = "CD_ITEM")]
        public Int32 CodigoItem { get; set; }

        /// <summary>
        /// Nullable, unlike the other code columns.
        /// </summary>
        [Column(Name = "CD_CME")]
        public Int32? CodigoCme { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        #endregion Propriedades

    }
}
