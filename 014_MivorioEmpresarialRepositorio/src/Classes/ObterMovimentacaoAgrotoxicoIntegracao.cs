/*
 * Flat record of one material movement prepared for integration. It holds the company, branch and
 * processing user, and the source entry and item. It also holds the operation type and flow, the
 * material and its registry codes, the invoice series, number and access key, the date, lot and
 * quantity, the issuer and recipient documents, the municipality, and the ART and prescription
 * numbers. It has no behavior: every property is a plain get/set.
 */
using System;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;

namespace Mivorio.Empresarial.Repositorio.Classes
{
    public class ObterMovimentacaoAgrotoxicoIntegracao
    {
        public EOrigemMovimentacaoAgrotoxicoIntegracao Origem { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoLancamento { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoUsuarioProcessamento { get; set; }
        public string TipoOperacao { get; set; }
        public string FluxoOperacao { get; set; }
        public int CodigoMaterial { get; set; }
        public string DescricaoMaterial { get; set; }
        /// <summary>
        /// These codes, the date, the lot and the prescription number are nullable, so a missing
        /// value stays null, while the int codes fall back to 0.
        /// </summary>
        public int? NumeroRegistroCidasc { get; set; }
        public int? CodigoAgrotoxicoCidasc { get; set; }
        public int? CodigoUnidadeAgrotoxico { get; set; }
        public string SerieNotaFiscal { get; set; }
        public string NotaFiscal { get; set; }
        public string ChaveAcessoNotaFiscal { get; set; }
        public DateTime? DataOperacao { get; set; }
        public int? Lote { get; set; }
        public decimal QuantidadeMovimentada { get; set; }
        public string Observacao { get; set; }
        public string Documento { get; set; }
        public string DocumentoEmitente { get; set; }
        public string DocumentoDestinatario { get; set; }
        public int CodigoMunicipioIbge { get; set; }
        public string NumeroArt { get; set; }
        public long? NumeroReceituario { get; set; }
    }
}
