/*
 * Maps a row of TBL_ENTIDADES_CLASSIFICACAO for linq2db: a classification with its description and
 * a set of boolean flags stored in X_ columns.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ENTIDADES_CLASSIFICACAO")]
    public class EntidadeClassificacao : TabelaBase
    {
        /// <summary>
        /// Primary key without SkipOnInsert, so the caller must assign it before inserting.
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "NR_TIPO_CLASSFICACAO")]
        public int NumeroClassificacao { get; set; }

        [Column(Name = "X_CONTRIBUINTE")]
        public bool Contribuinte { get; set; }

        [Column(Name = "DS_CLASSIFICACAO")]
        public string Classificacao { get; set; }

        /// <summary>
        /// The only nullable flag in this class, so NULL in X_GRADE_TRIBUTARIA stays distinct from
        /// false, while the other flags are plain bool.
        /// </summary>
        [Column(Name = "X_GRADE_TRIBUTARIA")]
        public bool? UsaGradeTributaria { get; set; }

        [Column(Name = "X_CALCULAR_FCP")]
        public bool CalcularFcp { get; set; }

        [Column(Name = "X_CALCULAR_FCP_ST")]
        public bool CalcularFcpSt { get; set; }
        [Column(Name = "X_GERA_GRUPO_DESTINATARIO_NFCE")]
        public bool GerarGrupoDestinatario { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "X_GERAR_GRUPO_DIFAL_NFE")]
        public bool GerarGrupoDifalNfe { get; set; }
    }
}
