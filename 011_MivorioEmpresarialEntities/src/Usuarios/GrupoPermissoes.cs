/*
 * Maps rows of TBL_USUARIOS_GRUPO_PERMISSOES, each combining a group, a form and a field with one
 * bool per allowed action, plus a day limit. No column is marked IsPrimaryKey here.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Usuarios
{
    [Table(Name = "TBL_USUARIOS_GRUPO_PERMISSOES")]
    public class GrupoPermissoes : IPermissoes
    {
        /// <summary>
        /// Codigo holds the group code (CD_GRUPO), so many rows can share one Codigo.
        /// </summary>
        [Column(Name = "CD_GRUPO")]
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

        /// <summary>
        /// Plain int with no range enforced here; 0 or a negative value is stored as given.
        /// </summary>
        [Column(Name = "NR_DIAS_ALTERAR_DADOS")]
        public int DiasAlterarDados { get; set; }
    }
}
