/*
 * Maps item notes of TBL_PEDIDOS_ITENS_OBSERVACOES for LINQ to SQL. The order and item codes form
 * a composite key, so each order item has at most one note row.
 */
using Mivorio.Mapper.Anotacoes;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    [Table(Name = "TBL_PEDIDOS_ITENS_OBSERVACOES")]
    public class PedidoItemObservacao
    {
        #region PROPRIEDADES

        /// <summary>
        /// Only CodigoPedido carries a ChaveEstrangeira, pointing to TBL_PEDIDOS.
        /// </summary>
        [Column(Name = "CD_PEDIDO", IsPrimaryKey = true)]
        [ChaveEstrangeira("TBL_PEDIDOS", "CD_PEDIDO")]
        public int CodigoPedido { get; set; }

        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacoes { get; set; }

        #endregion
    }
}
