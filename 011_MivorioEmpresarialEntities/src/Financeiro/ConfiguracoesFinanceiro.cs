/*
 * Maps financial settings in TBL_FINANCEIRO_CONFIGURACOES through LINQ to SQL, one object per row.
 * CodigoEmpresa and CodigoFilial come first, and no column carries IsPrimaryKey. The remaining
 * properties fall into three groups: default codes, held as nullable Int32 where a default may be
 * absent; boolean X_ switches; and a few numeric and text settings. The class stores these values
 * and applies none of them itself.
 */
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_CONFIGURACOES")]
    public class ConfiguracoesFinanceiro
    {
        #region Propriedades
        [Column(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO_A_VISTA")]
        public Int32? CodigoFormaPagamentoPadraoAVista { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_PADRAO")]
        public Int32? CodigoContaContabilPadrao { get; set; }

        /// <summary>
        /// CodigoHistorioContasReceber maps CD_HISTORICO_CR_AUTOMATICO, and
        /// CodigoHistorioContasReceberPadrao below maps CD_HISTORICO_PADRAO. The property names do
        /// not mirror the column names one to one, so check the Column attribute before using
        /// either.
        /// </summary>
        [Column(Name = "CD_HISTORICO_CR_AUTOMATICO")]
        public Int32? CodigoHistorioContasReceber { get; set; }

        [Column(Name = "CD_HISTORICO_PADRAO")]
        public Int32? CodigoHistorioContasReceberPadrao { get; set; }
        
        /// <summary>
        /// CodigoMetodoRecalculoParcelas is a non-nullable Int32 that starts at 0 on a new object.
        /// RecalcularParcelas is a separate boolean column.
        /// </summary>
        [Column(Name = "NR_METODO_RECALCULAR_PARCELAS")]
        public Int32 CodigoMetodoRecalculoParcelas { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_PADRAO")]
        public Int32? CodigoContaCorrentePadraoContaAReceber { get; set; }

        [Column(Name = "X_GERAR_PARCELAS")]
        public Boolean GerarParcelasAutomaticamente { get; set; }

        [Column(Name = "X_EXIBIR_INTERVALOS_VENCIMENTO_TELA_PAGAMENTOS")]
        public Boolean ExibirIntervalosVencimento { get; set; }

        [Column(Name = "X_BUSCAR_CONTA_CONTABIL_CONTAS_A_PAGAR")]
        public Boolean BuscarContaContabilContasAPagar { get; set; }

        [Column(Name = "X_EXIBIR_CENTRO_CUSTO_CONTA_GERENCIAL_BAIXA_MULTIPLA")]
        public Boolean ExibirCentroCustoContaGerencialBaixaMultipla { get; set; }

        [Column(Name = "X_GERAR_CR_OPERADORA_CARTAO_BAIXA_VIA_TEF")]
        public Boolean GerarContasReceberContraOperadoraCartao { get; set; }

        [Column(Name = "X_CONTROLE_AUTORIZACAO_PAGAMENTO")]
        public Boolean AutorizacaoControlePagamentos { get; set; }

        [Column(Name = "X_RECALCULAR_PARCELAS")]
        public Boolean RecalcularParcelas { get; set; }

        [Column(Name = "X_PERMITE_TROCO_NF_VENDA")]
        public Boolean PermiteTroco { get; set; }

        /// <summary>
        /// The enum property maps directly to the column, and LINQ to SQL stores and reads it as
        /// the enum's underlying numeric value.
        /// </summary>
        [Column(Name = "NR_MODO_CONFERENCIA_CAIXA")]
        public ModoConferenciaCaixa ModoConferenciaCaixa { get; set; }

        [Column(Name = "X_DESCONTAR_RETENCOES_TOTAL_DESDOBRAMENTO_CUSTO")]
        public Boolean DescontaRetencoesTotalDesdobramentCusto { get; set; }

        [Column(Name = "CD_CONTA_CTB_ADIANTAMENTO")]
        public Int32? ContaContabilAdiantamento { get; set; }

        /// <summary>
        /// CodigoConfiguracaoEmail and NomeConfiguracaoEmail are two independent columns, and
        /// nothing in this class keeps them in step.
        /// </summary>
        [Column(Name = "CD_CONFIGURACAO_EMAIL")]
        public Int32? CodigoConfiguracaoEmail { get; set; }

        [Column(Name = "DS_CONFIGURACAO_EMAIL")]
        public String NomeConfiguracaoEmail { get; set; }

        /// <summary>
        /// DiasVencimentoCartaCobranca is non-nullable, so a new object has 0 days until a value is
        /// set.
        /// </summary>
        [Column(Name = "NR_DIAS_VENCIMENTO_CARTA_COBRANCA")]
        public Int32 DiasVencimentoCartaCobranca { get; set; }

        [Column(Name = "CD_MOEDA_PADRAO")]
        public Int32? CodigoMoedaPadraoContaAReceber { get; set; }

        [Column(Name = "X_EMAIL_COBRANCA_AUTOMATICA")]
        public Boolean EmailCobrancaAutomatica { get; set; }
        #endregion
    }
}
