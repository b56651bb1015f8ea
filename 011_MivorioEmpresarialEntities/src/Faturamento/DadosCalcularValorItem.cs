/*
 * Carries one item's product value, item and apportioned discounts, ICMS variants, freight,
 * insurance, other expenses, IPI, FCP-ST, IBS, CBS and selective-tax amounts, plus an optional
 * issue date, as a flat set of numbers with no logic of its own.
 */
using System;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class DadosCalcularValorItem
    {
        public int CodigoItem { get; set; }
        public decimal ValorProduto { get; set; }
        public decimal ValorDescontoItem { get; set; }
        public decimal ValorDescontoRateado { get; set; }
        public decimal ValorIcmsDesonerado { get; set; }
        public decimal ValorIcmsSubstituicaoTributaria { get; set; }
        public decimal ValorIcmsMonofasicoRetido { get; set; }
        public decimal ValorFrete { get; set; }
        public decimal ValorSeguro { get; set; }
        public decimal ValorOutrasDespesas { get; set; }
        public decimal ValorIpi { get; set; }
        public decimal ValorFcpSt { get; set; }
        public decimal ValorIbsEstadual { get; set; }
        public decimal ValorIbsMunicipal { get; set; }
        public decimal ValorCbs { get; set; }
        public decimal ValorImpostoSeletivo { get; set; }
        /// <summary>
        /// Nullable, so an item without an issue date stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? DataEmissao { get; set; }

    }
}
