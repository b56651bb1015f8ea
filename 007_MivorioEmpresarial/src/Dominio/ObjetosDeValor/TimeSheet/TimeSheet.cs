/*
 * Timesheet entry whose properties all map to columns through LINQ to SQL Column attributes, with
 * the project's Filter and SearchColumn attributes on most of them. Besides its own fields, it
 * draws on employee, contract client, history and hours-contract columns, with cdServico mapped to
 * ID_CONTRATO_DETALHAMENTO_HORAS.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using Mivorio.Empresarial.Dominio.Entidades;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.TimeSheet
{
    public sealed class TimeSheet
    {
        /// <summary>
        /// The ten SearchColumn widths in this class add up to 100.
        /// </summary>
        [Filter(Name = "Código")]
        [SearchColumn(Name = "Código", Width = 5)]
        [Column(Name = "TBL_TIMESHEET.ID", IsPrimaryKey = true)]
        public int id { get; set; }
        [Filter(Name = "Cód. Func")]
        [SearchColumn(Name = "Cód. Func", Width = 5)]
        [Column(Name = "CD_FUNCIONARIO")]
        public int cdFuncionario { get; set; }
        /// <summary>
        /// dsFuncionario and dsCliente both map to a DS_ENTIDADE column and are told apart only by
        /// the TBL_ENTIDADES and TBL_ENTIDADE_CONTRATO qualifiers; without those qualifiers both
        /// would map to the same bare name.
        /// </summary>
        [Filter(Name = "Funcionário")]
        [SearchColumn(Name = "Funcionário", Width = 23)]
        [Column(Name = "TBL_ENTIDADES.DS_ENTIDADE")]
        public string dsFuncionario { get; set; }
        [Filter(Name = "Cód. Contrato")]
        [SearchColumn(Name = "Cód. Contrato", Width = 5)]
        [Column(Name = "TBL_TIMESHEET.CD_CONTRATO")]
        public int cdContrato { get; set; }
        [Filter(Name = "Cód. Cliente")]
        [SearchColumn(Name = "Cód. Cliente", Width = 5)]
        [Column(Name = "TBL_CONTRATOS_GESTAO.CD_ENTIDADE")]
        public int cdCliente { get; set; }
        [Filter(Name = "Cliente")]
        [SearchColumn(Name = "Cliente", Width = 23)]
        [Column(Name = "TBL_ENTIDADE_CONTRATO.DS_ENTIDADE")]
        public string dsCliente { get; set; }
        /// <summary>
        /// dd/MM/yyyy is the .NET custom pattern for a two-digit day and month followed by a
        /// four-digit year.
        /// </summary>
        [Filter(Name = "Data")]
        [SearchColumn(Name = "Data", Width = 5, Format = "dd/MM/yyyy")]
        [Column(Name = "DATA")]
        public DateTime data { get; set; }
        [Filter(Name = "Cód. Histórico")]
        [SearchColumn(Name = "Cód. Histórico", Width = 5)]
        [Column(Name = "ID_HISTORICO")]
        public int idHistorico { get; set; }
        [Filter(Name = "Histórico")]
        [SearchColumn(Name = "Histórico", Width = 19)]
        [Column(Name = "DS_HISTORICO")]
        public string dsHistorico { get; set; }
        /// <summary>
        /// vlTotalHoras has SearchColumn but no Filter; read as a .NET TimeSpan format, c is the
        /// invariant constant form, so 26 hours 30 minutes shows as 1.02:30:00.
        /// </summary>
        [SearchColumn(Name = "Total Horas", Width = 5, Format = "c")]
        [Column(Name = "VL_TOTAL_HORAS")]
        public TimeSpan vlTotalHoras { get; set; }
        /// <summary>
        /// This property and the two after it have Filter and Column but no SearchColumn.
        /// </summary>
        [Filter(Name = "Cód. Serviço")]
        [Column(Name = "ID_CONTRATO_DETALHAMENTO_HORAS")]
        public int cdServico { get; set; }
        [Filter(Name = "Serviço")]
        [Column(Name = "TBL_TIMESHEET_HORAS_CONTRATO.DS_DESCRICAO")]
        public string dsServico { get; set; }
        [Filter(Name = "Complemento")]
        [Column(Name = "TBL_TIMESHEET.DS_COMPLEMENTO")]
        public string dsComplemento { get; set; }
    }
}
