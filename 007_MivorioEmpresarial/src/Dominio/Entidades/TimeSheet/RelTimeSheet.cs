/*
 * Holds one result row that combines employee, manager, contract, client, entry, hour-type and
 * history data with expected, worked and difference hour spans. It has no Table attribute, so LINQ
 * to SQL does not treat it as a table entity; its Column attributes name the result column that
 * each property reads.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.TimeSheet
{
    public class RelTimeSheet
    {
        [Column(Name = "ID", IsPrimaryKey = true)]
        public int? id { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int? cdUsuario { get; set; }

        [Column(Name = "CD_FUNCIONARIO")]
        public int? cdFuncionario { get; set; }

        [Column(Name = "DS_FUNCIONARIO")]
        public string dsFuncionario { get; set; }

        [Column(Name = "CD_GERENTE")]
        public int? cdGerente { get; set; }

        [Column(Name = "DS_GERENTE")]
        public string dsGerente { get; set; }

        /// <summary>
        /// The three hour values are nullable TimeSpans, so a NULL comes back as null rather than
        /// as a zero span; callers that sum them must skip or default the nulls.
        /// </summary>
        [Column(Name = "HR_EXPEDIENTE")]
        public TimeSpan? hrExpediente { get; set; }

        [Column(Name = "HR_TRABALHADAS")]
        public TimeSpan? hrTrabalhadas { get; set; }

        [Column(Name = "HR_DIFERENCA")]
        public TimeSpan? hrDiferenca { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime? dtLancamento { get; set; }

        [Column(Name = "CD_CONTRATO")]
        public int? cdContrato { get; set; }

        [Column(Name = "NR_CONTRATO")]
        public string nrContrato { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int? cdCliente { get; set; }

        [Column(Name = "DS_CLIENTE")]
        public string dsCliente { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int? cdLancamento { get; set; }

        /// <summary>
        /// vlHoras, xEnviarComplemento and vlTotalHoras are the only non-nullable value types here,
        /// so a NULL in VL_HORAS, X_ENVIAR_COMPLEMENTO or VL_TOTAL_HORAS fails materialization.
        /// </summary>
        [Column(Name = "VL_HORAS")]
        public decimal vlHoras { get; set; }

        [Column(Name = "CD_HORAS")]
        public int? cdHoras { get; set; }

        [Column(Name = "DS_HORAS")]
        public string dsHoras { get; set; }

        [Column(Name = "CD_HISTORICO")]
        public int? cdHistorico { get; set; }

        [Column(Name = "DS_HISTORICO")]
        public string dsHistorico { get; set; }

        [Column(Name = "DS_HISTORICO_COMPLEMENTAR")]
        public string dsHistoricoComplementar { get; set; }

        [Column(Name = "X_ENVIAR_COMPLEMENTO")]
        public bool xEnviarComplemento { get; set; }

        [Column(Name = "CD_SERVICO")]
        public int? cdServico { get; set; }

        [Column(Name = "CD_DEPARTAMENTO")]
        public int? cdDepartamento { get; set; }

        [Column(Name = "VL_TOTAL_HORAS")]
        public decimal vlTotalHoras { get; set;}
    }
}
