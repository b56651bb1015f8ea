/*
 * Maps one row of TBL_PDV_REDUCAO_Z onto a plain object through LinqToDB column attributes, with
 * no logic of its own. Each property reads and writes the column named in its attribute, so
 * changing a Name string changes which column is touched, while renaming a property does not. No
 * property carries a Skip flag, so every mapped column is fetched, inserted and updated, the
 * primary key included. A new instance holds zero in each number, false in each flag and null in
 * each string and nullable code until the caller sets them, and an insert stores those defaults as
 * they are.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_PDV_REDUCAO_Z")]
    public class PdvReducaoZ : TabelaBase
    {
        #region Propriedades

        /// <summary>
        /// CD_LANCAMENTO is the key and has no SkipOnInsert, so an insert writes whatever Codigo
        /// holds; leaving it at 0 writes 0 as the key value.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_IMPRESSORA")]
        public int CodigoImpressora { get; set; }

        /// <summary>
        /// DataMovimento, DataReducaoZ and DataReducao are separate non-nullable DateTime columns,
        /// so each needs its own value; a new object holds DateTime.MinValue in all three, and
        /// setting one does not fill the others.
        /// </summary>
        [Column(Name = "DT_MOVIMENTO")]
        public DateTime DataMovimento { get; set; }

        [Column(Name = "DT_REDUCAO_Z")]
        public DateTime DataReducaoZ { get; set; }

        /// <summary>
        /// The time is kept in its own TimeSpan column apart from DT_REDUCAO_Z, so getting a single
        /// moment means adding the two: DataReducaoZ at 00:00 plus a HoraReducaZ of 14:30 gives
        /// 14:30 on that date.
        /// </summary>
        [Column(Name = "HR_REDUCAO_Z")]
        public TimeSpan HoraReducaZ { get; set; }

        [Column(Name = "NR_DOCUMENTO_INICIAL")]
        public int NumeroDocumentoInicial { get; set; }

        [Column(Name = "NR_DOCUMENTO_FINAL")]
        public int NumeroDocumentoFinal { get; set; }

        [Column(Name = "NR_CONTADOR_REDUCAO_Z")]
        public int NumeroContadorReducaoZ { get; set; }

        [Column(Name = "NR_CONTADOR_REINICIO")]
        public int NumeroContadorReinicio { get; set; }

        [Column(Name = "NR_CONTADOR_ORDEM_OPERACAO")]
        public int NumeroContadorOrdemOperacao { get; set; }

        [Column(Name = "VL_TOTAL_BRUTO")]
        public decimal ValorTotalBruto { get; set; }

        [Column(Name = "VL_TOTAL_GERAL")]
        public decimal ValorTotalGeral { get; set; }

        [Column(Name = "VL_TOTAL_CANCELADO")]
        public decimal ValorTotalCancelado { get; set; }

        [Column(Name = "VL_TOTAL_DESCONTO")]
        public decimal ValorTotalDesconto { get; set; }

        [Column(Name = "VL_VENDA_LIQUIDA")]
        public decimal ValorVendaLiquida { get; set; }

        [Column(Name = "VL_ICMS_SUBSTITUICAO_TRIBUTARIA")]
        public decimal ValorIcmsSubstituicaoTributaria { get; set; }

        [Column(Name = "VL_ICMS_ISENTO")]
        public decimal ValorIcmsIsento { get; set; }

        [Column(Name = "VL_ICMS_NAO_INCIDENCIA")]
        public decimal ValorIcmsNaoIncidencia { get; set; }

        [Column(Name = "VL_ICMS_CANCELADO")]
        public decimal ValorIcmsCancelado { get; set; }

        [Column(Name = "VL_ICMS_DESCONTO")]
        public decimal ValorIcmsDesconto { get; set; }

        [Column(Name = "VL_ICMS_ACRESCIMO")]
        public decimal ValorIcmsAcrescimo { get; set; }

        [Column(Name = "VL_ISSQN_SUBSTITUICAO_TRIBUTARIA")]
        public decimal ValorIssqnSubstituicaoTributaria { get; set; }

        [Column(Name = "VL_ISSQN_CANCELADO")]
        public decimal ValorIssqnCancelado { get; set; }

        [Column(Name = "VL_ISSQN_DESCONTO")]
        public decimal ValorIssqnDesconto { get; set; }

        [Column(Name = "VL_ISSQN_ACRESCIMO")]
        public decimal ValorIssqnAcescimo { get; set; }

        [Column(Name = "VL_ISSQN_ISENTO")]
        public decimal ValorIssqnIsento { get; set; }

        [Column(Name = "VL_ISSQN_NAO_ICIDENCIA")]
        public decimal ValorIssqnNaoIncidencia { get; set; }

        [Column(Name = "VL_TOTAL_OPERACAO_NAO_FISCAIS")]
        public decimal ValorTotalOperacaoNaoFiscais { get; set; }

        [Column(Name = "VL_TOTAL_OPERACAO_NAO_FISCAIS_CANCELADAS")]
        public decimal ValorTotalOperacaoNaoFiscaisCanceladas { get; set; }

        [Column(Name = "VL_TOTAL_OPERACAO_NAO_FISCAIS_DESCONTOS")]
        public decimal ValorTotalOperacaoNaoFiscaisDesconto { get; set; }

        [Column(Name = "VL_TOTAL_OPERACAO_NAO_FISCAIS_ACRESCIMOS")]
        public decimal ValorTotalOperacaoNaoFiscaisAcrescimos { get; set; }

        [Column(Name = "VL_TOTAL_OPERACAO_NAO_FISCAIS_IOF")]
        public decimal ValorTotalOperacaoNaoFiscaisIof { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacoes { get; set; }

        /// <summary>
        /// Nullable int, so a NULL in CD_CHAVE_MIVORIO_TRIBUTARIO reads as null rather than 0;
        /// StatusIntegracaoMivorio below is a plain int and has no such null state.
        /// </summary>
        [Column(Name = "CD_CHAVE_MIVORIO_TRIBUTARIO")]
        public int? ChaveMivorioTributario { get; set; }

        [Column(Name = "CD_STATUS_INTEGRACAO_MIVORIO")]
        public int StatusIntegracaoMivorio { get; set; }

        /// <summary>
        /// The three AlterouDadoBanco flags (plain, R02 and R03) are independent bool columns;
        /// setting one leaves the others as they were.
        /// </summary>
        [Column(Name = "X_ALTEROU_DADO_BANCO")]
        public bool AlterouDadoBanco { get; set; }

        [Column(Name = "NR_SERIE")]
        public string NumeroSerie { get; set; }

        [Column(Name = "VL_TOTAL_ISSQN")]
        public decimal ValorTotalIssqn { get; set; }

        [Column(Name = "NR_CONTADOR_FITA_DETALHE")]
        public int NumeroContadorFitaDetalhe { get; set; }

        [Column(Name = "NR_CONTADOR_CREDITO_DEBITO")]
        public int NumeroContadorCreditoDebito { get; set; }

        [Column(Name = "NR_CONTADOR_RELATORIO_GERENCIAL")]
        public int NumeroContadorRelatorioGerencial { get; set; }

        [Column(Name = "NR_CONTADOR_OPERACAO_NAO_FISCAL_CANCELADAS")]
        public int NumeroContadorOperacaoNaoFiscalCanceladas { get; set; }

        [Column(Name = "NR_CONTADOR_CUPOM_FISCAL_CANCELADO")]
        public int NumeroContadorCupomFiscalCancelado { get; set; }

        [Column(Name = "NR_CONTADOR_CUPOM_NAO_FISCAL")]
        public int NumeroContadorCupomNaoFiscal { get; set; }

        [Column(Name = "NR_CONTADOR_CUPOM_FISCAL")]
        public int NumeroContadorCupomFiscal { get; set; }

        /// <summary>
        /// The StandAlone codes are nullable ints, so a row can store NULL in each instead of 0,
        /// and NumeroSerieStandAlone, a string, can be null as well.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO_STANDALONE")]
        public int? CodigoLancamentoStandAlone { get; set; }

        [Column(Name = "X_ALTEROU_DADO_BANCO_R02")]
        public bool AlterouDadoBancoR02 { get; set; }

        [Column(Name = "CD_PDV_STANDALONE")]
        public int? CodigoPdvStandAlone { get; set; }

        [Column(Name = "NR_SERIE_STANDALONE")]
        public string NumeroSerieStandAlone { get; set; }

        [Column(Name = "X_ALTEROU_DADO_BANCO_R03")]
        public bool AlterouDadoBancoR03 { get; set; }

        [Column(Name = "CD_STATUS_PDV_STANDALONE")]
        public int? CodigoStatusPdvStandAlone { get; set; }

        [Column(Name = "X_INTEGRADO_STANDALONE")]
        public bool IntegradoStandAlone { get; set; }

        [Column(Name = "X_TRANSMITIDA")]
        public bool Transmitida { get; set; }

        [Column(Name = "X_GEROU_ARQUIVO_REDUCAOZ_MF_MFD")]
        public bool GerouArquivoReducaoZMfMfd { get; set; }

        /// <summary>
        /// CodigoStatusTransmissao is nullable and Recibo, ErroTransmissao and NumeroRecibo are
        /// strings, so a row can hold null in all four; nothing in this class ties any of them to
        /// the Transmitida flag.
        /// </summary>
        [Column(Name = "CD_STATUS_TRANSMISSAO")]
        public int? CodigoStatusTransmissao { get; set; }

        [Column(Name = "DS_RECIBO")]
        public string Recibo { get; set; }

        [Column(Name = "DS_ERRO_TRANSMISSSAO")]
        public string ErroTransmissao { get; set; }

        [Column(Name = "dt_reducao")]
        public DateTime DataReducao { get; set; }

        [Column(Name = "NR_RECIBO")]
        public string NumeroRecibo { get; set; }


        #endregion
    }
}
