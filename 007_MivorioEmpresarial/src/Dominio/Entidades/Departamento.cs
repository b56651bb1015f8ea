/*
 * Maps rows of SEL_DEPARTAMENTOS to Departamento objects for LINQ to SQL. The code and description
 * carry SearchColumn and Filter attributes, and the remaining columns record users, logins and
 * dates.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Dominio.Atributos;
using System.Data.Linq;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "SEL_DEPARTAMENTOS")]
    public class Departamento
    {
        [Column(Name = "CD_DEPARTAMENTO", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int cdDepartamento { get; set; }

        /// <summary>
        /// The user codes are nullable here, so a NULL loads as null. The two dates are not
        /// nullable, so a NULL date column makes materialization throw.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int? cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int? cdUsuarioat { get; set; }

        [Column(Name = "DS_DEPARTAMENTO")]
        [SearchColumn(Name = "Descrição", Width = 90)]
        [Filter(Name = "Descrição")]
        public string dsDepartamento { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "DS_LOGIN")]
        public string dsLogin { get; set; }

        [Column(Name = "DS_LOGINAT")]
        public string dsLoginat { get; set; }
    }
}
