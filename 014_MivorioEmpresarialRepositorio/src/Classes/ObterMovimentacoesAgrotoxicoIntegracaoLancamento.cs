/*
 * Row shape for one movement item read from a source entry. It carries the origin, operation type
 * and flow, the company, branch, entry, item, material and city codes, the invoice data, date, lot
 * and quantity, and the ART and prescription numbers.
 */
using System;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;

namespace Mivorio.Empresarial.Repositorio.Classes
{
    public class ObterMovimentacoesAgrotoxicoIntegracaoLancamento
    {
        public EOrigemMovimentacaoAgrotoxicoIntegracao Origem { get; set; }
        public string TipoOperacao { get; set; }
        public string FluxoOperacao { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoLancamento { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoMaterial { get; set; }
        public int CodigoCidade { get; set; }
        /// <summary>
        /// Holds a single counterparty document paired with the DocumentoDaEmpresa flag, instead of
        /// the separate issuer and recipient fields of ObterMovimentacaoAgrotoxicoIntegracao.
        /// </summary>
        public string DocumentoContraparte { get; set; }
        public bool DocumentoDaEmpresa { get; set; }
        public string SerieNotaFiscal { get; set; }
        public string NotaFiscal { get; set; }
        public string ChaveAcessoNotaFiscal { get; set; }
        public DateTime? DataOperacao { get; set; }
        public int? Lote { get; set; }
        public decimal QuantidadeMovimentada { get; set; }
        public string Observacao { get; set; }
        public string NumeroArt { get; set; }
        public long? NumeroReceituario { get; set; }
    }
}
