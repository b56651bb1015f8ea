using System;
using System.Data.Linq.Mapping;
// ReSharper disable MemberCanBePrivate.Global

namespace Mivorio.Empresarial.Entities.Entidades
{
    /// <summary>
    /// Representa a tabela de múltiplas classificações.
    /// </summary>
    [Table(Name = "TBL_ENTIDADES_CLASSIFICACAO_MULTIPLA")]
    public class MultiplasClassificacoes
    {
        /// <summary>
        /// Obtém ou define o código da múltipla classificação
        /// DB Type: INT PRIMARY KEY NOT NULL
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Obtém ou define o código do item da múltipla classificação
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        /// <summary>
        /// Obtém ou define o código do cliente(entidade cliente)
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoCliente { get; set; }
        /// <summary>
        /// Obtém ou define o código da classificação
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO")]
        public int CodigoClassificacao { get; set; }
        /// <summary>
        /// Obtém ou define a descrição da classificação
        /// DB Type: CHAR(50) NOT NULL
        /// </summary>
        [Column(Name = "DS_CLASSIFICACAO")]
        public string DescricaoClassificacao { get; set; }
        /// <summary>
        /// Obtém ou define o código do usuário(TBL_USUARIOS)
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// Obtém ou define o código do usuário de autalizacao.
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizacao { get; set; }
        /// <summary>
        /// Obtém ou define a data do cadastro.
        /// DB Type: SMALLDATETIME NOT NULL
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define a data da última atualizacão.
        /// DB Type: SMALLDATETIME NOT NULL
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
