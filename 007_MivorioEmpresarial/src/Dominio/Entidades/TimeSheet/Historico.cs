/*
 * Maps a row of TBL_TIMESHEET_HISTORICO through LINQ to SQL as an EntidadeBase, pairing a code
 * with a description and two flags.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.TimeSheet
{
    [Table(Name = "TBL_TIMESHEET_HISTORICO")]
    public class Historico : EntidadeBase
    {
        [Column(Name = "ID", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int? id { get; set; }

        [Column(Name = "DS_DESCRICAO")]
        [SearchColumn(Name = "Descrição", Width = 90)]
        [Filter(Name = "Descrição")]
        public string dsDescricao { get; set; }

        [Column(Name = "X_ESTRANGEIRO")]
        public bool xEstrangeiro { get; set; }

        /// <summary>
        /// SearchColumn here is applied without Name or Width, unlike on id and dsDescricao;
        /// xEstrangeiro has no search attribute at all.
        /// </summary>
        [Column(Name = "X_OBRIGA_DESCRICAO_COMPLEMENTAR")]
        [SearchColumn]
        public bool xObrigaDescricaoComplementar { get; set; }
    }
}
