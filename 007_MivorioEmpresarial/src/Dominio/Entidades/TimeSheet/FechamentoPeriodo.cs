/*
 * Maps a row of TBL_TIMESHEET_FECHAMENTO_PERIODO through LINQ to SQL as an EntidadeBase, with
 * start and end dates that may each be null.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.TimeSheet
{
    [Table(Name = "TBL_TIMESHEET_FECHAMENTO_PERIODO")]
    public class FechamentoPeriodo : EntidadeBase
    {
        /// <summary>
        /// The code, the two dates and xPeriodo carry SearchColumn attributes; only the first three
        /// also carry Filter, so xPeriodo gets a SearchColumn but no Filter.
        /// </summary>
        [Column(Name = "ID", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int? id { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int? cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int? cdFilial { get; set; }

        /// <summary>
        /// The format pattern gives a two-digit day, a two-digit month and a four-digit year,
        /// separated by slashes.
        /// </summary>
        [Column(Name = "DT_INICIO")]
        [SearchColumn(Name="Data Início", Width = 20, Format= "dd/MM/yyyy")]
        [Filter(Name="Data Início")]
        public DateTime? dtInicio { get; set; }

        [Column(Name = "DT_FIM")]
        [SearchColumn(Name = "Data Fim", Width = 60, Format = "dd/MM/yyyy")]
        [Filter(Name = "Data Fim")]
        public DateTime? dtFim { get; set; }

        [Column(Name = "X_PERIODO")]
        [SearchColumn(Name = "Período", Width = 10)]
        public bool xPeriodo { get; set; }
    }
}
