/*
 * Maps the per-user company access table. Each row pairs a user with a company, keyed on both
 * codes together, and carries the access flag and the company description.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa
{
    [Table(Name = "TBL_USUARIOS_ACESSOS_EMPRESAS")]
    public class UsuarioAcessoEmpresa
    {
        #region Atributos

        [Column("X_ACESSO")]
        public bool BoolAcesso { get; set; }

        [Column("CD_EMPRESA", IsPrimaryKey = true)]
        public int CodigoEmpresa { get; set; }

        [Column("CD_USUARIO", IsPrimaryKey = true)]
        public int CodigoUsuario { get; set; }

        [Column("DS_EMPRESA")]
        public string DescricaoEmpresa { get; set; } = string.Empty; 

        #endregion
    }
}
