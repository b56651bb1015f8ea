/*
 * Maps, through LINQ to SQL attributes, the row that names a material's default lot at one branch
 * of one company, with the users who created and last changed it and when.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    /// <summary>
    /// Default lot of a material at a company branch (the caller supplies CD_CODIGO).
    /// </summary>
    [Table(Name = "TBL_LOTES_PADRAO_FILIAL_MATERIAL")]
    public class LotePadraoFilialMaterial
    {
        /// <summary>
        /// Only CD_CODIGO is the key, and it carries no database-generated flag, so a new row needs
        /// its code set before it is saved.
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_LOTE")]
        public int CodigoLote { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIO_AT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Both dates and both user codes are non-nullable, so every row is expected to hold all
        /// four.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
