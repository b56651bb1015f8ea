using System;
using System.Data.Linq.Mapping;
namespace Mivorio.Empresarial.Entities.Entidades
{
    /// <summary>
    /// Representa a tabela de adiantamento de entidades.
    /// </summary>
    [Table(Name = "TBL_ENTIDADES_ADIANTAMENTOS")]
    public class EntidadeAdiantamento
    {
        /// <summary>
        /// Obtém ou define o codigo do adiantamento.
        /// DB Type: INT IDENTITY(1, 1) NOT NULL
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Obtém ou define o codigo do item do adiantamento.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public Int32? CodigoItem { get; set; }
        /// <summary>
        /// Obtém ou define o codigo da entidade(cliente/fornecedor/etc).
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        /// <summary>
        /// Obtém ou define o codigo da empresa á qual o lancamento pertence(para o caso de a entidade ser regional).
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; } 
        /// <summary>
        /// Obtém ou define o codigo da filial beneficiada.
        /// DB Type: INT NOT NULL  
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        /// <summary>
        /// Obtém ou define o valor permanente do adiantamento.
        /// DB Type: SMALLMONEY NULL
        /// </summary>
        [Column(Name = "VL_ENTRADA")]
        public decimal ValorEntrada { get; set; }
        /// <summary>
        /// Obtém ou define o valor de consumo futuro do adiantamento.
        /// DB Type: SMALLMONEY NOT NULL
        /// </summary>
        [Column(Name = "VL_SAIDA")]
        public decimal ValorSaida { get; set; }
        /// <summary>
        /// Obtém ou define a data do lançamento do adiantamento.
        /// DB Type: SMALLDATETIME NULL
        /// </summary>
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }
        /// <summary>
        /// Obtém ou define o código do lançamento de transferência
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_LCTO_TRANSFERENCIA")]
        public Int32? CodigoLancamentoTransferencia { get; set; }
        /// <summary>
        /// Obtém ou define a descrição referente ao adiantamento
        /// DB Type: VARCHAR(MAX) NULL
        /// </summary>
        [Column(Name = "DS_REFERENTE")]
        public string DescricaoReferente { get; set; }
        /// <summary>
        /// Obtém ou define o código da conta corrente de entrada.
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE_ENTRADA")]        
        public int CodigoContaCorrenteEntrada { get; set; }
        // <summary>
        // Obtém ou define o código do lançamento do contas a pagar - tambem usado como código de cp-adto.
        // DB Type: INT NULL
        // </summary>
        [Column(Name = "CD_LCTO_CP")]
        public Int32? CodigoLancamentoContaPagar { get; set; }
        /// <summary>
        /// Obtém ou define o numero da parcela.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "NR_PARCELA")]
        public Int32? NumeroParcela { get; set; }
        /// <summary>
        /// Obtém ou define se trata de um adiantamento de fornecedor
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_ADTO_FORNECEDOR")]
        public bool AdiantamentoFornecedor { get; set; }
        /// <summary>
        /// Obtém ou define se trata de um adiantamento de cliente.
        /// DB Type: BIT NOT NULL
        /// </summary>
        [Column(Name = "X_ADTO_CLIENTE")]
        public bool AdiantamentoCliente { get; set; }
        /// <summary>
        /// Obtém ou define o codigo do lancamento de conta a receber.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_LCTO_CR")]
        public Int32? CodigoLancamentoContaReceber { get; set; }
        /// <summary>
        /// Obtém ou define o codigo da conta corrente de saída.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE_SAIDA")]
        public Int32? CodigoContaCorrenteSaida { get; set; }
        /// <summary>
        /// Obtém ou define o codigo do PDV standalone.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_PDV_STANDALONE")]
        public Int32? CodigoPdvStandalone { get; set; }
        /// <summary>
        /// Obtém ou define o número da série do PDV STANDALONE.
        /// DB Type: CHAR(20) NULL
        /// </summary>
        [Column(Name = "NR_SERIE_STANDALONE")]
        public string NumeroSerieStandalone { get; set; }
        /// <summary>
        /// Obtém ou define a data do cadastro
        /// DB Type: DATETIME NOT NULL
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define o codigo do usuário de atualização.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public Int32? CodigoUsuarioAtualizacao { get; set; }
        /// <summary>
        /// Obtém ou define se trata-se de um funcionario.
        /// DB Type: BIT NULL
        /// </summary>
        [Column(Name = "X_ADTO_FUNCIONARIO")]
        public bool AdiantamentoFuncionario { get; set; }
    }
}
