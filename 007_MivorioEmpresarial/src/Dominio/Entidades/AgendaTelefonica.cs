/*
 * Maps rows of SEL_AGENDA_TELEFONICA for LINQ to SQL reads; each property is bound through its
 * Column attribute, so the column names, not the property names, must match the source.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "SEL_AGENDA_TELEFONICA")]
    public class AgendaTelefonica
    {
        /// <summary>
        /// No column is flagged IsPrimaryKey, so LINQ to SQL treats this type as read-only and
        /// rejects inserts, updates and deletes through a DataContext.
        /// </summary>
        [Column(Name = "CD_CONTATO")]
        public int CD_CONTATO { get; set; }

        /// <summary>
        /// Nullable, so rows without an entity still load; the other int and DateTime properties
        /// are not, and a NULL in their columns makes materialization throw.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int? cdEntidade { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [Column(Name = "DS_CONTATO")]
        public string dsContato { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "NR_DDD")]
        public string nrDdd { get; set; }

        [Column(Name = "NR_TELEFONE")]
        public string nrTelefone { get; set; }

        [Column(Name = "DS_ENDERECO")]
        public string dsEndereco { get; set; }

        [Column(Name = "DS_EMAIL")]
        public string dsEmail { get; set; }

        [Column(Name = "DS_ENTIDADE")]
        public string dsEntidade { get; set; }

        [Column(Name = "DS_LOGIN")]
        public string dsLogin { get; set; }

        [Column(Name = "DS_LOGINAT")]
        public string dsLoginat { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [Column(Name = "DS_TIPO")]
        public string DS_TIPO { get; set; }
    }
}
