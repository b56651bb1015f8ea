/*
 * Maps TBL_LOG rows through LINQ to SQL attributes. Each row ties cdUsuario, cdFormulario and
 * cdChaveTabela to a dsCampo, holds dsDadosAtuais and dsDadosAnteriores as text, and is stamped
 * with dtLog.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.SqlTypes;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_LOG")]
    public class Log
    {
        /// <summary>
        /// cdLog is the key but is not IsDbGenerated, so an insert through LINQ to SQL sends the
        /// cdLog value already on the object.
        /// </summary>
        [Column(Name = "CD_LOG", IsPrimaryKey = true)]
        public int cdLog { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_CHAVE_TABELA")]
        public int cdChaveTabela { get; set; }

        [Column(Name = "CD_FORMULARIO")]
        public int cdFormulario { get; set; }

        [Column(Name = "DS_FORMULARIO")]
        public string dsFormulario { get; set; }

        [Column(Name = "DS_NOMEFORM")]
        public string dsNomeform { get; set; }

        [Column(Name = "DT_LOG")]
        public DateTime dtLog { get; set; }

        [Column(Name = "DS_CAMPO")]
        public string dsCampo { get; set; }

        [Column(Name = "DS_DADOS_ATUAIS")]
        public string dsDadosAtuais { get; set; }

        [Column(Name = "DS_DADOS_ANTERIORES")]
        public string dsDadosAnteriores { get; set; }

        [Column(Name = "DS_TABELA")]
        public string dsTabela { get; set; }

        /// <summary>
        /// This is the only nullable code in the class; every other int column must hold a value in
        /// each row read.
        /// </summary>
        [Column(Name = "CD_LOG_EMPRESARIAL")]
        public int? cdLogEmpresarial { get; set; }

        [Column(Name = "DS_LOGIN")]
        public string dsLogin { get; set; }

        [Column(Name = "DS_DATABASE_LOG")]
        public string dsDatabaseLog { get; set; }
    }
}
