/*
 * Holds one line of an order import: a material code and a quantity, plus a flag tagged
 * IgnorePropertyAttribute.
 */
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    public class ItemPedidoImportarArquivo : ValidacaoPropriedadeBase
    {
        #region PROPRIEDADES

        public int CodigoMaterial { get; set; }
        /// <summary>
        /// Quantity is double here, not decimal as in the mapped order entities.
        /// </summary>
        public double Quantidade { get; set; }
        [IgnorePropertyAttribute]
        public bool ItemInseridoPedido { get; set; }
        #endregion PROPRIEDADES
    }
}
