/*
 * Maps one row of TBL_TECLAS_USUARIO to a user's keyboard assignments: an int per action such as
 * new, edit, delete, search, print, save, cancel, help, tab info, exit and search field. It
 * implements no interface and holds no logic. Nothing here stops two actions from having the same
 * value.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Usuarios
{
    [Table(Name = "TBL_TECLAS_USUARIO")]
    public class TeclasUsuario
    {
        /// <summary>
        /// Row key, separate from CodigoUsuario, so uniqueness per user is not enforced by this
        /// class.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Each Tecla property stores a raw int, and how the number is turned into a key is left to
        /// the code that reads it.
        /// </summary>
        [Column(Name = "CD_NOVO")]
        public int TeclaNovo { get; set; }

        [Column(Name = "CD_EDITAR")]
        public int TeclaEditar { get; set; }

        [Column(Name = "CD_EXCLUIR")]
        public int TeclaExcluir { get; set; }

        [Column(Name = "CD_PESQUISAR")]
        public int TeclaPesquisar { get; set; }

        [Column(Name = "CD_IMPRIMIR")]
        public int TeclaImprimir { get; set; }

        [Column(Name = "CD_SALVAR")]
        public int TeclaSalvar { get; set; }

        [Column(Name = "CD_CANCELAR")]
        public int TeclaCancelar { get; set; }

        [Column(Name = "CD_AJUDA")]
        public int TeclaAjuda { get; set; }

        [Column(Name = "CD_INFOTAB")]
        public int TeclaInfoTab { get; set; }

        [Column(Name = "CD_SAIR")]
        public int TeclaSair { get; set; }

        [Column(Name = "CD_CAMPO_PESQ")]
        public int TeclaCampoPesquisar { get; set; }
    }
}
