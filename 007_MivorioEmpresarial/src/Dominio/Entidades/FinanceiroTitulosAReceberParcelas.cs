/*
 * Maps each row of TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS to a LINQ to SQL entity whose
 * properties name their columns through Column attributes. No member is marked IsVersion and none
 * sets UpdateCheck, so on SubmitChanges LINQ to SQL checks every mapped column against the values
 * first read. An update therefore fails with a change conflict if any of these many columns
 * changed in the database in the meantime. Nullable value types mark the columns that may hold
 * null, and loading a null into a non-nullable property such as a bool flag fails.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_FINANCEIRO_TITULOS_ARECEBER_PARCELAS")]
    public class FinanceiroTitulosAReceberParcelas
    {
        [Column(Name = "CD_LANCAMENTO")]
        public int cdLancamento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int nrParcela { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime dtVencimento { get; set; }

        [Column(Name = "DT_PROROGACAO")]
        public DateTime? dtProrogacao { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal vlParcela { get; set; }

        [Column(Name = "VL_SALDO")]
        public decimal vlSaldo { get; set; }

        [Column(Name = "NR_ATRASO")]
        public int nrAtraso { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE")]
        public int? cdContaCorrente { get; set; }

        /// <summary>
        /// nrNossoNumero is the only long in the class, so values above Int32.MaxValue
        /// (2,147,483,647) fit here, while the int codes could not hold them.
        /// </summary>
        [Column(Name = "NR_NOSSO_NUMERO")]
        public long? nrNossoNumero { get; set; }

        [Column(Name = "CD_CONVENIO")]
        public int? cdConvenio { get; set; }

        /// <summary>
        /// The bool flags from here on are non-nullable, so every row must hold a value in each of
        /// those columns, and a null in any one of them stops the row from loading.
        /// </summary>
        [Column(Name = "X_GEROU_REMESSA")]
        public bool xGerouRemessa { get; set; }

        [Column(Name = "CD_USUARIO_GEROU_REMESSA")]
        public int? cdUsuarioGerouRemessa { get; set; }

        [Column(Name = "DT_GERACAO_REMESSA")]
        public DateTime? dtGeracaoRemessa { get; set; }

        [Column(Name = "X_DESCONTADO")]
        public bool xDescontado { get; set; }

        [Column(Name = "X_ENDOSSO")]
        public bool xEndosso { get; set; }

        [Column(Name = "X_SEM_LUCRO")]
        public bool xSemLucro { get; set; }

        [Column(Name = "X_CARTORIO")]
        public bool xCartorio { get; set; }

        [Column(Name = "X_PROTESTADO")]
        public bool xProtestado { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int? cdCarteira { get; set; }

        /// <summary>
        /// The key works as in the payable table: cdId alone identifies the entity, not
        /// cdLancamento and nrParcela. Because IsDbGenerated is absent, an insert sends the cdId
        /// value as it is set.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }

        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal vlParcelaMoeda { get; set; }

        [Column(Name = "X_SPC")]
        public bool xSpc { get; set; }

        [Column(Name = "X_SERASA")]
        public bool xSerasa { get; set; }

        [Column(Name = "X_BOLETO_AGRUPADO")]
        public bool xBoletoAgrupado { get; set; }

        [Column(Name = "X_SUSTADO")]
        public bool xSustado { get; set; }

        [Column(Name = "X_BAIXADO")]
        public bool xBaixado { get; set; }

        [Column(Name = "DT_ATUALIZOU_SITUACAO")]
        public DateTime? dtAtualizouSituacao { get; set; }

        [Column(Name = "DS_PARCELA_EXTENSO")]
        public string dsParcelaExtenso { get; set; }

        [Column(Name = "DS_INTERVALOS_VENCIMENTOS")]
        public string dsIntervalosVencimentos { get; set; }

        [Column(Name = "X_AUTORIZADO")]
        public bool xAutorizado { get; set; }

        [Column(Name = "X_CANCELADO")]
        public bool xCancelado { get; set; }

        [Column(Name = "X_CHEQUE_DEVOLVIDO")]
        public bool xChequeDevolvido { get; set; }

        [Column(Name = "CD_USUARIO_GEROU_BOLETO")]
        public int? cdUsuarioGerouBoleto { get; set; }

        [Column(Name = "X_DEVOLVIDO")]
        public bool xDevolvido { get; set; }

        [Column(Name = "CD_PDV_STANDALONE")]
        public int? cdPdvStandalone { get; set; }

        /// <summary>
        /// nrSerieStandalone is a string despite its nr prefix, so leading zeros or letters in the
        /// column survive as read.
        /// </summary>
        [Column(Name = "NR_SERIE_STANDALONE")]
        public string nrSerieStandalone { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [Column(Name = "X_PROCEDIMENTO_COBRANCA")]
        public bool xProcedimentoCobranca { get; set; }

        [Column(Name = "VL_PARCELA_ORIGINAL_TITULO_AGRUPADO")]
        public decimal vlParcelaOriginalTituloAgrupado { get; set; }

        [Column(Name = "DS_BORDERO")]
        public string dsBordero { get; set; }

        [Column(Name = "NR_LINHA_DIGITAVEL")]
        public string nrLinhaDigitavel { get; set; }

        [Column(Name = "NR_CODIGO_BARRAS")]
        public string nrCodigoBarras { get; set; }

        [Column(Name = "VL_TITULO_ORIGINAL")]
        public decimal vlTituloOriginal { get; set; }

        [Column(Name = "VL_JUROS_CALCULADO")]
        public decimal vlJurosCalculado { get; set; }

        [Column(Name = "VL_MULTA_CALCULADO")]
        public decimal vlMultaCalculado { get; set; }

        [Column(Name = "VL_PARCELA_ORIGINAL")]
        public decimal vlParcelaOriginal { get; set; }

        [Column(Name = "VL_DESCONTO_CALCULADO")]
        public decimal vlDescontoCalculado { get; set; }

        [Column(Name = "X_PRIMEIRA_CARTA")]
        public bool xPrimeiraCarta { get; set; }

        [Column(Name = "X_SEGUNDA_CARTA")]
        public bool xSegundaCarta { get; set; }

        /// <summary>
        /// cdLancamentoAgrupado is nullable, so a row with null here loads with no value, unlike
        /// cdLancamento, which must always hold one.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO_AGRUPADO")]
        public int? cdLancamentoAgrupado { get; set; }

        [Column(Name = "VL_COMISSAO_PARCELA")]
        public decimal vlComissaoParcela { get; set; }

        /// <summary>
        /// xEmExecucao is the only nullable flag, so a null column here reads as null instead of
        /// failing, and code testing it must handle three states.
        /// </summary>
        [Column(Name = "X_EM_EXECUCAO")]
        public bool? xEmExecucao { get; set; }

        /// <summary>
        /// The four BAIXA_TITULOS decimals are non-nullable like vlParcela and vlSaldo, so an unset
        /// one is written as 0 on insert.
        /// </summary>
        [Column(Name = "VL_PARCELA_ORIGINAL_BAIXA_TITULOS")]
        public decimal vlParcelaOriginalBaixaTitulos { get; set; }

        [Column(Name = "VL_SALDO_ORIGINAL_BAIXA_TITULOS")]
        public decimal vlSaldoOriginalBaixaTitulos { get; set; }

        [Column(Name = "VL_JUROS_CALCULADO_BAIXA_TITULOS")]
        public decimal vlJurosCalculadoBaixaTitulos { get; set; }

        [Column(Name = "VL_MULTA_CALCULADO_BAIXA_TITULOS")]
        public decimal vlMultaCalculadoBaixaTitulos { get; set; }

        [Column(Name = "X_GERAR_OCORRENCIA_ALTERACAO_VENCIMENTO")]
        public bool xGerarOcorrenciaAlteracaoVencimento { get; set; }

        [Column(Name = "X_GEROU_REMESSA_OCORRENCIA")]
        public bool xGerouRemessaOcorrencia { get; set; }
    }
}
