/*
 * Maps one payment entry of TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS, tied to a PDV by CodigoPdv, with
 * its wallet, payment form, value and change. Besides those links, it stores card transaction
 * details from TEF, MF-e and POS flows, mostly as text, plus confirmation and cancellation data
 * and an optional card payment type.
 */
using System;
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Pdv
{
    [Table(Name = "TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS")]
    public class PdvFormaPagamentoMultipla
    {
        /// <summary>
        /// IsIdentity makes the database generate CD_ID, so linq2db leaves it out of inserts.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_PDV")]
        public int CodigoPdv { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "VL_PAGAMENTO")]
        public decimal ValorPagamento { get; set; }

        /// <summary>
        /// Nullable, so entries without a standalone PDV keep null; NumeroSerieStandalone is the
        /// matching text.
        /// </summary>
        [Column(Name = "CD_PDV_STANDALONE")]
        public int? CodigoPdvStandalone { get; set; }

        [Column(Name = "NR_SERIE_STANDALONE")]
        public string NumeroSerieStandalone { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO_TEF")]
        public string DescricaoFormaPagamentoTef { get; set; }

        [Column(Name = "DS_OPERACAO_TEF")]
        public string DescricaoOperacaoTef { get; set; }

        /// <summary>
        /// Non-nullable, so a change value left unset goes in as 0.
        /// </summary>
        [Column(Name = "VL_TROCO")]
        public decimal ValorTroco { get; set; }

        [Column(Name = "CD_ENTIDADE_PDV_FORMAS_PAGAMENTO_MULTIPLAS")]
        public int? CodigoEntidadePdvFormasPagamentoMultiplas { get; set; }

        [Column(Name = "NR_RESPOSTA_FISCAL_MFE")]
        public string NumeroRespostaFiscalMfe { get; set; }

        [Column(Name = "DS_AUTORIZACAO_TEF_MFE")]
        public string DescricaoAutorizacaoTefMfe { get; set; }

        [Column(Name = "DS_BIN_TEF_MFE")]
        public string DescricaoBinTefMfe { get; set; }

        /// <summary>
        /// The expiry is kept as text, not a DateTime, so no date conversion happens on read or
        /// write.
        /// </summary>
        [Column(Name = "DT_EXPIRACAO_TEF_MFE")]
        public string DataExpiracaoTefMfe { get; set; }

        [Column(Name = "DS_INSTITUICAO_TEF_MFE")]
        public string DescricaoInstituicaoTefMfe { get; set; }

        /// <summary>
        /// Nullable, so an unset installment count stays distinct from a stored 0.
        /// </summary>
        [Column(Name = "NR_PARCELAS")]
        public int? NumeroParcelas { get; set; }

        [Column(Name = "CD_PAGAMENTO_TEF_MFE")]
        public int? CodigoPagamentoTefMfe { get; set; }

        [Column(Name = "DS_TIPO_TEF_MFE")]
        public string DescricaoTipoTefMfe { get; set; }

        [Column(Name = "DS_ULTIMOS_DIG_TEF_MFE")]
        public string DescricaoUltimosDigTefMfe { get; set; }

        [Column(Name = "DS_BANDEIRA_MFE")]
        public string DescricaoBandeiraMfe { get; set; }

        [Column(Name = "DS_DONO_CARTAO")]
        public string DescricaoDonoCartao { get; set; }

        [Column(Name = "DS_FILA_POS")]
        public string DescricaoFilaPos { get; set; }

        [Column(Name = "ID_PAGAMENTO_POS")]
        public string CodigoIdPagamentoPos { get; set; }

        [Column(Name = "DS_NSU")]
        public string DescricaoNsu { get; set; }

        [Column(Name = "CD_ID_PAGAMENTO_STONE")]
        public string CodigoIdPagamentoStone { get; set; }

        [Column(Name = "DS_RECIBO_OPERADORA")]
        public string DescricaoReciboOperadora { get; set; }

        /// <summary>
        /// Non-nullable, so even a row that was never cancelled carries a value; left unset, it is
        /// written as DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_CANCELAMENTO_TEF")]
        public DateTime DataCancelamentoTef { get; set; }

        [Column(Name = "X_CONFIRMADO_TEF")]
        public bool ConfirmadoTef { get; set; }

        /// <summary>
        /// Nullable enum from the Faturamento enumerators; it is null when the card payment type
        /// was not set.
        /// </summary>
        [Column(Name = "CD_TIPO_PAGAMENTO_CARTAO")]
        public TipoPagamentoCartao? TipoPagamentoCartao { get; set; }
    }
}
