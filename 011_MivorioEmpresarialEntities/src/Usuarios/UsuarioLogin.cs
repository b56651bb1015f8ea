/*
 * Maps one login session row from TBL_USUARIOS_LOGIN, linking CodigoUsuario to login and logout
 * times and an application name.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Usuarios
{
    [Table(Name = "TBL_USUARIOS_LOGIN")]
    public class UsuarioLogin
    {
        #region Propriedades 

        /// <summary>
        /// This is a public field rather than a property; LINQ to SQL maps fields too, so it still
        /// serves as the key.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo;

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_SPID")]
        public int CodigoSpid { get; set; }

        [Column(Name = "DT_LOGIN")]
        public DateTime DataLogin { get; set; }

        [Column(Name = "DT_LOGOUT")]
        public DateTime? DataLogout { get; set; }

        [Column(Name = "DS_APLICATIVO")]
        public string NomeAplicacao { get; set; }

        #endregion 
    }
}
