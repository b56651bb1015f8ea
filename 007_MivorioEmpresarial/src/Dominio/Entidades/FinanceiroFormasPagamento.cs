/*
 * Maps one payment-method row of TBL_FINANCEIRO_FORMAS_PAGAMENTO for LINQ to SQL, on top of
 * whatever EntidadeBase adds. Columns follow prefixes: CD_ integer codes, DS_ text, NR_, PR_ and
 * VL_ decimals, and X_ flags read as bool. Every value-type property is non-nullable, so a NULL in
 * any of those columns makes loading the row throw.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_FINANCEIRO_FORMAS_PAGAMENTO")]
    public class FinanceiroFormasPagamento : EntidadeBase
    {
        [Column(Name = "CD_CARTEIRA_PDV")]
        public int cdCarteiraPdv { get; set; }

        [Column(Name = "CD_ENTIDADE_TEF")]
        public int cdEntidadeTef { get; set; }

        /// <summary>
        /// No property in this class carries IsPrimaryKey; whether the type has a key depends on
        /// EntidadeBase.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int cdFormaPagamento { get; set; }

        [Column(Name = "CD_MOEDA")]
        public int cdMoeda { get; set; }

        [Column(Name = "CD_STATUS_SITUACAO_FLUXOGRAMA_ORCAMENTOS")]
        public int cdStatusSituacaoFluxogramaOrcamentos { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public int cdTabelaContabil { get; set; }

        [Column(Name = "CD_TIPO_PAGAMENTO")]
        public int cdTipoPagamento { get; set; }

        [Column(Name = "DS_ABREVIACAO")]
        public string dsAbreviacao { get; set; }

        /// <summary>
        /// The property spells out FormaPagamento while the column abbreviates it; only the Column
        /// Name string has to match the table.
        /// </summary>
        [Column(Name = "DS_EXTENSAO_CONTABIL_FR_PGTO")]
        public string dsExtensaoContabilFormaPagamento { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO")]
        public string dsFormaPagamento { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO_ECF")]
        public string dsFormaPagamentoEcf { get; set; }

        /// <summary>
        /// NR_ columns are held as decimal, so comparing them with an int promotes the int to
        /// decimal, and assigning them to an int needs an explicit cast.
        /// </summary>
        [Column(Name = "NR_BANDEIRA_CARTAO_NFE")]
        public decimal nrBandeiraCartaoNfe { get; set; }

        /// <summary>
        /// Day numbers here and in nrDiaPadraoVencimento are decimal; building a date from them
        /// needs a conversion to int, e.g. 10.0m gives 10, and an (int) cast would truncate a
        /// fractional value.
        /// </summary>
        [Column(Name = "NR_DIA_PADRAO_DA_VIRADA")]
        public decimal nrDiaPadraoDaVirada { get; set; }

        [Column(Name = "NR_DIA_PADRAO_VENCIMENTO")]
        public decimal nrDiaPadraoVencimento { get; set; }

        [Column(Name = "NR_FORMA_PAGAMENTO_NFE")]
        public decimal nrFormaPagamentoNfe { get; set; }

        [Column(Name = "NR_METODO_INDICE_VENDA")]
        public decimal nrMetodoIndiceVenda { get; set; }

        [Column(Name = "NR_METODO_TITULOS_VENCIDO_FIM_SEMANA")]
        public decimal nrMetodoTitulosVencidoFimSemana { get; set; }

        [Column(Name = "NR_PADRAO_GERAR_FINANCEIRO_TEF")]
        public decimal nrPadraoGerarFinanceiroTef { get; set; }

        /// <summary>
        /// PR_ and VL_ pairs such as prAdicionalParcelas/vlAdicionalParcelas and
        /// prMaximoDesconto/vlMaximoDesconto are separate columns; nothing here ties one to the
        /// other or chooses which applies.
        /// </summary>
        [Column(Name = "PR_ADICIONAL_PARCELAS")]
        public decimal prAdicionalParcelas { get; set; }

        [Column(Name = "PR_ADMINISTRADORA_TEF")]
        public decimal prAdministradoraTef { get; set; }

        [Column(Name = "PR_COMISSAO")]
        public decimal prComissao { get; set; }

        [Column(Name = "PR_DESCONTO_SUGERIDO")]
        public decimal prDescontoSugerido { get; set; }

        [Column(Name = "PR_INDICE_VENDA")]
        public decimal prIndiceVenda { get; set; }

        [Column(Name = "PR_MAXIMO_DESCONTO")]
        public decimal prMaximoDesconto { get; set; }

        [Column(Name = "PR_MAXIMO_DESCONTO_PRODUTO_PROMOCAO")]
        public decimal prMaximoDescontoProdutoPromocao { get; set; }

        [Column(Name = "PR_TABELA_PRECO_MARKUP")]
        public decimal prTabelaPrecoMarkup { get; set; }

        [Column(Name = "VL_ADICIONAL_PARCELAS")]
        public decimal vlAdicionalParcelas { get; set; }

        [Column(Name = "VL_MAXIMO_DESCONTO")]
        public decimal vlMaximoDesconto { get; set; }

        [Column(Name = "VL_MINIMO_PARCELA")]
        public decimal vlMinimoParcela { get; set; }

        [Column(Name = "VL_MINIMO_VENDA_PERMITIR_DESCONTO")]
        public decimal vlMinimoVendaPermitirDesconto { get; set; }

        [Column(Name = "X_ABRE_GAVETA_PDV")]
        public bool xAbreGavetaPdv { get; set; }

        [Column(Name = "X_ABRIR_DETALHAMENTO_PARCELAS_FECHAMENTO_VENDA_PDV")]
        public bool xAbrirDetalhamentoParcelasFechamentoVendaPdv { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool xAtivo { get; set; }

        [Column(Name = "X_CAIXA_DIARIO")]
        public bool xCaixaDiario { get; set; }

        /// <summary>
        /// The PRIMEIRA_PARCELA flags for adicional, frete, ICMS-ST, IPI, retenções and diferença
        /// are each their own column, so each can be switched on or off independently.
        /// </summary>
        [Column(Name = "X_CALCULAR_ADICIONAL_PRIMEIRA_PARCELA")]
        public bool xCalcularAdicionalPrimeiraParcela { get; set; }

        [Column(Name = "X_CARNE")]
        public bool xCarne { get; set; }

        [Column(Name = "X_CHEQUE")]
        public bool xCheque { get; set; }

        [Column(Name = "X_CONTAS_ARECEBER")]
        public bool xContasAreceber { get; set; }

        [Column(Name = "X_COPIA_CUPOM")]
        public bool xCopiaCupom { get; set; }

        [Column(Name = "X_DESCONTA_FRETE_PARCELAS")]
        public bool xDescontaFreteParcelas { get; set; }

        [Column(Name = "X_DESCONTA_RETENCAO_PARCELAS")]
        public bool xDescontaRetencaoParcelas { get; set; }

        [Column(Name = "X_DESCONTA_RETENCAO_PIS_COFINS_PARCELAS")]
        public bool xDescontaRetencaoPisCofinsParcelas { get; set; }

        /// <summary>
        /// The property spelling differs from the column's; binding goes by the Column name, so the
        /// property can be renamed but the Name string must stay.
        /// </summary>
        [Column(Name = "X_DESCONTA_RETENCOES_PRIMEIRA_PARCELA")]
        public bool xDescontaPetencoesPrimeiraParcela { get; set; }

        [Column(Name = "X_DETALHAR_PARCELAS_XML_NFE")]
        public bool xDetalharParcelasXmlNfe { get; set; }

        /// <summary>
        /// xEntradaPercentual and xEntradaValor are independent columns; nothing here stops both or
        /// neither being true, so consumers decide precedence.
        /// </summary>
        [Column(Name = "X_ENTRADA_PERCENTUAL")]
        public bool xEntradaPercentual { get; set; }

        [Column(Name = "X_ENTRADA_VALOR")]
        public bool xEntradaValor { get; set; }

        [Column(Name = "X_FRETE_PRIMEIRA_PARCELA")]
        public bool xFretePrimeiraParcela { get; set; }

        [Column(Name = "X_GERAL_CONDICAO_ESPECIAL")]
        public bool xGeralCondicaoEspecial { get; set; }

        [Column(Name = "X_GERAR_CR_ENTIDADE_TEF_NOTA_VENDA")]
        public bool xGerarCrEntidadeTefNotaVenda { get; set; }

        [Column(Name = "X_GERAR_DIFERENCA_PRIMEIRA_PARCELA")]
        public bool xGerarDiferencaPrimeiraParcela { get; set; }

        [Column(Name = "X_ICMSST_PRIMEIRA_PARCELA")]
        public bool xIcmsstPrimeiraParcela { get; set; }

        [Column(Name = "X_IMPRIMIR_COMPROVANTE_TROCA_PDV")]
        public bool xImprimirComprovanteTrocaPdv { get; set; }

        /// <summary>
        /// The Name string is used as written, mixed case included, and is matched under the
        /// database's own identifier case rules.
        /// </summary>
        [Column(Name = "X_INTEgracao_pedido_web")]
        public bool xIntegracaoPedidoWeb { get; set; }

        /// <summary>
        /// The snake-case property name is a free choice; only the Column Name ties it to
        /// X_IPI_PRIMEIRA_PARCELA.
        /// </summary>
        [Column(Name = "X_IPI_PRIMEIRA_PARCELA")]
        public bool x_ipi_primeira_parcela { get; set; }

        [Column(Name = "X_OBRIGATORIO_SENHA_SUPERVISOR_FECHAMENTO_VENDA")]
        public bool xObrigatorioSenhaSupervisorFechamentoVenda { get; set; }

        [Column(Name = "X_PDV")]
        public bool xPdv { get; set; }

        [Column(Name = "X_PDV_CONSULTA_CHEQUE")]
        public bool xPdvConsultaCheque { get; set; }

        [Column(Name = "X_PERMITIR_TROCO_TEF")]
        public bool xPermitirTrocoTef { get; set; }

        /// <summary>
        /// xSomenteCompra and xSomenteVenda are stored separately and can both be true; this class
        /// does no cross-check.
        /// </summary>
        [Column(Name = "X_SOMENTE_COMPRA")]
        public bool xSomenteCompra { get; set; }

        [Column(Name = "X_SOMENTE_VENDA")]
        public bool xSomenteVenda { get; set; }

        /// <summary>
        /// xTef and xTefPos are separate flags; cdEntidadeTef, prAdministradoraTef and
        /// nrPadraoGerarFinanceiroTef are loaded regardless of either.
        /// </summary>
        [Column(Name = "X_TEF")]
        public bool xTef { get; set; }

        [Column(Name = "X_TEF_POS")]
        public bool xTefPos { get; set; }

        [Column(Name = "X_VERIFICA_CREDITO")]
        public bool xVerificaCredito { get; set; }

        [Column(Name = "X_VERIFICA_PARCELAS")]
        public bool xVerificaParcelas { get; set; }

        /// <summary>
        /// Declared last, but declaration order has no effect on LINQ to SQL column binding.
        /// </summary>
        [Column(Name = "CD_TABELA_CONTABIL_PDV")]
        public int cdTabelaContabilPdv { get; set; }
    }
}
