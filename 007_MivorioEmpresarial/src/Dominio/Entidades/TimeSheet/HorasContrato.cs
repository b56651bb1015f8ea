/*
 * Maps rows of TBL_TIMESHEET_HORAS_CONTRATO onto EntidadeBase with key ID. The id and description
 * also carry SearchColumn and Filter attributes, and vlHoras a bare SearchColumn.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.TimeSheet
{
    [Table(Name = "TBL_TIMESHEET_HORAS_CONTRATO")]
    public class HorasContrato : EntidadeBase
    {
        [Column(Name = "ID", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int? id { get; set; }

        [Column(Name = "DS_DESCRICAO")]
        [SearchColumn(Name = "Descrição", Width = 90)]
        [Filter(Name = "Descrição")]
        public string dsDescricao { get; set; }

        [Column(Name = "VL_HORAS")]
        [SearchColumn]
        public decimal vlHoras { get; set; }

        /// <summary>
        /// An int here, while TimeSheet holds a bool for X_FATURAR_HORAS.
        /// </summary>
        [Column(Name = "NR_FATURAR_HORAS")]
        public int nrFaturarHoras { get; set; }
    }
}
