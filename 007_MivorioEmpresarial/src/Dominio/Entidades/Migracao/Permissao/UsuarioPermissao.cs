/*
 * Holds one user permission with plain properties and no mapping attributes: the ids of user,
 * branch and group, four access flags, audit user ids and dates, and the module and form enums.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.Migracao.Permissao
{
    /// <summary>
    /// Entidade TBL_USUARIOS_PERMISSOES_FILIAIS
    /// </summary>
    public class UsuarioPermissao
    {
        #region Propriedades

        public int Id { get; set; }
        public int? UsuarioId { get; set; }
        public int? FilialId { get; set; }
        /// <summary>
        /// User, branch and group ids are all nullable; nothing here requires any of them.
        /// </summary>
        public int? GrupoId { get; set; }
        public bool IsAcesso { get; set; }
        public bool IsIncluir { get; set; }
        public bool IsAlterar { get; set; }
        public bool IsExcluir { get; set; }
        public int? UsuarioCadastroId { get; set; }
        public int? UsuarioAtualizacaoId { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// Module and form are enums, so an unknown stored number still converts to the enum
        /// without error.
        /// </summary>
        public Enumerador.ModuloEnum Modulo { get; set; }
        public Enumerador.FormularioEnum Formulario { get; set; }

        #endregion Propriedades
    }
}
