/*
 * Stock record implementing IEstoque that pairs a posting's company, branch, origin and item codes
 * and its entry and exit quantities with lot data. It holds no logic, so every quantity is set by
 * the code that fills it.
 */
using System;

namespace Mivorio.Empresarial.Entities.Estoque.ControleEstoque
{
    public class EstoqueLote : IEstoque
    {
        public int CodigoLote { get; set; }
        /// <summary>
        /// Both lot dates are nullable, so a lot with no recorded entry or expiry date reads as
        /// null here.
        /// </summary>
        public DateTime? DataEntrada { get; set; }
        public DateTime? DataVencimento { get; set; }
        public decimal QuantidadeTotalLote { get; set; } 
        public int CodigoLancamento { get; set; }
        public int CodigoOrigem { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public DateTime DataLancamento { get; set; }
        public decimal QuantidadeEntrada { get; set; }
        public decimal QuantidadeSaida { get; set; }
        public decimal QuantidadeLote { get; set; }
    }
}
