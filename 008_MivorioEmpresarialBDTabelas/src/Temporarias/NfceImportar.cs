/*
 * Maps TMP_NFCE_IMPORTAR, a staging table for NFC-e headers being imported. It holds the customer
 * or supplier, the document number, series and access key, the dates and totals, the authorization
 * return data and the IBS/CBS tax totals. The items table carries the same NR_CHAVE_NFCE,
 * CD_USUARIO and CD_FORNECEDOR columns, but no association is declared between the two.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Temporarias
{
    [LinqToDB.Mapping.Table("TMP_NFCE_IMPORTAR")]
    public class NfceImportar
    {
        /// <summary>
        /// SkipOnInsert leaves CD_ID out of inserts so the database generates it. It is not marked
        /// IsPrimaryKey, so updates or deletes need an explicit filter.
        /// </summary>
        [Column(Name = "CD_ID", SkipOnInsert = true)]
        public int CodigoId { get; set; }
        /// <summary>
        /// The customer and supplier codes are both nullable, so a row may carry either one or
        /// neither.
        /// </summary>
        [Column("CD_CLIENTE")]
        public int? CodigoCliente { get; set; }
        [Column("DS_CLIENTE")]
        public string DescricaoCliente { get; set; }
        [Column("CD_FORNECEDOR")]
        public int? CodigoFornecedor { get; set; }
        [Column("DS_FORNECEDOR")]
        public string DescricaoFornecedor { get; set; }
        [Column("CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column("CD_FRETE")]
        public int CodigoFrete { get; set; }
        [Column("NR_DOCUMENTO")]
        public int NumeroDocumento { get; set; }
        [Column("DS_SERIE")]
        public string DescricaoSerie { get; set; }
        [Column("NR_CHAVE_NFCE")]
        public string NumeroChaveNfce { get; set; }
        [Column("DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }
        [Column("DT_ENTRADA")]
        public DateTime DataEntrada { get; set; }
        [Column("VL_DESCONTO", Precision = 2)]
        public decimal ValorDesconto { get; set; }
        [Column("VL_TOTAL", Precision = 2)]
        public decimal ValorTotal { get; set; }

        [Column("DS_OBS")]
        public string DescricaoObservacao { get; set; }

        [Column("NR_PROTOCOLO_NFCE")]
        public string NumeroProtocoloNfce { get; set; }

        [Column("CD_STATUS_NFCE_RETORNO")]
        public string CodigoStatusNfceRetorno { get; set; }

        [Column("DS_STATUS_RETORNO_NFCE")]
        public string DescricaoStatusRetornoNfce { get; set; }

        /// <summary>
        /// These tax columns set Precision without Scale. LinqToDB uses these values when it builds
        /// the column type, for example in CreateTable.
        /// </summary>
        [Column("VL_BASE_IBS_CBS", Precision = 7)]
        public decimal ValorBaseIbsCbs { get; set; }

        [Column("VL_IBS_MUNICIPAL", Precision = 7)]
        public decimal ValorIbsMunicipal { get; set; }

        [Column("VL_IBS_ESTADUAL", Precision = 7)]
        public decimal ValorIbsEstadual { get; set; }

        [Column("VL_CBS", Precision = 7)]
        public decimal ValorCbs { get; set; }

        [Column("VL_ICMS_DESONERADO", Precision = 7)]
        public decimal ValorIcmsDesonerado { get; set; }
    }
}
