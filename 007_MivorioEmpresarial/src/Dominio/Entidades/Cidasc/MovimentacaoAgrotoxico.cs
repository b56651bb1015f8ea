/*
 * Holds one movement record exchanged as JSON. JsonProperty members are serialized under short
 * keys such as nrRegistro or qtMovimentada, and JsonIgnore members stay local. Browsable(false)
 * hides members from components that honor it without affecting the JSON. Several getters reshape
 * stored values on every read, so the private fields keep what was assigned and the formatted form
 * appears only when read or serialized.
 */
using System;
using System.ComponentModel;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Newtonsoft.Json;
using nMivorio.Utils;

namespace Mivorio.Empresarial.Dominio.Entidades.Cidasc
{
    public class MovimentacaoAgrotoxico
    {
        /// <summary>
        /// These hold the raw assigned values; only the matching getters format them.
        /// </summary>
        private string _documento;
        private string _dataOperacao;
        private string _lote;
        private string _documentoEmitente;
        private string _documentoDestinatario;

        [JsonIgnore]
        public int CodigoMaterial { get; set; }

        [JsonIgnore]
        public int ItemLancamento { get; set; }
        
        [JsonIgnore]
        public int CodigoLancamento { get; set; }

        [JsonIgnore]
        public string CodigoEmpresa { get; set; }

        [JsonIgnore]
        public string CodigoFilial { get; set; }

        [Browsable(false)]
        [JsonProperty(PropertyName = "nrRegistro")]
        public int Registro { get; set; }

        [JsonProperty(PropertyName = "csTipoOperacao")]
        public string TipoOperacao { get; set; }
        [JsonProperty(PropertyName = "flOperacao")]        
        public string Operacao { get; set; }
        [Browsable(false)]
        [JsonProperty(PropertyName = "dsSerieNotaFiscal")]        
        public string SerieNotaFiscal { get; set; }        
        [JsonProperty(PropertyName = "nrNotaFiscal")]        
        public string NotaFiscal { get; set; }
        [Browsable(false)]
        [JsonProperty(PropertyName = "nrDocumento")]        
        public string Documento
        {
            // Serialized as nrDocumento through FormatarDocumento, so the payload carries the
            // normalized text rather than what was assigned.
            get => FormatarDocumento(_documento);
            set => _documento = value;
        }
        [JsonProperty(PropertyName = "cdMunicipio")]
        public long CodigoMunicipio { get; set; }
        [JsonProperty(PropertyName = "dtOperacao")]
        public string DataOperacao
        {
            get
            {
                // Parsed and reprinted in the current culture's short date pattern. Text that
                // DateTime.Parse cannot read throws FormatException on each read, serialization
                // included.
                if(!string.IsNullOrEmpty(_dataOperacao))
                    return DateTime.Parse(_dataOperacao).ToShortDateString();

                return string.Empty;
            }
            set { _dataOperacao = value; }
        }

        [Browsable(false)]
        [JsonProperty(PropertyName = "nrLote")]
        public string Lote
        {
            get
            {
                // A null lot reads and serializes as "0000".
                if (_lote == null) return string.Empty.PadLeft(4, '0');
                // Shorter lots are left-padded to four characters, so "7" becomes "0007"; "12345"
                // passes unchanged.
                return _lote.Length >= 4 ? _lote : _lote.PadLeft(4, '0');
            }
            set { _lote = value; }
        }
        [JsonProperty(PropertyName = "cdAgrotoxico")]
        public int CodigoAgrotoxico { get; set; }
        [Browsable(false)]
        [JsonProperty(PropertyName = "cdAgrotoxicoMedida")]
        public string CodigoAgrotoxicoMedida { get; set; }
        [Browsable(false)]
        [JsonProperty(PropertyName = "nrArt")]
        public string Art { get; set; }
        [Browsable(false)]
        [JsonProperty(PropertyName = "nrReceituario")]
        public string Receituario { get; set; }
        [JsonProperty(PropertyName = "qtMovimentada")]
        public decimal QuantidadeMovimentada { get; set; }
        [Browsable(false)]
        [JsonProperty(PropertyName = "dsObservacao")]
        public string Observacao { get; set; }

        [JsonIgnore]
        public string DescricaoMaterial { get; set; }
        /// <summary>
        /// Gets the same normalization as Documento but is never serialized.
        /// </summary>
        [JsonIgnore]
        public string DocumentoEmitente {
            get => FormatarDocumento(_documentoEmitente);
            set => _documentoEmitente = value;
        }

        [JsonIgnore]
        public string DocumentoDestinatario
        {
            get => FormatarDocumento(_documentoDestinatario);
            set => _documentoDestinatario = value;
        }

        [JsonIgnore]
        public string ChaveAcessoNotaFiscal { get; set; }

        /// <summary>
        /// Null stays null. Otherwise the value is cleaned with RemoverCaracteresEspeciais. If that
        /// leaves more than 14 characters, the original uncleaned value goes through a new
        /// CriptografiaServico's clsCrypto with false. Either result is cleaned once more before
        /// returning.
        /// </summary>
        private string FormatarDocumento(string documentoBase)
        {
            var documentoLimpo = documentoBase?.RemoverCaracteresEspeciais();
            var documento = documentoLimpo?.Length > 14 ? new CriptografiaServico().clsCrypto(documentoBase, false) : documentoLimpo;
            return documento?.RemoverCaracteresEspeciais();
        }
    }
}
