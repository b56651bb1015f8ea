/*
 * Row of SEL_ACC_VENDAS: one sale with branch, supplier, barcode, lot, quantity, net total,
 * currency, transaction data, CFOP, point-of-sale client and seller.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;
using System;

namespace Mivorio.Empresarial.Entities.RALSAREX.Integracao
{
    [Table("SEL_ACC_VENDAS")]
    public class Venda
    {
        /// <summary>
        /// The branch code is a string here, as it is in Compra.
        /// </summary>
        [Field("codigoFilial")]
        public string FilialCodigo { get; set; }

        [Field("codigoFornecedor")]
        public string FornecedorCodigo { get; set; }

        [Field("codigoBarra")]
        public string CodigoBarra { get; set; }

        [Field("numeroLote")]
        public string LoteNumero { get; set; }

        /// <summary>
        /// Lot validity arrives as text, while Movimentacao is a DateTime.
        /// </summary>
        [Field("dataValidadeLote")]
        public string LoteValidade { get; set; }

        [Field("quantidade")]
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Net total and quantity are decimals, so fractional amounts are kept.
        /// </summary>
        [Field("valorLiquidoTotal")]
        public decimal ValorLiquidoTotal { get; set; }

        [Field("moeda")]
        public string Moeda { get; set; }

        /// <summary>
        /// NotaNumero maps to identificadorTransacao and is an int, unlike the string NotaNumero in
        /// Compra.
        /// </summary>
        [Field("identificadorTransacao")]
        public int NotaNumero { get; set; }

        [Field("dataTransacao")]
        public DateTime Movimentacao { get; set; }

        [Field("tipoTransacao")]
        public string TransacaoTipo { get; set; }

        [Field("cfop")]
        public string Cfop { get; set; }

        /// <summary>
        /// PDV fields fill the Cliente properties: identificadorPDV goes to ClienteCodigo,
        /// descricaoPDV to ClienteDescricao, and classificacaoPDV to ClienteClassificacao.
        /// </summary>
        [Field("identificadorPDV")]
        public string ClienteCodigo { get; set; }

        [Field("descricaoPDV")]
        public string ClienteDescricao { get; set; }

        [Field("cep")]
        public string Cep { get; set; }

        [Field("classificacaoPDV")]
        public string ClienteClassificacao { get; set; }

        [Field("codigoVendedor")]
        public string VendedorCodigo { get; set; }

        [Field("nomeVendedor")]
        public string VendedorNome { get; set; }

        [Field("codigoStatus")]
        public string StatusCodigo { get; set; }
    }
}
