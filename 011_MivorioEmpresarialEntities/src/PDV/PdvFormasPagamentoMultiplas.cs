/*
 * Maps rows of TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS as a flat LINQ to SQL entity, with more columns
 * than PagamentoPdv, which maps the same table. It has none of PagamentoPdv's interfaces or
 * in-memory extras. Both classes use CD_ID as the key and CD_PDV as the link to Pdv. Most card and
 * terminal details are kept as raw strings.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.PDV
{
    [Table(Name = "TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS")]   
	public class PdvFormasPagamentoMultiplas
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
		public int Codigo { get; set; }

        /// <summary>
        /// Same CD_PDV column that PagamentoPdv calls CodigoLancamento.
        /// </summary>
        [Column(Name = "CD_PDV")]
		public int CodigoPdv { get; set; }

        [Column(Name = "DS_NSU")]
		public string Nsu { get; set; }

        [Column(Name = "CD_ID_PAGAMENTO_STONE")]
		public string CodigoIdPagamentoStone { get; set; }

        [Column(Name = "DS_BANDEIRA_MFE")]
		public string Bandeira { get; set; }

        [Column(Name = "CD_CARTEIRA")]
		public int CodigoCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
		public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// Same VL_PAGAMENTO column that PagamentoPdv calls Valor.
        /// </summary>
        [Column(Name = "VL_PAGAMENTO")]
		public decimal ValorPagamento { get; set; }

        [Column(Name = "VL_TROCO")]
		public decimal ValorTroco { get; set; }

        [Column(Name = "CD_ENTIDADE_PDV_FORMAS_PAGAMENTO_MULTIPLAS")]
		public int CodigoEntidadePdvFormasPagamentoMultiplas { get; set; }

        [Column(Name = "CD_PDV_STANDALONE")]
		public int? CodigoPdvStandalone { get; set; }

        [Column(Name = "NR_SERIE_STANDALONE")]
		public string NumeroSerieStandalone { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO_TEF")]
		public string DescricaoFormaPagamentoTef { get; set; }

        [Column(Name = "DS_OPERACAO_TEF")]
		public string DescricaoOperacaoTef { get; set; }

        [Column(Name = "NR_RESPOSTA_FISCAL_MFE")]
		public string NumeroRespostaFiscalMfe { get; set; }

        [Column(Name = "DS_AUTORIZACAO_TEF_MFE")]
		public string DescricaoAutorizacaoTefMfe { get; set; }

        [Column(Name = "DS_BIN_TEF_MFE")]
		public string DescricaoBinTefMfe { get; set; }

        /// <summary>
        /// Kept as text, not DateTime, so the mapping does no date parsing or checking.
        /// </summary>
        [Column(Name = "DT_EXPIRACAO_TEF_MFE")]
		public string DataExpiracaoTefMfe { get; set; }

        [Column(Name = "DS_INSTITUICAO_TEF_MFE")]
		public string DescricaoInstituicaoTefMfe { get; set; }

        [Column(Name = "NR_PARCELAS")]
		public int? NumeroParcelas { get; set; }

        [Column(Name = "CD_PAGAMENTO_TEF_MFE")]
		public int? CodigoPagamentoTefMfe { get; set; }

        [Column(Name = "DS_TIPO_TEF_MFE")]
		public string DescricaoTipoTefMfe { get; set; }

        [Column(Name = "DS_ULTIMOS_DIG_TEF_MFE")]
		public string DescricaoUltimosDigTefMfe { get; set; }

        [Column(Name = "DS_DONO_CARTAO")]
		public string DescricaoDonoCartao { get; set; }

        [Column(Name = "DS_FILA_POS")]
		public string DescricaoFilaPos { get; set; }

        [Column(Name = "ID_PAGAMENTO_POS")]
		public string CodigoIdPagamentoPos { get; set; }

        [Column(Name = "DS_RECIBO_OPERADORA")]
		public string DescricaoReciboOperadora { get; set; }

        [Column(Name = "DT_CANCELAMENTO_TEF")]
		public DateTime? DataCancelamentoTef { get; set; }

        /// <summary>
        /// Nullable here, so a NULL in X_CONFIRMADO_TEF stays null; PagamentoPdv maps the same
        /// column as a plain bool.
        /// </summary>
        [Column(Name = "X_CONFIRMADO_TEF")]
		public bool? ConfirmadoTef { get; set; }
     
        [Column(Name = "CD_TIPO_PAGAMENTO_CARTAO")]
		public TipoPagamentoCartao? TipoPagamentoCartao { get; set; }
    }
}
