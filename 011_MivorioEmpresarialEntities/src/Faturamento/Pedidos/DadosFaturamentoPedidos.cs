/*
 * Holds order counts and totals for one date, with cancelled orders counted separately; the class
 * carries no mapping attributes.
 */
using System;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    public class DadosFaturamentoPedidos
    {

        #region DadosFatura

        public DateTime  Data { get; set; }
        /// <summary>
        /// Uses the current culture's date separator in place of each slash, giving two-digit day,
        /// month and year.
        /// </summary>
        public string DataFormatada { get { return Data.ToString("dd/MM/yy"); } }
        public int QuantidadePedido { get; set; }
        public int QuantidadePedidoCancelado { get; set; }
        public decimal TotalPedido { get; set; }
        public decimal TotalPedidoCancelado { get; set; }


        #endregion
    }

}
