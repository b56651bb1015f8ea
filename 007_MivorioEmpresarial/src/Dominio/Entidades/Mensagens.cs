/*
 * Maps TBL_MENSAGENS rows to objects through LINQ to SQL attributes on top of EntidadeBase. Each
 * row is keyed by cdMensagem and holds the message text, user codes and dates.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_MENSAGENS")]
    public class Mensagens : EntidadeBase
    {
        /// <summary>
        /// The key is not IsDbGenerated, so an insert writes the cdMensagem set on the object as
        /// given.
        /// </summary>
        [Column(Name = "CD_MENSAGEM", IsPrimaryKey = true)]
        public int cdMensagem { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [Column(Name = "DS_MENSAGEM")]
        public string dsMensagem { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
    }
}
