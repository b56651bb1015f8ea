/*
 * Maps TBL_TITULOS_ARECEBER_PARCELAS_INTEGRACOES_API rows, which link a receivable installment to
 * an optional external API code, a stored boleto PDF, a deletion flag and an integration time. The
 * installment is identified by company, branch, CD_LANCAMENTO and NR_PARCELA.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [LinqToDB.Mapping.Table(Name = "TBL_TITULOS_ARECEBER_PARCELAS_INTEGRACOES_API")]
    public class TitulosAReceberParcelasIntegracoesApi
    {
        /// <summary>
        /// SkipOnInsert leaves this key out of inserts, so the database generates it.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public long CodigoId { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        /// <summary>
        /// This binary column holds the whole PDF inside the row, and a null array is written as
        /// NULL.
        /// </summary>
        [Column(Name = "IM_PDF_BOLETO_MERCOS")]
        public byte[] PdfBoleto { get; set; }

        [Column(Name = "CD_PARCELA_API")]
        public long? CodigoParcelaApi { get; set; }

        [Column(Name = "X_EXCLUIDO")]
        public bool Excluido { get; set; }

        [Column(Name = "DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }
    }
}
