using System;
using System.Data.Linq.Mapping;

using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    /// <summary>
    /// Links a document type, company and product to an accounting table.
    /// </summary>
    [Table(Name = "TBL_TIPO_DOCUMENTO_TABELA_CONTABIL_PRODUTO")]
	public class TabelaContabilProdutoTipoDocumento : IEntidadeBase
	{
		#region PROPRIEDADES

        /// <summary>
        /// Marked as primary key, so LINQ to SQL has an identity for this table and can
        /// submit updates or deletes through it.
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
		public int Codigo { get; set; }
		[Column(Name = "CD_TIPO_DOCUMENTO")]
		public int CodigoTipoDocumento { get; set; }
        [Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_PRODUTO")]
		public int CodigoProduto { get; set; }
        [Column(Name = "CD_TABELA_CONTABIL")]
		public int CodigoTabelaContabil { get; set; }
        [Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }
        [Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }

		#endregion
	}
}
