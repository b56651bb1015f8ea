/*
 * Maps TBL_LOTES_PADRAO_FILIAL_SUBGRUPO through LinqToDB, linking a subgroup, company and branch
 * to a lot code with audit users and dates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    [Table(Name = "TBL_LOTES_PADRAO_FILIAL_SUBGRUPO")]
    public class LotePadraoFilialSubgrupo
    {
        /// <summary>
        /// IsIdentity makes LinqToDB treat CD_CODIGO as database-generated and leave it out of
        /// inserts, so a value set here beforehand is not sent.
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoCodigo { get; set; }
        [Column(Name = "CD_SUBGRUPO")]
        public int CodigoSubgrupo { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_LOTE")]
        public int CodigoLote { get; set; }
        /// <summary>
        /// NotNull marks the four audit columns as non-nullable in the mapping, and no other column
        /// here carries it.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        [NotNull]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIO_AT")]
        [NotNull]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        [NotNull]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        [NotNull]
        public DateTime DataAtualizacao { get; set; }
    }
}
