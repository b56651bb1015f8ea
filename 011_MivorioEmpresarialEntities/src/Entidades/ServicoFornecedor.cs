using System;
using System.Data.Linq.Mapping;
// ReSharper disable InconsistentNaming

namespace Mivorio.Empresarial.Entities.Entidades
{
    /// <summary>
    /// Representa a tabela de TBL_SERVICO_FORNECEDOR.
    /// </summary>
    [Table(Name = "TBL_SERVICO_FORNECEDOR")]
    public class ServicoFornecedor : IEntidadeBase
    {
        /// <summary>
        /// Obtém ou define o código identificador. 
        /// DB Type: INT PRIMARY KEY NOT NULL
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Obtém ou define o código de item da grade. 
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public Int32? CodigoItem { get; set; }
        /// <summary>
        /// Obtém ou define o código de serviço. 
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_SERVICO")]
        public Int32? CodigoServico { get; set; }
        /// <summary>
        /// Obtém ou define o código de fornecedor. 
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_FORNECEDOR")]
        public Int32? CodigoFornecedor { get; set; }
        /// <summary>
        /// Obtém ou define a descrição do serviço. 
        /// DB Type: CHAR(40) NULL
        /// </summary>
        [Column(Name = "DS_SERVICO")]
        public string DescricaoServico { get; set; }
        /// <summary>
        /// Obtém ou define a descrição do fornecedor. 
        /// DB Type: CHAR(40) NULL
        /// </summary>
        [Column(Name = "DS_FORNECEDOR")]
        public string DescricaoFornecedor { get; set; }
        /// <summary>
        /// Obtém ou define o código de serviço do fornecedor. 
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_SERVICO_FORNECEDOR")]
        public Int32? CodigoServicoFornecedor { get; set; }
        /// <summary>
        /// Obtém ou define o código de usuário (TBL_USUARIOS). 
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        /// <summary>
        /// Obtém ou define o código do usuário de atualização (TBL_USUARIOS).
        /// DB Type: INT NOT NULL
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        /// <summary>
        /// Obtém ou define a data de cadastro. 
        /// DB Type: SMALLDATETIME NOT NULL
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Obtém ou define a data de atualização. 
        /// DB Type: SMALLDATETIME NOT NULL
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// Obtém ou define o código de natureza (TBL_ENTIDADES_CME)
        /// DB Type: INT NULL
        /// </summary>
        [Column(Name = "CD_CME")]
        public Int32? CodigoNatureza { get; set; }
    }
}
