/*
 * Search row for timesheet period closings, with each property mapped to a column through a LINQ
 * to SQL Column attribute. Four of the properties also carry Filter and SearchColumn labels. Every
 * property except dsPeriodo and xPeriodo is nullable, so it can stay unset.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.TimeSheet
{
    public sealed class FechamentoPeriodoPesquisa
    {
        [Column(Name = "TBL_TIMESHEET_FECHAMENTO_PERIODO.ID", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int? id { get; set; }
        
        /// <summary>
        /// cdEmpresa, cdFilial and xPeriodo have only a Column mapping, with no Filter or
        /// SearchColumn label.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int? cdEmpresa { get; set; }
        
        [Column(Name = "CD_FILIAL")]
        public int? cdFilial { get; set; }
        
        /// <summary>
        /// The Format string dd/MM/yyyy puts the day before the month.
        /// </summary>
        [Column(Name = "DT_INICIO")]
        [SearchColumn(Name = "Data Início", Width = 30, Format = "dd/MM/yyyy")]
        [Filter(Name = "Data Início")]
        public DateTime? dtInicio { get; set; }
        
        [Column(Name = "DT_FIM")]
        [SearchColumn(Name = "Data Fim", Width = 30, Format = "dd/MM/yyyy")]
        [Filter(Name = "Data Fim")]
        public DateTime? dtFim { get; set; }
        
        [Column(Name = "DS_PERIODO")]
        [Filter(Name = "Período")]
        [SearchColumn(Name = "Período", Width = 30)]
        public string dsPeriodo { get; set; }

        [Column(Name = "X_PERIODO")]
        public bool xPeriodo { get; set; }
    }
}
