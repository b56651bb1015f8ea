/*
 * Maps one account row of TBL_FINANCEIRO_CONTA_CORRENTE, which holds bank identification, agency
 * and account numbers, boleto charge settings, limit and balances, DDA remittance data and
 * behaviour flags. Every property carries a Column attribute, so LinqToDB reads and writes all of
 * them. None of the value-type properties is nullable, so an insert always sends a value for each
 * of them. A DateTime that was never set goes out as DateTime.MinValue.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [LinqToDB.Mapping.Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE")]
    public class ContaCorrente
    {
        /// <summary>
        /// This is the key column, but it is not marked SkipOnInsert, so the caller must set Codigo
        /// before inserting. The integration tables differ here, because their keys are generated
        /// by the database.
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "CD_BACEN")]
        public int CodigoBacen { get; set; }
        [Column(Name = "CD_CONTA_CTB")]
        public int CodigoConta { get; set; }
        [Column(Name = "CD_TIPO")]
        public int CodigoTipo { get; set; }
        /// <summary>
        /// CD_USUARIO and CD_USUARIOAT are plain ints that nothing in this mapping fills, so
        /// callers set both.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }
        [Column(Name = "DS_CONTA_CORRENTE")]
        public string Descricao { get; set; }
        [Column(Name = "DS_TEXTO_BOLETO")]
        public string DescricaoTextoBoleto { get; set; }
        /// <summary>
        /// The creation and update timestamps have no default in the mapping, so each insert and
        /// update must supply them.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }
        [Column(Name = "NR_AGENCIA")]
        public string NumeroAgencia { get; set; }
        [Column(Name = "NR_AGENCIA_DV")]
        public string NumeroAgenciaDV { get; set; }
        [Column(Name = "NR_CONTACORRENTE")]
        public string Numero { get; set; }
        [Column(Name = "NR_CONTACORRENTE_DV")]
        public string NumeroDV { get; set; }
        /// <summary>
        /// The boleto percentages and the fixed surcharge have no precision set here, so the
        /// database column type decides how many digits are kept.
        /// </summary>
        [Column(Name = "PR_MULTA_BOLETO")]
        public decimal PorcentagemMultaBoleto { get; set; }
        [Column(Name = "PR_JUROS_BOLETO")]
        public decimal PorcentagemJurosBoleto { get; set; }
        [Column(Name = "PR_DESC_BOLETO")]
        public decimal PorcentagemDescontoBoleto { get; set; }
        [Column(Name = "VL_ACREC_BOLETO")]
        public decimal ValorAcrescimoBoleto { get; set; }
        [Column(Name = "VL_LIMITE")]
        public decimal ValorLimite { get; set; }
        /// <summary>
        /// These are two separate balance columns, and nothing in this mapping derives one from the
        /// other or keeps them in step.
        /// </summary>
        [Column(Name = "VL_SALDO_INDICE")]
        public decimal ValorSaldoIndice { get; set; }
        [Column(Name = "VL_SALDO")]
        public decimal ValorSaldo { get; set; }
        [Column(Name = "X_ATIVO")]
        public bool XAtivo { get; set; }
        [Column(Name = "X_GERA_MOV")]
        public bool XGeraMovimentacao { get; set; }
        [Column(Name = "X_EXIBE_FLUXO_CAIXA")]
        public bool XExibeFluxoCaixa { get; set; }
        [Column(Name = "DS_RELATORIO")]
        public string DescricaoRelatorio { get; set; }
        [Column(Name = "X_TRANSITORIA")]
        public bool XTransitoria { get; set; }
        [Column(Name = "X_CONTA_ADIANTAMENTO")]
        public bool XContaAdiantamento { get; set; }
        [Column(Name = "X_CONTA_ADIANTAMENTO_CLIENTE")]
        public bool XContaAdiantamentoCliente { get; set; }
        [Column(Name = "X_EXIBIR_TODAS_FILIAIS")]
        public bool XExibirTodasFiliais { get; set; }
        [Column(Name = "NR_DIAS_DESCONTO_BOLETO")]
        public int NumeroDiasDescontoBoleto { get; set; }
        [Column(Name = "NR_REDE_TEF")]
        public int NumeroRedeTef { get; set; }
        [Column(Name = "CD_IMPORTACAO")]
        public int CodigoImportacao { get; set; }
        [Column(Name = "NR_CONVENIO_DDA")]
        public string NumeroConvenioDDA { get; set; }
        [Column(Name = "X_CONTA_DDA")]
        public bool XContaDDA { get; set; }
        [Column(Name = "NR_LAYOUT_DDA")]
        public int NumeroLayoutDDA { get; set; }
        [Column(Name = "NR_REMESSA_DDA")]
        public int NumeroRemessaDDA { get; set; }
        [Column(Name = "DS_PARAM_MOVIMENTO")]
        public string DescricaoParametroMovimento { get; set; }
        /// <summary>
        /// The daily DDA remittance sequence and the date it was last updated are independent
        /// columns, and this mapping does not reset the sequence when the date changes.
        /// </summary>
        [Column(Name = "NR_SEQUENCIAL_REMESSA_DDA_DIARIO")]
        public int NumeroSequencialRemessaDDADiario { get; set; }
        [Column(Name = "DT_ULTIMA_ATUALIZACAO_REMESSA_DIARIA")]
        public System.DateTime DataUltimaAtualizacaoRemessaDiaria { get; set; }
        /// <summary>
        /// This column is separate from CD_ENTIDADE and CD_BACEN, and the mapping declares no link
        /// from any of them to another table.
        /// </summary>
        [Column(Name = "CD_ENTIDADE_FINANCEIRA")]
        public int CodigoEntidadeFinanceira { get; set; }
    }
}
