using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Entidades
{
    /// <summary>
    /// Representa a tabela de endereços de entrega de entidades.
    /// </summary>
    [Table(Name = "TBL_ENTIDADES_ENDERECO_ENTREGA")]
    public class EnderecoEntrega : IEntidadeBase
    {
        /// <summary>
        /// Obtém ou define o código do cadastro do endereço de entrega da entidade.
        /// DB Type: INT NOT NULL IDENTITY(1, 1) PRIMARY KEY
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int CodigoID { get; set; }

        /// <summary>
        /// Obtém ou define o código do item.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        /// <summary>
        /// Obtém ou define o código da entidade.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        /// <summary>
        /// Obtém ou define o código da cidade de entrega.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_CIDADE_ENTREGA")]
        public int CodigoCidade { get; set; }
        /// <summary>
        /// Obtém ou define o endereço de entrega.
        /// DB Type: VARCHAR(30) NULL 
        /// </summary>
        [Column(Name = "DS_ENDERECO_ENTREGA")]
        public string DescricaoEndereco { get; set; }
        /// <summary>
        /// Obtém ou define o bairro de entrega.
        /// DB Type: VARCHAR(30) NULL 
        /// </summary>
        [Column(Name = "DS_BAIRRO_ENTREGA")]
        public string DescricaoBairro { get; set; }
        /// <summary>
        /// Obtém ou define a letra de entrega.
        /// DB Type: VARCHAR(10) NULL 
        /// </summary>
        [Column(Name = "DS_LETRA_ENTREGA")]
        public string DescricaoLetra { get; set; }
        /// <summary>
        /// Obtém ou define o CEP de entrega.
        /// DB Type: VARCHAR(20) NULL 
        /// </summary>
        [Column(Name = "NR_CEP_ENTREGA")]
        public string NumeroCep { get; set; }
        /// <summary>
        /// Obtém ou define o caixa postal de entrega.
        /// DB Type: VARCHAR(10) NULL 
        /// </summary>
        [Column(Name = "NR_CAIXAPOSTAL_ENTREGA")]
        public string NumeroCaixaPostal { get; set; }
        /// <summary>
        /// Obtém ou define o numero de entrega.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "NR_NUMERO_ENTREGA")]
        public int Numero { get; set; }
        /// <summary>
        /// Obtém ou define o código do complemento de entrega.
        /// DB Type: VARCHAR(30) NULL 
        /// </summary>
        [Column(Name = "DS_COMPLEMENTO_ENTREGA")]
        public string DescricaoComplemento { get; set; }
        /// <summary>
        /// Obtém ou define o CPF/CNPJ de entrega.
        /// DB Type: VARCHAR(30) NULL 
        /// </summary>
        [Column(Name = "NR_CPFCNPJ")]
        public string NumeroCPFCNPJ { get; set; }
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
        /// Obtém ou define a data do cadastro.
        /// DB Type: DATETIME NOT NULL 
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define a data da última atualização.
        /// DB Type: DATETIME NOT NULL 
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
