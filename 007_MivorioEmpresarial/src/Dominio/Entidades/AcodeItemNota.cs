/*
 * Holds one invoiced line item and derives its net unit price and billed total from the stored
 * price fields.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class AcodeItemNota
    {
        public int CodigoProduto { get; set; }
        public string CodigoBarrasProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public DateTime DataCadastroProduto { get; set; }
        public string DescricaoFornecedor { get; set; }
        public decimal QuantidadePedida { get; set; }
        public decimal QuantidadeFaturada { get; set; }
        public decimal ValorUnitarioBruto { get; set; }
        public decimal Desconto { get; set; }
        public decimal ValorST { get; set; }
        /// <summary>
        /// Example: gross 10, discount 1, ST 0.5 gives 9.5; times 4 invoiced units, the total on
        /// the next line is 38, whatever quantity was ordered.
        /// </summary>
        public decimal ValorUnitario { get { return (ValorUnitarioBruto - Desconto) + ValorST; } }
        public decimal ValorTotalFaturado { get { return ValorUnitario * QuantidadeFaturada; } }
    }
}
