/*
 * Maps purchase quotations in TBL_COMPRAS_COTACAO, keyed by CD_COTACAO, per company, branch and
 * supplier with a status code. The class implements IEntidadeBase alongside other entities that
 * share the same audit columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Compras
{
    [Table(Name = "TBL_COMPRAS_COTACAO")]
    public class Cotacao : IEntidadeBase
    {
        [Column(Name = "CD_COTACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoFornecedor { get; set; }

        [Column(Name = "CD_STATUS")]
        public int CodigoStatus { get; set; }

        #region Campos_Controle_Compartilhado

        /// <summary>
        /// This region groups the user and date audit columns that carry the same names across the
        /// other entities here.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        #endregion
    }
}
