/*
 * Maps TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO, holding one payment entry of an invoice lancamento.
 * An entry records its type, form, optional carteira and currency, amount, change, compound
 * interest and transaction id.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.NotaFiscal;

[Table(Name = "TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO")]
public class PagamentoNotaFiscal : TabelaBase
{
    /// <summary>
    /// Primary key without IsIdentity or SkipOnInsert, so the caller must supply CD_PAGAMENTO on
    /// every insert.
    /// </summary>
    [Column(Name = "CD_PAGAMENTO", IsPrimaryKey = true)]
    public int Codigo { get; set; }

    [Column(Name = "CD_LANCAMENTO")]
    public int CodigoLancamento { get; set; }

    /// <summary>
    /// Enum property written to the NR_ column, so LinqToDB converts between TipoPagamento and the
    /// stored value.
    /// </summary>
    [Column(Name = "NR_TIPO_PAGAMENTO")]
    public TipoPagamento TipoPagamento { get; set; }

    [Column(Name = "CD_FORMA_PAGAMENTO")]
    public int CodigoFormaPagamento { get; set; }

    /// <summary>
    /// Nullable, so a payment may have no carteira; CodigoMoeda below is optional the same way.
    /// </summary>
    [Column(Name = "CD_CARTEIRA")]
    public int? CodigoCarteira { get; set; }

    [Column(Name = "DS_INTERVALO_VENCIMENTO")]
    public string IntervaloVencimento { get; set; }

    [Column(Name = "VL_VALOR")]
    public decimal Valor { get; set; }

    [Column(Name = "VL_TROCO")]
    public decimal ValorTroco { get; set; }

    [Column(Name = "CD_MOEDA")]
    public int? CodigoMoeda { get; set; }

    [Column(Name = "VL_VALOR_MOEDA")]
    public decimal ValorMoeda { get; set; }

    [Column(Name = "X_UTILIZOU_FORMA_PAGAMENTO_CABECALHO")]
    public bool UtilizouFormaPagamentoCabecalho { get; set; }

    [Column(Name = "CD_LANCAMENTO_TRIBUTARIO")]
    public int CodigoLancamentoTributario { get; set; }

    [Column(Name = "VL_TOTAL_JUROS_COMPOSTOS")]
    public decimal ValorTotalJurosCompostos { get; set; }

    [Column(Name = "DS_ID_TRANSACAO_PAGAMENTO")]
    public string IdTransacaoPagamento { get; set; }
}
