/*
 * Contract hours-detail row mapped to TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS, with an int id as
 * its primary key, a description and a decimal hourly value.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using Mivorio.Empresarial.Dominio.Entidades;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.TimeSheet
{
    public sealed class ContratoDetalhamentoHoras
    {
        [Filter(Name = "Código")]
        [SearchColumn(Name = "Código", Width = 10)]
        [Column(Name = "TBL_TIMESHEET_CONTRATO_DETALHAMENTO_HORAS.ID", IsPrimaryKey = true)]
        public int id { get; set; }
        [Filter(Name = "Horas Contrato")]
        [SearchColumn(Name = "Horas Contrato", Width = 90)]
        [Column(Name = "DS_DESCRICAO")]
        public string dsDescricao { get; set; }
        /// <summary>
        /// vlHora has a bare SearchColumn with no Name or Width, while the two named columns have
        /// widths that add up to 100 (10 + 90).
        /// </summary>
        [SearchColumn]
        [Column(Name = "VL_HORA")]
        public decimal vlHora { get; set; }
    }
}
