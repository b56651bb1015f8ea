/*
 * Maps the per-user branch access table. The branch and user codes together form the key, giving
 * one row per user-branch pair, while the nullable company code stays outside the key.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa
{
    [Table("TBL_USUARIOS_ACESSOS_FILIAIS")]
    public class UsuarioAcessoFiliai
    {
        #region Atributos

        [Column("X_ACESSO")]
        public bool BoolAcesso { get; set; }

        [Column("CD_EMPRESA")]
        public int? CodigoEmpresa { get; set; }

        [Column("CD_FILIAL", IsPrimaryKey = true)]
        public int CodigoFilial { get; set; }

        [Column("CD_USUARIO", IsPrimaryKey = true)]
        public int CodigoUsuario { get; set; }

        [Column("DS_FILIAL")]
        public string DescricaoFilial { get; set; } = string.Empty;

        #endregion
    }
}
