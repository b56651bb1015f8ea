using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Entidades
{
    /// <summary>
    /// Representa a tabela de faturamento de cotas do viajante.
    /// </summary>
    [Table(Name = "TBL_NOTAS_FATURAMENTO_COTA_VIAJANTE")]
    public class FaturamentoCotaViajante
    {
        /// <summary>
        /// Obtém ou define o codigo do faturamento de cotas do viajante.
        /// DB Type: INT IDENTITY(1, 1) NOT NULL
        /// </summary>
        [Column(Name = "CD_COTA", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Obtém ou define o codigo do lançamento.
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        /// <summary>
        /// Obtém ou define o codigo da entidade.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        /// <summary>
        /// Obtém ou define a data da última venda.
        /// DB Type: SMALLDATETIME NULL
        /// </summary>
        [Column(Name = "DT_ULTIMA_VENDA")]
        public DateTime? DataUltimaVenda { get; set; }
        /// <summary>
        /// Obtém ou define o valor do saldo.
        /// DB Type: SMALLMONEY NOT NULL 
        /// </summary>
        [Column(Name = "VL_SALDO_COTA")]
        public decimal ValorSaldo { get; set; }
        /// <summary>
        /// Obtém ou define o nome do viajante.
        /// DB Type: VARCHAR NULL
        /// </summary>
        [Column(Name = "DS_NOME_VIAJANTE")]
        public string NomeViajante { get; set; }
        /// <summary>
        /// Obtém ou define a data do cadastro
        /// DB Type: DATETIME NULL
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime? DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define a data da atualizção
        /// DB Type: DATETIME NULL  
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime? DataAtualizacao { get; set; }
        /// <summary>
        /// Obtém ou define o codigo do usuario
        /// DB Type: INT NULL   
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int? CodigoUsuario { get; set; }
        /// <summary>
        /// Obtém ou define o codigo do usuário de atualizacao
        /// DB Type: INT NULL 
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int? CodigoUsuarioAtualizacao { get; set; }
        /// <summary>
        /// Obtém ou define a quantidade da cota do viajante
        /// DB Type: INT NULL 
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }
    }
}
