/*
 * Maps TBL_ENTIDADES_FUNCIONARIOS_SALARIOS to a LINQ to DB class derived from TabelaBase and keyed
 * by CD_ID. A row holds employment, salary, document and bank data for an entity. CD_ENTIDADE is
 * not part of the key, so the mapping itself allows several rows per entity, told apart by CD_ID
 * and numbered by CD_ITEM. Display attributes give labels only to the properties that carry one.
 */
using LinqToDB.Mapping;
using System;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ENTIDADES_FUNCIONARIOS_SALARIOS")]
    public class EntidadeFuncionariosSalarios : TabelaBase
    {
        /// <summary>
        /// Primary key that LINQ to DB uses to target updates and deletes. CD_ITEM and CD_ENTIDADE
        /// are ordinary columns and take no part in locating the row.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "CD_FUNCAO")]
        public int CodigoFuncao { get; set; }
        [Column(Name = "CD_DEPARTAMENTO")]
        public int CodigoDepartamento { get; set; }
        /// <summary>
        /// Admission, dismissal and change dates are DateTime?. An employee with no dismissal
        /// therefore stores NULL in DT_DEMISSAO rather than a placeholder date.
        /// </summary>
        [Column(Name = "DT_ADMISSAO")]
        [Display(Name = "Funcionário - Dt.Admissão")]
        public DateTime? DataAdmissao { get; set; }
        [Column(Name = "DT_DEMISSAO")]
        [Display(Name = "Funcionário – Dt.Demissão")]
        public DateTime? DataDemissao { get; set; }
        /// <summary>
        /// Salary is a non-nullable decimal, unlike CargaHoraria further down. A new instance
        /// carries 0 until it is set, and that 0 is what gets written.
        /// </summary>
        [Column(Name = "VL_SALARIO")]
        [Display(Name = "Funcionário – Salário")]
        public decimal ValorSalario { get; set; }
        [Column(Name = "DT_ALTERACAO")]
        public DateTime? DataAlteracao { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacoes { get; set; }
        [Column(Name = "DS_FORMACAO_ACADEMICA")]
        [Display(Name = "Funcionário – Formação Acadêmica")]
        public string FormacaoAcademica { get; set; }
        [Column(Name = "DS_ORGAOPROFISSIONAL")]
        public string OrgaoProfissional { get; set; }
        [Column(Name = "DS_REGISTRONACIONAL")]
        public string RegistroNacional { get; set; }
        [Column(Name = "DS_TITULO_ELEITOR")]
        [Display(Name = "Funcionário - Titulo Eleitoral")]
        public string TituloEleitor { get; set; }
        [Column(Name = "DS_FATOR_RH")]
        [Display(Name = "Funcionário – Fator RH")]
        public string FatorRh { get; set; }
        [Column(Name = "DS_TIPO_SANGUINEO")]
        [Display(Name = "Funcionário – Tipo Sanguíneo")]
        public string TipoSanguineo { get; set; }
        /// <summary>
        /// PIS, CTPS, voter title, zone and section are all strings. Leading zeros and any
        /// punctuation are kept as entered.
        /// </summary>
        [Column(Name = "DS_PIS")]
        [Display(Name = "Funcionário - Número do PIS")]
        public string Pis { get; set; }
        [Column(Name = "DS_BANCO_PIS")]
        public string BancoPis { get; set; }
        [Column(Name = "DS_ZONA_ELEITORAL")]
        [Display(Name = "Funcionário – Zona")]
        public string ZonaEleitoral { get; set; }
        [Column(Name = "DS_SESSAO_ELEITORAL")]
        [Display(Name = "Funcionário – Seção")]
        public string SessaoEleitoral { get; set; }
        [Column(Name = "DS_CTPS")]
        [Display(Name = "Funcionário – CTPS")]
        public string Ctps { get; set; }
        [Column(Name = "DS_SERIE")]
        public string Serie { get; set; }
        /// <summary>
        /// CD_ESTADO, CD_BACEN and NR_TIPO_CONTA are int?. An absent code stays NULL instead of
        /// becoming 0.
        /// </summary>
        [Column(Name = "CD_ESTADO")]
        public int? Estado { get; set; }
        /// <summary>
        /// decimal? allows fractional hours, for example 44.5, or no value at all.
        /// </summary>
        [Column(Name = "NR_CARGA_HORARIA")]
        [Display(Name = "Funcionário – Carga Horária")]
        public decimal? CargaHoraria { get; set; }
        [Column(Name = "CD_BACEN")]
        public int? Bacen { get; set; }
        [Column(Name = "NR_AGENCIA")]
        [Display(Name = "Funcionário – Agência")]
        public string Agenda { get; set; }
        [Column(Name = "NR_CONTA_CORRENTE")]
        [Display(Name = "Funcionário – Conta")]
        public string ContaCorrente { get; set; }
        [Column(Name = "NR_TIPO_CONTA")]
        public int? TipoConta { get; set; }
    }
}
