/*
 * Maps TBL_CONTABIL_HISTORICO for LinqToDB. Each row holds a history text with the users and dates
 * of creation and update, and six boolean flags, from X_COMPLEMENTO to X_UTILIZAR_SEPARADOR_DADOS.
 * These flags line up one to one with the Utiliza properties of HistoricoComplementoDados.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TBL_CONTABIL_HISTORICO")]
    public class HistoricoContabil
    {
        /// <summary>
        /// This key has no IsIdentity, so the caller must set the code before an insert, and
        /// LinqToDB sends it exactly as given.
        /// </summary>
        [Column(Name = "CD_HISTORICO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "DS_HISTORICO")]
        public string Descricao { get; set; }
        /// <summary>
        /// Nullable, so an empty CD_HISTORICO_VINCULADO reads as null.
        /// </summary>
        [Column(Name = "CD_HISTORICO_VINCULADO")]
        public int? CodigoHistoricoVinculado { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "X_COMPLEMENTO")]
        public bool Complemento { get; set; }
        [Column(Name = "X_DOCUMENTO")]
        public bool Documento { get; set; }
        [Column(Name = "X_ENTIDADE")]
        public bool Entidade { get; set; }
        [Column(Name = "X_PARCELA")]
        public bool Parcela { get; set; }
        [Column(Name = "X_REFERENTE")]
        public bool Referente { get; set; }
        [Column(Name = "X_UTILIZAR_SEPARADOR_DADOS")]
        public bool SeparadorDados { get; set; }
    }
}
