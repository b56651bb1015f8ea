using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Empresa
{
    /// <summary>
    /// Representa a tabela de configurações de imposto retido gerar conta a pagar.
    /// </summary>
    [Table(Name = "TBL_EMPRESAS_CONFIGURACAO_IMPOSTOS_RETIDOS_GERAR_CP")]
    public class ConfiguracoesImpostoRetido : IEntidadeBase
    {
        /// <summary>
        /// Obtém ou define o código da configuração.
        /// DB Type: INT NOT NULL IDENTITY(1, 1) PRIMARY KEY
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Obtém ou define o código do item.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        /// <summary>
        /// Obtém ou define o código da empresa.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Obtém ou define o código da entidade.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        /// <summary>
        /// Obtém ou define o código da carteira.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        /// <summary>
        /// Obtém ou define o código da forma de pagamento.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        /// <summary>
        /// Obtém ou define o tipo da retenção.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "NR_TIPO_IMPOSTO_RETIDO")]
        public int NumeroTipoImpostoRetido { get; set; }
        /// <summary>
        /// Obtém o código do imposto retido.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_IMPOSTO_RETIDO")]
        public int CodigoImpostoRetido { get; set; }
        /// <summary>
        /// Obtém ou define o código do usuário.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// Obtém ou define o código do usuário que atualizou.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        /// <summary>
        /// Obtém ou define o código da conta contábil para baixar a retenção.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_CONTA_CONTABIL_BAIXA")]
        public int CodigoContaContabilBaixa { get; set; }
        /// <summary>
        /// Obtém ou define a data do cadastro.
        /// DB Type: SMALLDATETIME NOT NULL 
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define a data da atualização.
        /// DB Type: SMALLDATETIME NOT NULL 
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
