using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Entidades
{
    /// <summary>
    /// Representa a tabela de configurações inscrição do produtor.
    /// </summary>
    [Table(Name = "[TBL_CLIENTES_INSCRICOES_PRODUTOR]")]
    public class ClienteInscricaoProdutor: IEntidadeBase
    {
        /// <summary>
        /// Obtém ou define o código do cadastro da inscrição do produtor.
        /// DB Type: INT NOT NULL IDENTITY(1, 1) PRIMARY KEY
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int CodigoId { get; set; }
        /// <summary>
        /// Obtém ou define o código da cidade.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column (Name = "CD_CIDADE")]
        public int CodigoCidade { get; set; }
        /// <summary>
        /// Obtém ou define o código da entidade.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column (Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        /// <summary>
        /// Obtém ou define o código do item.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column (Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        /// <summary>
        /// Obtém ou define o código do usuário.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column (Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// Obtém ou define o código do usuário que atualizou.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column (Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        /// <summary>
        /// Obtém ou define o bairro.
        /// DB Type: VARCHAR(20) NULL 
        /// </summary>
        [Column (Name = "DS_BAIRRO")]
        public string Bairro { get; set; }
        /// <summary>
        /// Obtém ou define o código do cep.
        /// DB Type: VARCHAR(9) NULL 
        /// </summary>
        [Column (Name = "DS_CEP")]
        public string Cep { get; set; }
        /// <summary>
        /// Obtém ou define o título.
        /// DB Type: VARCHAR(50) NOT NULL 
        /// </summary>
        [Column (Name = "DS_DESCRICAO")]
        public string Descricao { get; set; }
        /// <summary>
        /// Obtém ou define o endereço.
        /// DB Type: VARCHAR(60) NULL 
        /// </summary>
        [Column (Name = "DS_ENDERECO")]
        public string Endereco { get; set; }
        /// <summary>
        /// Obtém ou define o código da inscrição do produtor.
        /// DB Type: VARCHAR(20) NULL 
        /// </summary>
        [Column (Name = "DS_INSCRICAOPRODUTOR")]
        public string Inscricaoprodutor { get; set; }
        /// <summary>
        /// Obtém ou define a data da atualização.
        /// DB Type: DATETIME NOT NULL 
        /// </summary>
        [Column (Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// Obtém ou define a data do cadastro.
        /// DB Type: DATETIME NOT NULL 
        /// </summary>
        [Column (Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define o número.
        /// DB Type: INT NOT NULL 
        /// </summary>
        [Column (Name = "NR_NUMERO")]
        public int Numera { get; set; }
    }
}
