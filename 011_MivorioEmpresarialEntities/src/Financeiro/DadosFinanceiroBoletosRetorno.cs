/*
 * Maps TMP_FINANCEIRO_BOLETOS_RETORNO through LINQ to SQL, one object per returned title line.
 * Each row holds entry, note and customer codes, document and nosso número fields, dates, amounts,
 * a Localizado flag and up to five reason texts. No column carries IsPrimaryKey.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TMP_FINANCEIRO_BOLETOS_RETORNO")]
    public class DadosFinanceiroBoletosRetorno
    {
        #region Propriedades
        /// <summary>
        /// This property comes before CD_LANCAMENTO in the class, but member order does not affect
        /// LINQ to SQL, which matches columns by the names in the Column attributes.
        /// </summary>
        [Column(Name = "VL_PARCELA_ORIGINAL_TITULO_AGRUPADO")]
        public Decimal ValorParcelaOriginalTiuloAgrupado { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public Int32 Codigo { get; set; }

        [Column(Name = "X_BOLETO_AGRUPADO")]
        public Boolean BoletoAgrupado { get; set; }

        /// <summary>
        /// NumeroParcela is a Decimal rather than an integer, so fractional values read from the
        /// column are kept.
        /// </summary>
        [Column(Name = "NR_PARCELA")]
        public Decimal NumeroParcela { get; set; }

        [Column(Name = "CD_NOTA_FATURAMENTO")]
        public Int32 CodigoNotaFaturamento { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public Int32 CodigoCliente { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_RETORNO_BANCO")]
        public Int32 CodigoRetornoBanco { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public String NumeroDocumento { get; set; }

        [Column(Name = "DS_IDENTIFICACAO_TITULO")]
        public String IdentificacaoTitulo { get; set; }

        [Column(Name = "NR_NOSSO_NUMERO")]
        public String NossoNumero { get; set; }

        /// <summary>
        /// Both DataVencimento and DataCredito are non-nullable DateTime, so a NULL in either
        /// column cannot be held by this type.
        /// </summary>
        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "DT_CREDITO")]
        public DateTime DataCredito { get; set; }

        [Column(Name = "VL_DESPESAS")]
        public Decimal ValorDespesas { get; set; }

        [Column(Name = "VL_TITULO")]
        public Decimal ValorTitulo { get; set; }

        [Column(Name = "VL_PAGO")]
        public Decimal ValorPago { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public Decimal ValorDesconto { get; set; }

        [Column(Name = "VL_JURO")]
        public Decimal ValorJuro { get; set; }

        [Column(Name = "VL_SALDO")]
        public Decimal ValorSaldo { get; set; }

        /// <summary>
        /// Localizado is a plain per-row flag, and this class does not set it from the other
        /// fields.
        /// </summary>
        [Column(Name = "X_LOCALIZADO")]
        public Boolean Localizado { get; set; }

        [Column(Name = "DS_IDENTIFICACAO_OCORRENCIA")]
        public String MotivoOcorrencia { get; set; }

        [Column(Name = "DS_MOTIVO_OCORRENCIA_HUM")]
        public String MotivoOcorrenciaUm { get; set; }

        [Column(Name = "DS_MOTIVO_OCORRENCIA_DOIS")]
        public String MotivoOcorrenciaDois { get; set; }

        [Column(Name = "DS_MOTIVO_OCORRENCIA_TRES")]
        public String MotivoOcorrenciaTres { get; set; }

        [Column(Name = "DS_MOTIVO_OCORRENCIA_QUATRO")]
        public String MotivoOcorrenciaQuatro { get; set; }

        [Column(Name = "DS_MOTIVO_OCORRENCIA_CINCO")]
        public String MotivoOcorrenciaCinco { get; set; }
        #endregion
    }
}
