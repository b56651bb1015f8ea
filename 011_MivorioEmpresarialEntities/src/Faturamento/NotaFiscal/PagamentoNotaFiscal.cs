/*
 * Maps invoice payment forms and their installments to two tables through LINQ to SQL.
 * PagamentoNotaFiscal holds one payment, keyed by CD_PAGAMENTO: type, form, wallet, amount,
 * change, currency amount and compound interest total. It collects its installments in an
 * in-memory Parcelas list that AdicionarParcela fills. AdicionarParcela passes each installment
 * through Mapeador.Mapear with PagamentoParcelaNotaFiscal as the first type argument. That class
 * maps TBL_NOTAS_FATURAMENTO_PARCELAS and points back at the payment through CD_PAGAMENTO and at
 * the invoice through CD_LANCAMENTO.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Mapper;
using Mivorio.Mapper.Anotacoes.Base;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaFiscal
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO")]
    public class PagamentoNotaFiscal : IPagamentoFiscal, IPagamento, IEntidadeBase
    {
        [Column(Name = "CD_PAGAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_TIPO_PAGAMENTO")]
        public TipoPagamento TipoPagamento { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// Nullable here, so a payment may be stored without a wallet.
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

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }

        [Column(Name = "X_UTILIZOU_FORMA_PAGAMENTO_CABECALHO")]
        public bool UtilizouFormaPagamentoCabecalho { get; set; }

        [Column(Name = "CD_LANCAMENTO_TRIBUTARIO")]
        public int CodigoLancamentoTributario { get; set; }

        [Column(Name = "VL_TOTAL_JUROS_COMPOSTOS")]
        public decimal ValorTotalJurosCompostos { get; set; }

        /// <summary>
        /// This property has no Column attribute, so LINQ to SQL neither loads nor stores it. It
        /// stays null until AdicionarParcela runs or a caller assigns it, so readers must allow for
        /// null.
        /// </summary>
        public List<IPagamentoParcela> Parcelas { get; set; }

        /// <summary>
        /// Skipped by the Mivorio mapper. It also has no Column attribute, so LINQ to SQL does not
        /// persist it either.
        /// </summary>
        [Campo(Ignorar = true)]
        public bool TransacaoCredito { get; set; }

        /// <summary>
        /// Creates the list on first use, then appends what Mapeador.Mapear returns for the given
        /// parcel, with a null second argument. Nothing here sets CodigoPagamento, CodigoLancamento
        /// or NumeroParcela, so they carry whatever the mapping copies from the input.
        /// </summary>
        public void AdicionarParcela(IPagamentoParcela parcela)
        {
            // Cast and ToList over an empty list produce an empty list typed as a list of
            // IPagamentoParcela, which is the declared type of Parcelas. A list of
            // PagamentoParcelaNotaFiscal could not be assigned to it directly.
            if (Parcelas == null) Parcelas = new List<PagamentoParcelaNotaFiscal>().Cast<IPagamentoParcela>().ToList();

            Parcelas.Add(Mapeador.Mapear<PagamentoParcelaNotaFiscal, object>(parcela, null));
        }

        /// <summary>
        /// Lets code holding only an IPagamento get a fresh, empty object of this concrete type. No
        /// field of the current instance is copied.
        /// </summary>
        public IPagamento RetornarInstancia()
        {
            return new PagamentoNotaFiscal();
        }
    }

    /// <summary>
    /// One installment row of an invoice payment, keyed by CD_ID. CD_PAGAMENTO matches the key
    /// column of PagamentoNotaFiscal. Unlike the purchase installment, every property here is
    /// mapped to a column, including the wallet and the compound interest.
    /// </summary>
    [Table(Name = "TBL_NOTAS_FATURAMENTO_PARCELAS")]
    public class PagamentoParcelaNotaFiscal : IPagamentoParcela, IEntidadeBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public System.DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal Valor { get; set; }

        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal ValorMoeda { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }

        [Column(Name = "VL_PARCELA_JUROS_COMPOSTOS")]
        public decimal ValorJurosCompostos { get; set; }

        [Column(Name = "DS_ID_TRANSACAO_PAGAMENTO_PARCELA")]
        public string IdTransacaoPagamentoParcela { get; set; }
    }
}
