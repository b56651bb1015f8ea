/*
 * Maps one row of TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS to an object for LinqToDB,
 * with each property read from and written to the column named in its Column attribute. The class
 * has no logic of its own. It inherits from TabelaBase and only carries data between queries and
 * the database. Nullable properties cover columns that may hold NULL. Non-nullable value and date
 * properties are always written, so on insert they send zero or the type's default when they were
 * never set.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE_LANCAMENTOS_DIARIOS")]
    public class ContaCorrenteLancamentoDiario : TabelaBase
    {
        /// <summary>
        /// The key is left out of INSERT statements, so the database has to supply CD_LANCAMENTO.
        /// Whatever Codigo holds before an insert is ignored, and a plain insert does not copy the
        /// generated key back into this object.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Both account columns are nullable, so a row can carry an entry account, an exit account,
        /// both or neither. The class enforces no combination.
        /// </summary>
        [Column(Name = "CD_CONTA_ENTRADA")]
        public int? ContaEntrada { get; set; }

        [Column(Name = "CD_CONTA_SAIDA")]
        public int? ContaSaida { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE")]
        public int CodigoContaCorrente { get; set; }

        [Column(Name = "CD_PDV")]
        public int? CodigoPdv { get; set; }

        [Column(Name = "CD_HISTORICO")]
        public int CodigoHistorico { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column(Name = "DT_CONTABIL")]
        public DateTime DataContabil { get; set; }

        [Column(Name = "DS_REFERENTE")]
        public string DescricaoReferente { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        [Column(Name = "NR_CHEQUE")]
        public int? NumeroCheque { get; set; }

        /// <summary>
        /// Entry and exit amounts are separate non-nullable decimals. A side that a row does not
        /// use is stored as 0 rather than NULL unless it is set.
        /// </summary>
        [Column(Name = "VL_ENTRADA")]
        public decimal ValorEntrada { get; set; }

        [Column(Name = "VL_SAIDA")]
        public decimal ValorSaida { get; set; }

        /// <summary>
        /// DataConciliacao, DataConciliacaoServer and UsuarioConciliacao are all nullable. A row
        /// that has none of them set stores NULL in each column.
        /// </summary>
        [Column(Name = "DT_CONCILIACAO")]
        public DateTime? DataConciliacao { get; set; }

        [Column(Name = "DT_CONCILIACAO_SERVER")]
        public DateTime? DataConciliacaoServer { get; set; }

        [Column(Name = "CD_USUARIO_CONCILIACAO")]
        public int? UsuarioConciliacao { get; set; }

        [Column(Name = "CD_NOTA_FATURAMENTO")]
        public int? CodigoNotaFaturamento { get; set; }

        [Column(Name = "CD_ENTRADA_COMPRA")]
        public int? CodigoEntradaCompra { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL")]
        public int? CodigoContaGerencial { get; set; }

        [Column(Name = "CD_CHAVE_MIVORIO_TRIBUTARIO")]
        public string CodigoChaveMivorioTributario { get; set; }

        [Column(Name = "CD_STATUS_INTEGRACAO_MIVORIO")]
        public int? CodigoStatusIntegracaoMivorio { get; set; }

        [Column(Name = "CD_CONHECIMENTO")]
        public int? CodigoConhecimento { get; set; }

        [Column(Name = "DS_ESPECIE")]
        public string DescricaoEspecie { get; set; }

        [Column(Name = "CD_LANCAMENTO_STANDALONE")]
        public int? CodigoLancamentoStandAlone { get; set; }

        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }

        [Column(Name = "CD_NOTA")]
        public int? CodigoNota { get; set; }

        [Column(Name = "CD_PDV_STANDALONE")]
        public int? CodigoPdvStandAlone { get; set; }

        [Column(Name = "NR_SERIE_STANDALONE")]
        public string NumerSerieStandAlone { get; set; }

        [Column(Name = "NR_SERIE_ECF")]
        public string NumeroSerieEfc { get; set; }

        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? CodigoOrigemDados { get; set; }

        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public int? CodigoLancamentoOrigem { get; set; }

        [Column(Name = "CD_ORDEM_SERVICO")]
        public int? CodigoOrdemServico { get; set; }

        /// <summary>
        /// These two columns are plain strings. The mapping neither computes nor checks them
        /// against DataLancamento or the amounts, and stores them exactly as assigned.
        /// </summary>
        [Column(Name = "DS_MD5_DT_LANCAMENTO")]
        public string DescricaoMd5DataLancameto { get; set; }

        [Column(Name = "DS_MD5_VL_LANCAMENTO")]
        public string DescricaoMd5ValorLancamento { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }

        /// <summary>
        /// ValorDesconto is non-nullable, so a row inserted without a discount stores 0 here.
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "CD_CONVERSAO")]
        public int? CodigoConversao { get; set; }

        [Column(Name = "CD_CAIXA")]
        public int? CodigoCaixa { get; set; }

    }
}
