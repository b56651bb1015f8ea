/*
 * Maps one installment row of TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS, linked to its receivable
 * by CD_LANCAMENTO, with due date, amounts, settlement flag, boleto PDF and remittance data.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS")]
    public class TituloReceberParcela : TabelaBase
    {
        #region Atributos

        /// <summary>
        /// Primary key without IsIdentity, so the caller supplies CD_ID on insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
	    public int Codigo { get; set; }

        /// <summary>
        /// The property name differs from its column: CodigoTituloReceber reads and writes
        /// CD_LANCAMENTO.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoTituloReceber { get; set; }

        [Column(Name = "CD_CARTEIRA")]
	    public int? CodigoCarteira { get; set; }

        [Column(Name = "NR_PARCELA")]
	    public int NumeroParcela { get; set; }

        [Column(Name = "CD_LANCAMENTO_AGRUPADO")]
	    public int? CodigoLancamentoAgrupado { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
	    public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
	    public decimal Valor { get; set; }

        [Column(Name = "VL_PARCELA_MOEDA")]
	    public decimal ValorMoeda { get; set; }

        /// <summary>
        /// The remaining balance has its own column beside VL_PARCELA, and nothing here keeps the
        /// two consistent with X_BAIXADO.
        /// </summary>
        [Column(Name = "VL_SALDO")]
	    public decimal ValorSaldo { get; set; }

        [Column(Name = "VL_COMISSAO_PARCELA")]
	    public decimal ValorComissao { get; set; }

        [Column(Name = "CD_CAIXA")]
	    public int? CodigoCaixa { get; set; }

        [Column(Name = "X_BAIXADO")]
	    public bool Baixado { get; set; }

        [Column(Name = "DS_OBS")]
	    public string Observacao { get; set; }

        [Column(Name = "IM_PDF_BOLETO")]
	    public byte[] PdfBoleto { get; set; }

        [Column(Name = "X_BOLETO_AGRUPADO")]
        public bool IsBoletoAgrupado { get; set; }

        /// <summary>
        /// Nullable long, like the remittance sequence and generation date below; all three stay
        /// NULL until assigned.
        /// </summary>
        [Column(Name = "NR_NOSSO_NUMERO")]
        public long? NumeroNossoNumero { get; set; }

        [Column(Name = "NR_SEQUENCIAL_REMESSA_DAYCOVAL")]
        public int? NumeroSequencialRemessaDaycoval { get; set; }

        [Column(Name = "DT_GERACAO_REMESSA")]
        public DateTime? DataGeracaoRemessa { get; set; }
        #endregion Atributos
    }
}
