using System;
using System.Data.Linq.Mapping;
// ReSharper disable MemberCanBePrivate.Global
namespace Mivorio.Empresarial.Entities.Entidades
{
    /// <summary>
    /// Representa a tabela de historico de alteração campos sensíveis.
    /// </summary>
    [Table(Name = "TBL_LGPD_TERCEIROS")]
    public class LgpdTerceiros
    {
        /// <summary>
        /// Obtém ou define o código do LGPD
        /// DB TYPE: INT IDENTITY NOT NULL
        /// </summary>
        [Column(Name = "CD_LGPD_TERCEIROS", IsPrimaryKey = true)]
        public int Codigo { get; set; }   
        /// <summary>
        /// Obtém ou define o código da entidade.
        /// DB TYPE: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        /// <summary>
        /// Obtém ou define o nome do campo.
        /// DB TYPE: VARCHAR(50) NOT NULL 
        /// </summary>
        [Column(Name = "DS_CAMPO")]
        public string Campo { get; set; }
        /// <summary>
        /// Obtém ou define o código do cpf do terceiro.
        /// DB TYPE: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_TERCEIRO")]
        public int CodigoTerceiro { get; set; }
        /// <summary>
        /// Obtém ou define o usuário que inseriu.
        /// DB TYPE: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// Obtém ou define o usuário que atualizou.
        /// DB TYPE: INT NOT NULL 
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        /// <summary>
        /// Obtém ou define a data do cadastro.
        /// DB TYPE: SMALLDATETIME NOT NULL
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define a data da atualização.
        /// DB TYPE: SMALLDATETIME NOT NULL
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
