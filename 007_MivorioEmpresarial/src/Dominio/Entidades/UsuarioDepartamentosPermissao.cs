/*
 * Maps one row of TBL_USUARIOS_DEPARTAMENTOS_PERMISSOES through LINQ to SQL, linking a
 * CD_CODUSUARIO value to a department code.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_USUARIOS_DEPARTAMENTOS_PERMISSOES")]
    public class UsuarioDepartamentosPermissao
    {
        [Column(Name = "CD_CODUSUARIO")]
        public Int32 cdCodusuario { get; set; }

        [Column(Name = "CD_ITEM")]
        public Int32 cdItem { get; set; }

        [Column(Name = "CD_DEPARTAMENTO")]
        public Int32 cdDepartamento { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 cdUsuarioat { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        /// <summary>
        /// The key is CD_ID alone, so the mapping does not stop two rows from sharing the same
        /// cdCodusuario and cdDepartamento; every column is non-nullable and fails materialization
        /// on NULL.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }
    }
}
