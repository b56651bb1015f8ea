/*
 * Maps rows of SEL_PDV_PESQUISA_NFCE through System.Data.Linq.Mapping attributes. Each row
 * combines a PDV record's NFe fields, client, totals, status texts and stored XML. No column
 * carries IsPrimaryKey, so Codigo, filled from CD_PDV, is an ordinary column here. Nullable types
 * mark columns that may hold no value, while non-nullable value types such as DataLancamento
 * cannot hold null.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Views
{
    [Table(Name ="SEL_PDV_PESQUISA_NFCE")]
    public class ViewPdvPesquisaNfce
    {
        /// <summary>
        /// Codigo is read from CD_PDV and, unlike the key columns in the PDV entities, has no
        /// IsPrimaryKey flag.
        /// </summary>
        [Column(Name ="CD_PDV")]
        public int Codigo { get; set; }

        /// <summary>
        /// This is nullable, so a row with no return status keeps null here, and the matching
        /// description is the separate StatusNfeRetorno string.
        /// </summary>
        [Column(Name ="CD_STATUS_NFE_RETORNO")]
        public int? CodigoStatusNfeRetorno { get; set; }

        [Column(Name = "DS_DIGEST_VALUE_NFE")]
        public string DigestValueNfe { get; set; }

        [Column(Name = "NR_COMPOE_CHAVE_NFE")]
        public string NumeroCompoeChaveNfe { get; set; }

        [Column(Name = "NR_LOTE_NFE")]
        public string NumeroLoteNfe { get; set; }

        [Column(Name = "NR_RECIBO_NFE")]
        public string NumeroReciboNfe { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string NumeroChaveNfe { get; set; }

        [Column(Name = "NR_PROTOCOLO_NFE")]
        public string NumeroProtocoloNfe { get; set; }

        [Column(Name = "NR_FINALIDADE_NFE")]
        public int? NumeroFinalidadeNfe { get; set; }

        [Column(Name = "DT_PROTOCOLO_NFE")]
        public DateTime? DataProtocoloNfe { get; set; }

        [Column(Name = "NR_AMBIENTE_NFE")]
        public int? NumeroAmbienteNfe { get; set; }

        [Column(Name = "DS_VERSAO_NFE")]
        public string VersaoNfe { get; set; }

        [Column(Name ="CD_CLIENTE")]
        public int CodigoCliente { get; set; }

        [Column(Name = "DT_CUPOM_FISCAL")]
        public DateTime? DataCupomFiscal { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column(Name ="NR_CUPOM_FISCAL")]
        public int? NumeroCupomFiscal { get; set; }

        [Column(Name ="DS_CLIENTE")]
        public string Cliente { get; set; }

        [Column(Name ="DS_STATUS_NFE_RETORNO")]
        public string StatusNfeRetorno { get; set; }

        [Column(Name ="CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name ="CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Typed as a string rather than a bool, as are Cancelar, Consulta and Excluir, so callers
        /// compare their text. IsCupomContingencia is the only flag in this class mapped as a bool.
        /// </summary>
        [Column(Name="X_TRANSMITIR")]
        public string Transmitir { get; set; }

        [Column(Name ="X_CANCELAR")]
        public string Cancelar { get; set; }

        [Column(Name ="X_CONSULTA")]
        public string Consulta { get; set; }

        [Column(Name ="NR_CPFCNPJ_FILIAL")]
        public string CpfCnpjFilial { get; set; }

        [Column(Name = "NR_TIPO_NFE")]
        public int? NumeroTipoNfe { get; set; }

        [Column(Name = "DS_TIPO_NFE")]
        public string TipoNfe { get; set; }

        [Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }

        [Column(Name = "CD_SERIE_NF")]
        public int? CodigoSerieNf { get; set; }

        [Column(Name = "DS_ESPECIE_NF")]
        public string EspecieNf { get; set; }

        /// <summary>
        /// Holds the raw XML bytes. XmlCancelamento holds a second byte array from
        /// IM_XML_CANCELAMENTO, and decoding either one is up to the reader.
        /// </summary>
        [Column(Name ="IM_XML")]
        public byte[] Xml { get; set; }

        [Column(Name = "IM_XML_CANCELAMENTO")]
        public byte[] XmlCancelamento { get; set; }

        /// <summary>
        /// The header-level and item-level discounts and additions come from four separate
        /// non-nullable columns, while ValorTotalCupom is nullable.
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "VL_ACRESCIMO")]
        public decimal ValorAcrescimo { get; set; }

        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal ValorDescontoItens { get; set; }

        [Column(Name = "VL_ACRESCIMO_ITENS")]
        public decimal ValorAcrescimoItens { get; set; }

        [Column(Name = "VL_TOTAL_CUPOM")]
        public decimal? ValorTotalCupom { get; set; }

        /// <summary>
        /// Status is the DS_STATUS text, distinct from CodigoStatus, StatusNfeRetorno and
        /// StatusRetornoNfe, which each come from their own column.
        /// </summary>
        [Column(Name = "DS_STATUS")]
        public string Status { get; set; }

        [Column(Name = "X_EXCLUIR")]
        public string Excluir { get; set; }

        [Column(Name = "DS_STATUS_RETORNO_NFE")]
        public string StatusRetornoNfe { get; set; }

        [Column(Name = "DS_CHAVE_CONSULTA_SAT")]
        public string ChaveConsultaSat { get; set; }

        [Column(Name = "X_CUPOM_CONTINGENCIA")]
        public bool IsCupomContingencia { get; set; }

        /// <summary>
        /// Here CD_IMPRESSORA is a plain int column, the same column name that Impressora uses as
        /// its key.
        /// </summary>
        [Column(Name ="CD_IMPRESSORA")]
        public int CodigoImpressora { get; set; }

    }
}
