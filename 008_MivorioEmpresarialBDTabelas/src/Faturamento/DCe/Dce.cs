/*
 * Maps rows of TBL_DCE to Dce objects for LinqToDB, binding each property to the column named in
 * its Column attribute so queries, inserts and updates use those names. CD_LANCAMENTO alone is the
 * primary key. Columns that may hold NULL, such as the carrier, return status and update or
 * cancellation dates, are typed int? or DateTime?, and the XML documents are held as raw bytes.
 */
using System;
using LinqToDB;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.DCe
{
    [Table(Name = "TBL_DCE")]
    public class Dce
    {
        #region CAMPOS 
        /// <summary>
        /// This is the only key column. With no SkipOnInsert the caller supplies its value on
        /// insert, and key-based updates or deletes match on it.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        [Column(Name = "CD_CLIENTE")]
        public int CodigoCliente { get; set; }
        /// <summary>
        /// Null when the row has no carrier.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR")]
        public int? CodigoTransportador { get; set; }
        [Column(Name = "CD_STATUS")]
        public int Status { get; set; }
        [Column(Name = "CD_STATUS_RETORNO_DCE")]
        public int? CodigoStatusRetornoDce { get; set; }
        [Column(Name = "DS_STATUS_RETORNO_DCE")]
        public string DescricaoRetornoDce { get; set; }
        [Column(Name = "CD_SERIE")]
        public int CodigoSerie { get; set; }
        /// <summary>
        /// ChaveEletronica maps to NR_CHAVE_DCE and NumeroChaveDce reads and writes the same value
        /// through it, so the column is written once.
        /// </summary>
        [Column(Name = "NR_CHAVE_DCE")]
        public string ChaveEletronica { get; set; }
        [Column(Name = "NR_AMBIENTE_DCE")]
        public int AmbienteDce { get; set; }
        [Column(Name = "NR_MODALIDADE_TRANSPORTE")]
        public int ModalidadeTransporte { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public int NumeroDocumento { get; set; }
        /// <summary>
        /// Marked NotColumn, so LinqToDB never reads or writes it; LINQ filters or sorts on the key
        /// should name ChaveEletronica so they can be translated to SQL.
        /// </summary>
        [NotColumn]
        public string NumeroChaveDce { get => ChaveEletronica; set => ChaveEletronica = value; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime? DataAtualizacao { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        /// <summary>
        /// Byte arrays map to the binary XML columns and are null when nothing is stored.
        /// </summary>
        [Column(Name = "IM_XML")]
        public byte[] Xml { get; set; }
        [Column(Name = "IM_XML_CANCELAMENTO")]
        public byte[] XmlCancelamento { get; set; }
        [Column(Name = "DT_CANCELAMENTO")]
        public DateTime? DataCancelamento { get; set; }
        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }
        [Column(Name = "NR_ITENS")]
        public int NumeroItens { get; set; }
        [Column(Name = "NR_PROTOCOLO_DCE")]
        public string NumeroProtocoloDce { get; set; }
        #endregion
    }
}
