/*
 * Maps one row of the TBL_MATERIAIS_CME_EMPRESA table through LINQ to SQL attributes, binding each
 * property to the column named in its Column attribute; the class holds data only and has no
 * behaviour.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "TBL_MATERIAIS_CME_EMPRESA")]
    public class MateriaisCmeEmpresa
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// These two codes are nullable, so a row may leave either column empty, unlike the other
        /// integer keys.
        /// </summary>
        [Column(Name = "CD_CME_DUF")]
        public int? CodigoCmeDuf { get; set; }

        [Column(Name = "CD_CME_FUF")]
        public int? CodigoCmeFuf { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
