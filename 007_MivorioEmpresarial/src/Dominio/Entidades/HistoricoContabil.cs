/*
 * Binds TBL_CONTABIL_HISTORICO rows to objects through LINQ to SQL attributes, keyed by
 * cdHistorico, with a description and a set of bool flag columns. Only cdHistorico and dsHistorico
 * also carry the SearchColumn and Filter attributes, with widths of 10 and 90.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Dominio.Atributos;
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_CONTABIL_HISTORICO")]
    public class HistoricoContabil
    {
        /// <summary>
        /// The key is not marked IsDbGenerated, so on insert LINQ to SQL writes the cdHistorico
        /// value already set on the object instead of reading one back from the database.
        /// </summary>
        [Column(Name = "CD_HISTORICO", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int cdHistorico { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [Column(Name = "DS_HISTORICO")]
        [SearchColumn(Name = "Descrição", Width = 90)]
        [Filter(Name = "Descrição")]
        public string dsHistorico { get; set; }

        /// <summary>
        /// Every flag below is a plain bool, so a NULL in any of these columns makes LINQ to SQL
        /// throw when the row is read.
        /// </summary>
        [Column(Name = "X_COMPLEMENTO")]
        public bool xComplemento { get; set; }

        [Column(Name = "X_DOCUMENTO")]
        public bool xDocumento { get; set; }

        [Column(Name = "X_ENTIDADE")]
        public bool xEntidade { get; set; }

        [Column(Name = "X_PARCELA")]
        public bool xParcela { get; set; }

        [Column(Name = "X_CHEQUE")]
        public bool xCheque { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool xAtivo { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "X_USAR_OBSERVACOES_COMPLEMENTO")]
        public bool xUsarObservacoesComplemento { get; set; }

        [Column(Name = "X_REFERENTE")]
        public bool xReferente { get; set; }

        [Column(Name = "X_UTILIZAR_SEPARADOR_DADOS")]
        public bool xUtilizarSeparadorDados { get; set; }
    }
}
