/*
 * Maps each row of TBL_HISTORICO_ERROS onto a LogHistoricoErro object through LinqToDB attributes,
 * one property per column, with no behaviour of its own.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Logs
{
    [Table(Name = "TBL_HISTORICO_ERROS")]
    public class LogHistoricoErro
    {
        /// <summary>
        /// Marked as identity, so the database assigns CD_ERRO and LinqToDB leaves this column out
        /// of inserts; a value set here before inserting is not written.
        /// </summary>
        [Column(Name = "CD_ERRO", IsPrimaryKey = true, IsIdentity = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "DS_FORM")]
        public string DescricaoFormulario { get; set; }

        [Column(Name = "DS_ERRO")]
        public string DescricaoErro { get; set; }

        [Column(Name = "DS_ERRO_ADICIONAL")]
        public string DescricaoErroAdicional { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DS_APLICACAO")]
        public string Aplicacao { get; set; }

        [Column(Name = "DS_TERMINAL")]
        public string DescricaoTerminal { get; set; }
    }
}
