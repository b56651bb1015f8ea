/*
 * Maps TBL_OBRAS rows for LinqToDB and holds data only, with audit users and dates next to the
 * project's codes and description.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_OBRAS")]
    public class Obra : TabelaBase
    {
        /// <summary>
        /// CD_OBRA is an identity column. The database numbers new rows, and the value is not sent
        /// on insert or update.
        /// </summary>
        [Column(Name = "CD_OBRA", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoObra { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int? CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int? CodigoUsuarioAt { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "NR_CD_OBRA")]
        public string CodigoNrObra { get; set; }

        [Column(Name = "NR_CD_ART")]
        public string CodigoNrArt { get; set; }

        /// <summary>
        /// The initialiser makes a new Obra store an empty string instead of NULL in DS_OBRA when
        /// no description is assigned.
        /// </summary>
        [Column(Name = "DS_OBRA")]
        public string DescricaoObra { get; set; } = string.Empty;

    }
}
