/*
 * Maps rows of TBL_TIMESHEET, one time entry each, with LINQ to SQL attributes on EntidadeBase. It
 * ties company, branch, employee, date and contract to start, end and total times, a history,
 * complement texts, flags and an optional variable service. Nearly every column is nullable; only
 * the hours value and the two flags are not.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.TimeSheet
{
    [Table(Name = "TBL_TIMESHEET")]
    public class TimeSheet : EntidadeBase
    {
        #region Propriedades
        /// <summary>
        /// The key is nullable, so an instance can exist with no key value.
        /// </summary>
        [Column(Name = "ID", IsPrimaryKey = true)]
        public int? id { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int? cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int? cdFilial { get; set; }

        [Column(Name = "CD_FUNCIONARIO")]
        public int? cdFuncionario { get; set; }

        [Column(Name = "DATA")]
        public DateTime? data { get; set; }

        [Column(Name = "CD_CONTRATO")]
        public int? cdContrato { get; set; }

        [Column(Name = "ID_CONTRATO_DETALHAMENTO_HORAS")]
        public int? idContratoDetalhamentoHoras { get; set; }

        /// <summary>
        /// Non-nullable decimal, so a missing value reads as 0.
        /// </summary>
        [Column(Name = "VL_CONTRATO_DETALHAMENTO_HORAS")]
        public decimal vlContratoDetalhamentoHoras { get; set; }

        [Column(Name = "HR_INICIO")]
        public TimeSpan? hrInicio { get; set; }

        [Column(Name = "HR_FIM")]
        public TimeSpan? hrFim { get; set; }

        /// <summary>
        /// Total hours is its own column; nothing in this class derives it from hrInicio and hrFim,
        /// e.g. 08:00 to 10:30 needs 02:30 set explicitly to match.
        /// </summary>
        [Column(Name = "VL_TOTAL_HORAS")]
        public TimeSpan? vlTotalHoras { get; set; }

        [Column(Name = "ID_HISTORICO")]
        public int? idHistorico { get; set; }

        /// <summary>
        /// History text is stored beside its id, so the two can differ if only one is updated.
        /// </summary>
        [Column(Name = "DS_HISTORICO")]
        public string dsHistorico { get; set; }

        [Column(Name = "DS_COMPLEMENTAR")]
        public string dsComplementar { get; set; }

        /// <summary>
        /// DS_COMPLEMENTO is a separate column from DS_COMPLEMENTAR above.
        /// </summary>
        [Column(Name = "DS_COMPLEMENTO")]
        public string dsComplemento { get; set; }

        [Column(Name = "X_ENVIAR_COMPLEMENTO")]
        public bool xEnviarComplemento { get; set; }

        [Column(Name = "X_FATURAR_HORAS")]
        public bool xFaturarHoras { get; set; }

        [Column(Name = "CD_SERVICO_VARIAVEL")]
        public int? cdServicoVariavel { get; set; }

        /// <summary>
        /// Employee name is stored beside cdFuncionario, so a later rename is not reflected in
        /// existing rows by this class.
        /// </summary>
        [Column(Name = "DS_FUNCIONARIO")]
        public string dsFuncionario { get; set; }
        #endregion
    }
}
