/*
 * Maps TBL_FINANCEIRO_CONFIGURACOES, whose rows hold financial settings per company and branch.
 * They cover the default cash payment form, the accounting account and receivables history,
 * installment generation and recalculation, change on sales notes, cost-percentage decimal places,
 * boleto PDF saving and collection e-mail. No property is flagged IsPrimaryKey, so reading one
 * branch's settings means filtering on CodigoEmpresa and CodigoFilial in the query.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Financeiro;
namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [Table(Name = "TBL_FINANCEIRO_CONFIGURACOES")]
    public class ConfiguracoesFinanceiro
    {
        #region Propriedades

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Nullable, so a branch can leave this default unset; the same holds for the two codes
        /// that follow.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO_A_VISTA")]
        public int? CodigoFormaPagamentoPadraoAVista { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_PADRAO")]
        public int? CodigoContaContabilPadrao { get; set; }

        [Column(Name = "CD_HISTORICO_CR_AUTOMATICO")]
        public int? CodigoHistorioContasReceber { get; set; }

        /// <summary>
        /// Stored as a plain int rather than an enum, so nothing here limits which method numbers
        /// are accepted; it works alongside the RecalcularParcelas flag.
        /// </summary>
        [Column(Name = "NR_METODO_RECALCULAR_PARCELAS")]
        public int CodigoMetodoRecalculoParcelas { get; set; }

        [Column(Name = "X_GERAR_PARCELAS")]
        public bool GerarParcelasAutomaticamente { get; set; }

        [Column(Name = "X_EXIBIR_INTERVALOS_VENCIMENTO_TELA_PAGAMENTOS")]
        public bool ExibirIntervalosVencimento { get; set; }

        [Column(Name = "X_GERAR_CR_OPERADORA_CARTAO_BAIXA_VIA_TEF")]
        public bool GerarContasReceberContraOperadoraCartao { get; set; }

        [Column(Name = "X_CONTROLE_AUTORIZACAO_PAGAMENTO")]
        public bool AutorizacaoControlePagamentos { get; set; }

        [Column(Name = "X_RECALCULAR_PARCELAS")]
        public bool RecalcularParcelas { get; set; }

        [Column(Name = "X_PERMITE_TROCO_NF_VENDA")]
        public bool PermiteTroco { get; set; }

        [Column(Name = "NR_CASAS_DECIMAIS_PERCENTUAL_CUSTO")]
        public int NumeroCasasDecimaisPercentualCusto { get; set; }

        [Column(Name = "X_DEDUZIR_DESCONTO_CUSTO_CP")]
        public bool DeduzirDescontoCustoContasPagar { get; set; }

        [Column(Name = "X_SALVAR_PDF_BOLETO")]
        public bool SalvarPdfBoleto { get; set; }

        /// <summary>
        /// CodigoConfiguracaoEmail and NomeConfiguracaoEmail are separate columns, so the name is
        /// stored next to the code rather than looked up from it.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO_EMAIL")]
        public int? CodigoConfiguracaoEmail { get; set; }

        [Column(Name = "DS_CONFIGURACAO_EMAIL")]
        public string NomeConfiguracaoEmail { get; set; }

        [Column(Name = "NR_DIAS_VENCIMENTO_CARTA_COBRANCA")]
        public int DiasVencimentoCartaCobranca { get; set; }
        
        [Column(Name = "X_EMAIL_COBRANCA_AUTOMATICA")]
        public bool EmailCobrancaAutomatica { get; set; }

        #endregion Propriedades
    }
}
