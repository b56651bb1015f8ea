/*
 * Holds one material lot's stock as plain auto-properties with no logic of its own; nothing here
 * derives QuantidadeTotal from the other quantities or checks them against each other.
 */
using System;

namespace Mivorio.Empresarial.Entities.Materiais
{
    /// <summary>
    /// Stock of a material per lot, with what requisitions, orders and quotes hold of it.
    /// </summary>
    public class DadosMaterialEstoqueLote
    {
        public int CodigoLote { get; set; }

        public string DescricaoLote { get; set; }

        /// <summary>
        /// Both dates are nullable, so a lot may carry neither.
        /// </summary>
        public DateTime? DataFabricacao { get; set; }

        public DateTime? DataVencimento { get; set; }

        public string NumeroLoteOriginal { get; set; }

        public string Fornecedor { get; set; }

        public decimal ValorVenda { get; set; }

        public decimal ValorMinimoVenda { get; set; }

        public decimal QuantidadeDisponivel { get; set; }

        public decimal QuantidadeRequisicao { get; set; }

        public decimal QuantidadePedidos { get; set; }

        public decimal QuantidadeOrcamentos { get; set; }

        public decimal QuantidadeTotal { get; set; }
    }
}
