/*
 * LINQ to SQL mapping of two tables through Table and Column attributes: DUPLICATASAI headers and
 * their DUPLICATASAIPARCELA instalments. Both tables carry the CHAVEDUPLICATASAI key, so a parcel
 * row matches its header when CodigoDuplicata equals Duplicata.Codigo.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.IntegracaoTributario.Entidades.Tributario
{
    [Table(Name = "DUPLICATASAIPARCELA")]
    public class DuplicataParcela
    {
        [Column(Name = "CODIGOEMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Property names differ from column names, and CodigoFilial reads CODIGOESTAB, so queries
        /// must use the C# name.
        /// </summary>
        [Column(Name = "CODIGOESTAB")]
        public int CodigoFilial { get; set; }

        [Column(Name = "NUMERODUPLICATASAI")]
        public string NumeroDuplicata { get; set; }

        /// <summary>
        /// The parcel number is a string, so it sorts as text rather than as a number, for example
        /// "10" before "2".
        /// </summary>
        [Column(Name = "NUMEROPARCELA")]
        public string NumeroParcela { get; set; }

        [Column(Name = "CHAVEDUPLICATASAI")]
        public int CodigoDuplicata { get; set; }

        [Column(Name = "DATALCTOFIS")]
        public DateTime DataLancamento { get; set; }

        /// <summary>
        /// The date and the date-time of the fiscal entry are kept as two separate columns, on both
        /// the parcel and the header.
        /// </summary>
        [Column(Name = "DATAHORALCTOFIS")]
        public DateTime DataHoraLancamento { get; set; }

        [Column(Name = "DATAVENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VALORPARCELA")]
        public decimal ValorParcela { get; set; }

        [Column(Name = "VALORBRUTO")]
        public decimal ValorBruto { get; set; }

        /// <summary>
        /// Situacao is a raw int with no enum mapping here.
        /// </summary>
        [Column(Name = "SITUACAO")]
        public int Situacao { get; set; }
    }

    [Table(Name = "DUPLICATASAI")]
    public class Duplicata
    {
        [Column(Name = "CHAVEDUPLICATASAI")]
        public int Codigo { get; set; }

        [Column(Name = "NUMERODUPLICATASAI")]
        public string Numero { get; set; }

        [Column(Name = "SERIEDUPLICATASAI")]
        public string Serie { get; set; }

        [Column(Name = "CODIGOEMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CODIGOESTAB")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// CHAVELCTOFISSAI links the header to a fiscal entry record by that record's key.
        /// </summary>
        [Column(Name = "CHAVELCTOFISSAI")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "DATALCTOFIS")]
        public DateTime DataLancamento { get; set; }

        //Corresponde ao tipo de documento (duplicata,recibo..)
        [Column(Name = "INDTITULO")]
        public string TipoCredito { get; set; }

        [Column(Name = "OBSERVDUPLICATA")]
        public string Observacao { get; set; }

        [Column(Name = "CODIGOUSUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "DATAHORALCTOFIS")]
        public DateTime DataHoraLancamento { get; set; }

        [Column(Name = "ORIGEMDADO")]
        public int OrigemDado { get; set; }

        [Column(Name = "CODIGOPESSOA")]
        public int CodigoPessoa { get; set; }
    }
}
