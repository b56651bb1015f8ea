/*
 * Maps a row of TBL_PDV_PAF_REQUISITO_LIX, keyed by CD_ID. The row ties an empresa and filial to a
 * date range, a stored XML payload and the outcome of its transmission.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.PDV
{
    [Table(Name = "TBL_PDV_PAF_REQUISITO_LIX")]
    public class MovimentacaoEstoque
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "DT_INICIAL")]
        public DateTime DataInicial { get; set; }

        [Column(Name = "DT_FINAL")]
        public DateTime DataFinal { get; set; }

        /// <summary>
        /// Holds the raw bytes of the XML column, and any text decoding is left to the code that
        /// reads it.
        /// </summary>
        [Column(Name = "IM_XML")]
        public byte[] ImXML { get; set; }

        [Column(Name = "X_TRANSMITIDO")]
        public bool Transmitido { get; set; }

        [Column(Name = "NR_RECIBO")]
        public string NumeroRecibo { get; set; }

        [Column(Name = "DS_ERRO_TRANSMISSSAO")]
        public string DescricaoErroTransmissao { get; set; }

    }
}
