/*
 * Maps TBL_TRANSPORTES_MANIFESTO_CARGA, one cargo manifest per row, to a LINQ to DB class derived
 * from TabelaBase and keyed by CD_MANIFESTO. Besides company, branch, series, vehicle, driver and
 * route city codes, the row holds the MDF-e transmission record: key, environment, version, lot,
 * receipt and protocol. It also has matching fields for cancellation and closing, plus XML, QR
 * code and barcode content. Nullable and non-nullable types are mixed on purpose, so a manifest
 * that was never cancelled or closed can still be stored.
 */
using LinqToDB.Mapping;
using System;
using System.ComponentModel.DataAnnotations;
namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_TRANSPORTES_MANIFESTO_CARGA")]
    public class TransportesManifestoCarga : TabelaBase
    {
        /// <summary>
        /// Primary key that LINQ to DB uses to locate the manifest row on update or delete.
        /// </summary>
        [Column(Name = "CD_MANIFESTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_SERIE_NF")]
        public int CodigoSerie { get; set; }
        [Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }
        [Column(Name = "CD_VEICULO")]
        public int CodigoVeiculo { get; set; }
        [Column(Name = "CD_MOTORISTA")]
        public int CodigoMotorista { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "CD_CIDADE")]
        public int CodigoCidade { get; set; }
        /// <summary>
        /// Issue date and HR_EMISSAO are mapped as two separate DateTime properties. Each is read
        /// and written on its own, with nothing here combining them.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }
        [Column(Name = "NR_PLACA")]
        public string Placa { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public int Documento { get; set; }
        [Column(Name = "NR_TIPO_EMITENTE")]
        public int TipoEmitente { get; set; }
        [Column(Name = "NR_MODALIDADE")]
        public int Modadalidade { get; set; }
        [Column(Name = "CD_CIDADE_INICIAL")]
        public int CodigoCidadeInicial { get; set; }
        [Column(Name = "CD_CIDADE_FINAL")]
        public int CodigoCidadeFinal { get; set; }
        /// <summary>
        /// Load value and gross weight are decimal, so totals keep their exact fractional digits.
        /// </summary>
        [Column(Name = "VL_CARGA")]
        public decimal ValorCarga { get; set; }
        [Column(Name = "NR_TIPO_UNIDADE")]
        public int TipoUnidade { get; set; }
        [Column(Name = "NR_PESO_BRUTO_TOTAL")]
        public decimal PesoBruto { get; set; }
        [Column(Name = "HR_EMISSAO")]
        public DateTime HoraEmissao { get; set; }
        [Column(Name = "NR_CIOT")]
        public string NumeroCiot { get; set; }
        /// <summary>
        /// The MDF-e access key is held as text, so every digit, leading zeros included, is kept.
        /// </summary>
        [Column(Name = "NR_CHAVE_MDFE")]
        public string ChaveMdfe { get; set; }
        [Column(Name = "NR_AMBIENTE")]
        public int NumeroAmbiente { get; set; }
        [Column(Name = "DS_VERSAO_MDFE")]
        public string Versao { get; set; }
        [Column(Name = "CD_STATUS_MDFE_RETORNO")]
        public int StatusRetorno { get; set; }
        [Column(Name = "NR_LOTE_MDFE")]
        public string NumeroLote { get; set; }
        [Column(Name = "NR_RECIBO_MDFE")]
        public string NumeroRecibo { get; set; }
        /// <summary>
        /// DataProtocolo is non-nullable. Among the date columns, only DataProtocoloCancelamento
        /// and DataEncerramento can hold NULL.
        /// </summary>
        [Column(Name = "DT_PROTOCOLO_MDFE")]
        public DateTime DataProtocolo { get; set; }
        [Column(Name = "NR_PROTOCOLO_MDFE")]
        public string NumeroProtocolo { get; set; }
        /// <summary>
        /// The digest value from the protocol is stored as text alongside the protocol number.
        /// </summary>
        [Column(Name = "DS_DIGEST_VALUE_MDFE")]
        public string DescricaoDigestProtocolo { get; set; }
        [Column(Name = "DS_STATUS_RETORNO_MDFE")]
        public string DescricaoStatusRetorno { get; set; }
        [Column(Name = "DS_MOTIVO_CANCELAMENTO")]
        public string MotivoCancelamento { get; set; }
        [Column(Name = "DS_VERSAO_CANCELAMENTO")]
        public string DescricaoVersaoCancelamento { get; set; }
        [Column(Name = "DT_PROTOCOLO_CANCELAMENTO")]
        public DateTime? DataProtocoloCancelamento { get; set; }
        [Column(Name = "NR_PROTOCOLO_CANCELAMENTO")]
        public string NumetoProtocoloCancelamento { get; set; }
        [Column(Name = "NR_PROTOCOLO_ENCERRAMENTO")]
        public string NumetoProtocoloEncerramento { get; set; }
        [Column(Name = "DT_ENCERRAMENTO")]
        public DateTime? DataEncerramento { get; set; }
        /// <summary>
        /// int?, so CD_MUNICIPIO_ENCERRAMENTO can be NULL, as can CD_CARGA and NR_TIPO_CARGA.
        /// </summary>
        [Column(Name = "CD_MUNICIPIO_ENCERRAMENTO")]
        public int? CodigoMunicipioEncerramento { get; set; }
        [Column(Name = "DS_VERSAO_ENCERRAMENTO")]
        public string DescricaoVersaoEncerramento { get; set; }
        [Column(Name = "CD_CARGA")]
        public int? CodigoCarga { get; set; }
        /// <summary>
        /// CPF or CNPJ is held as a string, keeping leading zeros.
        /// </summary>
        [Column(Name = "NR_CPF_CNPJ_CIOT")]
        public string CpfCnpjCiot { get; set; }
        [Column(Name = "NF_TIPO_TRANSPORTADOR_MDFE")]
        public int TipoTransportador { get; set; }
        [Column(Name = "NR_TIPO_CARGA")]
        public int? NumeroTipoCarga { get; set; }
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }
        /// <summary>
        /// A bool flag that is false on a new instance until it is set.
        /// </summary>
        [Column(Name = "X_MODAL_RODOVIARIO")]
        public bool ModalRodoviario { get; set; }
        /// <summary>
        /// The five IM_ columns map to string, so QR code and barcode content travel as text, not
        /// byte arrays. Every full-row select loads all of them along with the other columns.
        /// </summary>
        [Column(Name = "IM_QR_CODE")]
        public string ImagemQRCode { get; set; }
        [Column(Name = "IM_XML")]
        public string ImagemXml { get; set; }
        [Column(Name = "IM_XML_CANCELAMENTO")]
        public string ImagemXmlCancelamento { get; set; }
        [Column(Name = "IM_CODIGO_BARRAS")]
        public string ImagemCodigoBarras { get; set; }
        [Column(Name = "IM_XML_ENCERRAMENTO")]
        public string ImagemXmlEncerramento { get; set; }
    }
}
