/*
 * Maps TBL_ENTIDADES_CONTA_CONTABEIS through LINQ to SQL, keyed by CD_ID. Each row links a company
 * code and an entity code to two account codes, CLI and FOR. It also holds a boolean advance flag
 * for each side and the user and date columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_ENTIDADES_CONTA_CONTABEIS")]
    public class ContaContabilEntidade : IEntidadeBase
    {
        #region Propriedades

        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public Int32 CodigoEntidade { get; set; }

        /// <summary>
        /// Both account codes are non-nullable Int32, so a missing one is written as 0 rather than
        /// NULL.
        /// </summary>
        [Column(Name = "CD_CONTA_CTB_CLI")]
        public Int32 CodigoContaContabilCliente { get; set; }

        [Column(Name = "CD_CONTA_CTB_FOR")]
        public Int32 CodigoContaContabilFornecedor { get; set; }

        [Column(Name = "X_ADIANTAMENTO_CLIENTE")]
        public Boolean AdiantamentoCliente { get; set; }

        [Column(Name = "X_ADIANTAMENTO_FORNECEDOR")]
        public Boolean AdiantamentoFornecedor { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        #endregion
    }
}
