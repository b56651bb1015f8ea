/*
 * Maps one payment-method row of TBL_FINANCEIRO_FORMAS_PAGAMENTO onto a plain object through LINQ
 * to SQL Column attributes, one property per column, with no behaviour of its own. Installment
 * surcharges, down-payment options, first-installment flags, discount limits, card-terminal
 * settings and audit data are only held here and are read by other code. The column prefixes
 * follow the property types: every X_ column backs a bool, and every PR_ and VL_ column backs a
 * decimal.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities
{
    /// <summary>
    /// The Table name is the only link between this class and its table, so renaming the table
    /// means changing this attribute.
    /// </summary>
    [Table(Name = "TBL_FINANCEIRO_FORMAS_PAGAMENTO")]
    public class FormaPagamento : IEntidadeBase
    {
        /// <summary>
        /// Primary key that LINQ to SQL uses to identify the row when it tracks and updates the
        /// entity.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Stored in a CD_ column but exposed as the TipoPagamento enum type.
        /// </summary>
        [Column(Name = "CD_TIPO_PAGAMENTO")]
        public TipoPagamento TipoPagamento { get; set; }

        /// <summary>
        /// Nullable so that a NULL currency reference loads as null instead of 0.
        /// </summary>
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }

        /// <summary>
        /// Nullable for the same reason as CodigoMoeda: a NULL account column becomes null.
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE")]
        public int? CodigoContaCorrente { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO")]
        public string Descricao { get; set; }

        /// <summary>
        /// Nullable reference, so a payment method can exist with no PDV wallet linked to it.
        /// </summary>
        [Column(Name = "CD_CARTEIRA_PDV")]
        public int? CodigoCarteira { get; set; }

        /// <summary>
        /// A fixed amount and a percentage are kept in separate columns, so both can be set on the
        /// same payment method.
        /// </summary>
        [Column(Name = "VL_ADICIONAL_PARCELAS")]
        public decimal ValorAdicionalParcelas { get; set; }

        [Column(Name = "PR_ADICIONAL_PARCELAS")]
        public decimal PercentualAdicionalParcelas { get; set; }

        [Column(Name = "X_GERAR_DIFERENCA_PRIMEIRA_PARCELA")]
        public bool GerarDiferencaPrimeiraParcela { get; set; }

        /// <summary>
        /// This flag and InformarValorEntradaEmPercentual are independent bools, and nothing here
        /// stops both from being true.
        /// </summary>
        [Column(Name = "X_ENTRADA_VALOR")]
        public bool InformarValorEntrada { get; set; }

        [Column(Name = "X_ENTRADA_PERCENTUAL")]
        public bool InformarValorEntradaEmPercentual { get; set; }

        [Column(Name = "X_SOMENTE_VENDA")]
        public bool SomenteVenda { get; set; }

        [Column(Name = "X_SOMENTE_COMPRA")]
        public bool SomenteCompra { get; set; }

        [Column(Name = "X_CALCULAR_ADICIONAL_PRIMEIRA_PARCELA")]
        public bool CalcularAdicionalPrimeiraParcela { get; set; }

        [Column(Name = "X_GERAR_CR_ENTIDADE_TEF_NOTA_VENDA")]
        public bool GerarContasReceberEntidadeTefNotaFiscal { get; set; }

        /// <summary>
        /// Three separate retention flags cover all installments, the first installment only, and
        /// PIS/COFINS retention, each stored in its own column.
        /// </summary>
        [Column(Name = "X_DESCONTA_RETENCAO_PARCELAS")]
        public bool DescontarRetencaoParcelas { get; set; }

        [Column(Name = "X_DESCONTA_RETENCOES_PRIMEIRA_PARCELA")]
        public bool DescontarRetencaoPrimeiraParcela { get; set; }

        [Column(Name = "X_DESCONTA_RETENCAO_PIS_COFINS_PARCELAS")]
        public bool DescontarRetencaoPisCofinsParcelas { get; set; }

        /// <summary>
        /// Nullable, so a payment method with no TEF entity keeps null here.
        /// </summary>
        [Column(Name = "CD_ENTIDADE_TEF")]
        public int? CodigoEntidadeTEF { get; set; }

        /// <summary>
        /// Plain int day numbers with no range check in this class, so any value, including 0, is
        /// stored as given.
        /// </summary>
        [Column(Name = "NR_DIA_PADRAO_VENCIMENTO")]
        public int NumeroDiaPadraoVencimento { get; set; }

        [Column(Name = "NR_DIA_PADRAO_DA_VIRADA")]
        public int NumeroDiaPadraoVirada { get; set; }

        [Column(Name = "NR_PADRAO_GERAR_FINANCEIRO_TEF")]
        public int NumeroPadraoGerarIntervalosFinanceiroTEF { get; set; }

        /// <summary>
        /// The card-administrator rate is stored as a decimal percentage in its own column,
        /// separate from the other surcharge fields.
        /// </summary>
        [Column(Name = "PR_ADMINISTRADORA_TEF")]
        public decimal PercentualAdministradoraCartao { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL_PDV")]
        public int CodigoTabelaContabilPdv { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "NR_TIPO_PADRAO_IMPORTACAO")]
        public int? TipoPadraoImportacao { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so an instance that was never filled in holds DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "X_VERIFICA_PARCELAS")]
        public bool VerificarParcelas { get; set; }

        [Column(Name = "VL_MINIMO_VENDA_PERMITIR_DESCONTO")]
        public decimal ValorMinimoVendaPermiteDesconto { get; set; }

        [Column(Name = "VL_MINIMO_PARCELA")]
        public decimal ValorMinimoParcela { get; set; }

        [Column(Name = "PR_DESCONTO_SUGERIDO")]
        public decimal PercentualDescontoSugerido { get; set; }

        [Column(Name = "VL_MAXIMO_DESCONTO")]
        public decimal ValorMaximoDesconto { get; set; }

        [Column(Name = "X_VERIFICA_CREDITO")]
        public bool VerificarCredito { get; set; }

        [Column(Name = "PR_INDICE_VENDA")]
        public decimal PercentualIndiceVenda { get; set; }

        /// <summary>
        /// NR_ and CD_ columns here back enum-typed properties, so the stored number is exposed as
        /// a member of that enum.
        /// </summary>
        [Column(Name = "NR_METODO_INDICE_VENDA")]
        public MetodoIndiceVenda MetodoIndiceVenda { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO_ECOMMERCE")]
        public FormasPagamentoEcommerce FormaEcommerce { get; set; }

        [Column(Name = "NR_FORMA_PAGAMENTO_NFE")]
        public ETipoPagamentoTefNfe FormaPagamentoNfe { get; set; }

        [Column(Name = "X_ICMSST_PRIMEIRA_PARCELA")]
        public bool CalcularIcmsSubstPrimeiraParcela { get; set; }

        [Column(Name = "X_SOMAR_FCPST_PRIMEIRA_PARCELA")]
        public bool CalcularFCPSTPrimeiraParcela { get; set; }

        [Column(Name = "X_IPI_PRIMEIRA_PARCELA")]
        public bool CalcularIpiPrimeiraParcela { get; set; }

        [Column(Name = "X_FRETE_PRIMEIRA_PARCELA")]
        public bool CalcularFretePrimeiraParcela { get; set; }

        [Column(Name = "X_TEF_POS")]
        public bool TefPos { get; set; }

        [Column(Name = "X_GERA_NFCE")]
        public bool GerarNFCe { get; set; }

        /// <summary>
        /// The only NR_ column in this class that maps to a string rather than a number.
        /// </summary>
        [Column(Name = "NR_CARTEIRA_DIGITAL")]
        public string NumeroCarteiraDigital { get; set; }

        /// <summary>
        /// An int rather than a bool, so this column can hold more than two settings.
        /// </summary>
        [Column(Name = "NR_EXIBIR_QR_CODE")]
        public int ExibirQrCode { get; set; }

        [Column(Name = "X_DADOS_TRANSACAO_POS")]
        public bool DadosTransacaoPos { get; set; }

        [Column(Name = "X_INTEGRACAO_PEDIDO_WEB")]
        public bool IntegradoPedidoWeb { get; set; }

        [Column(Name = "PR_JURO_COMPOSTO")]
        public decimal PercentualJuroComposto { get; set; }

        [Column(Name = "X_TEF")]
        public bool Tef { get; set; }

        /// <summary>
        /// The NR_PARCELAMENTO column is exposed under the TipoFinanciamentoTEF enum type.
        /// </summary>
        [Column(Name = "NR_PARCELAMENTO")]
        public TipoFinanciamentoTEF TipoFinanciamentoTEF { get; set; }

        [Column(Name = "X_IGNORAR_CONTABILIZACAO_FINANCEIRA")]
        public bool IgnorarContabilizacaoFinanceira { get; set; }

        [Column(Name = "X_CONTAS_ARECEBER")]
        public bool GerarContasReceber { get; set; }

        /// <summary>
        /// Kept as a raw int, not an enum, so any value the column holds loads without conversion.
        /// </summary>
        [Column(Name = "NR_METODO_TITULOS_VENCIDO_FIM_SEMANA")]
        public int MetodoTituloVencidoFimSemana { get; set; }

        [Column(Name = "X_DETALHAR_PARCELAS_XML_NFE")]
        public bool DetalharParcelasXmlNfe { get; set; }
    }
}
