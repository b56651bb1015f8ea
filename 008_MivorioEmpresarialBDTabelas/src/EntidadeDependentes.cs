/*
 * Maps TBL_ENTIDADES_DEPENDENTES rows, each linked to an entity by CD_ENTIDADE. Display attributes
 * supply labels for name, CPF and birth date.
 */
using LinqToDB.Mapping;
using System;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ENTIDADES_DEPENDENTES")]
    public class EntidadeDependentes
    {
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "DS_NOME")]
        [Display(Name = "Dependentes – Nome")]
        public string Nome { get; set; }
        [Column(Name = "NR_CPF")]
        [Display(Name = "Dependentes – CPF")]
        public string Cpf { get; set; }
        /// <summary>
        /// DateTime? lets a dependant with no birth date round-trip as NULL.
        /// </summary>
        [Column(Name = "DT_NASCIMENTO")]
        [Display(Name = "Dependentes – Dt.Nascimento")]
        public DateTime? DataNascimento { get; set; }
    }
}
