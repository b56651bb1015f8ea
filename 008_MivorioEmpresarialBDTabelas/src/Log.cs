/*
 * Maps TBL_LOG to a linq2db entity in which each row records a user, a form, a table key and a
 * field. It also carries text for current and previous data, a timestamp, a login and a database
 * description.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_LOG")]
    public class Log
    {
        /// <summary>
        /// As an identity key, CD_LOG is generated by the database and left out of inserts;
        /// linq2db's InsertWithIdentity can return the generated value.
        /// </summary>
        [Column(Name = "CD_LOG", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoLog { get; set; }
        
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        
        [Column(Name = "CD_CHAVE_TABELA")]
        public int CodigoChaveTabela { get; set; }
        
        [Column(Name = "CD_FORMULARIO")]
        public int CodigoFormulario { get; set; }
        
        [Column(Name = "DS_FORMULARIO")]
        public string DescricaoFormulario { get; set; }

        [Column(Name = "DS_NOMEFORM")]
        public string DescricaoNomeform { get; set; }

        [Column(Name = "DT_LOG")]
        public DateTime DataLog { get; set; }

        [Column(Name = "DS_CAMPO")]
        public string DescricaoCampo { get; set; }

        /// <summary>
        /// Current and previous data are both plain strings, so any typed value must already be
        /// formatted as text before it is stored here.
        /// </summary>
        [Column(Name = "DS_DADOS_ATUAIS")]
        public string DescricaoDadosAtuais { get; set; }

        [Column(Name = "DS_DADOS_ANTERIORES")]
        public string DescricaoDadosAnteriores { get; set; }

        [Column(Name = "DS_TABELA")]
        public string DescricaoTabela { get; set; }
        
        /// <summary>
        /// This is the only nullable value-type column in the entity, so a row may leave it empty.
        /// </summary>
        [Column(Name = "CD_LOG_EMPRESARIAL")]
        public int? CodigoLogEmpresarial { get; set; }
        
        [Column(Name = "DS_LOGIN")]
        public string DescricaoLogin { get; set; }
        
        [Column(Name = "DS_DATABASE_LOG")]
        public string DescricaoDatabaseLog { get; set; }
    }
}
