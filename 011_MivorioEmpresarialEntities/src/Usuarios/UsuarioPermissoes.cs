/*
 * Maps per-user, per-form permission rows from TBL_USUARIOS_PERMISSOES. Codigo uses the same
 * CD_CODUSUARIO column name as the user key, CodigoFormulario selects the form, and bool flags
 * grant access, view, delete, change and insert.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Usuarios
{
    [Table(Name = "TBL_USUARIOS_PERMISSOES")]
    public class UsuarioPermissoes : IPermissoes
    {
        /// <summary>
        /// No column carries IsPrimaryKey, so LINQ to SQL can query these rows but will refuse
        /// inserts, updates and deletes through this mapping.
        /// </summary>
        [Column(Name = "CD_CODUSUARIO")]
        public int Codigo { get; set; }

        [Column(Name = "CD_FORMULARIO")]
        public int CodigoFormulario { get; set; }

        [Column(Name = "X_ACESSO")]
        public bool Acesso { get; set; }

        [Column(Name = "X_VISUALIZAR")]
        public bool Visualizar { get; set; }

        [Column(Name = "X_EXCLUIR")]
        public bool Excluir { get; set; }

        [Column(Name = "X_ALTERAR")]
        public bool Alterar { get; set; }

        [Column(Name = "X_INCLUIR")]
        public bool Incluir { get; set; }

        [Column(Name = "X_OCULTA_PESQUISA")]
        public bool OcultarPesquisa { get; set; }

        [Column(Name = "X_METODO")]
        public bool Metodo { get; set; }

        [Column(Name = "CD_CAMPO")]
        public int CodigoCampo { get; set; }

        [Column(Name = "X_HABILITA_CAMPOS")]
        public bool HabilitarCampos { get; set; }

        [Column(Name = "NR_DIAS_ALTERAR_DADOS")]
        public int DiasAlterarDados { get; set; }
    }
}
