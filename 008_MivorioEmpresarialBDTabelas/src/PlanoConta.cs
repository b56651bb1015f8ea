/*
 * Maps one row of dbo.TBL_CONTABIL_PLANO_CONTAS, with the schema named in the Table attribute, and
 * has no logic of its own. The key CD_CONTA has no Skip flag, so an insert writes whatever
 * CodigoConta the caller sets.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Schema = "dbo", Name = "TBL_CONTABIL_PLANO_CONTAS")]
    public class PlanoConta : TabelaBase
    {
        #region Propiedades

        [Column(Name = "CD_CONTA", IsPrimaryKey = true)]
        public int CodigoConta { get; set; }

        /// <summary>
        /// NotNull and Nullable tell LinqToDB whether the column can hold NULL; they leave the
        /// property type unchanged.
        /// </summary>
        [Column(Name = "DS_CONTA"), NotNull]
        public string DescricaoConta { get; set; }

        [Column(Name = "DS_CLASSIFICACAO"), NotNull]
        public string DescricaoClassificacao { get; set; }

        [Column(Name = "CD_ENTIDADE"), Nullable]
        public Int32? CodigoEntidade { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "X_ATRIBUTO"), NotNull]
        public Int32? Atributo { get; set; }

        [Column(Name = "X_TIPO")]
        public int Tipo { get; set; }

        [Column(Name = "NR_CPFCNPJ"), Nullable]
        public string CpfCnpj { get; set; }

        [Column(Name = "DS_ABREVIACAO")]
        public string Abreviacao { get; set; }

        [Column(Name = "CD_CONTA_VINCULADA")]
        public Int32? CodigoContaVinculada { get; set; }

        [Column(Name = "NR_CONTA_VINCULADA_AGCO")]
        public Int32? NumeroContaVinculadaAgco { get; set; }

        [Column(Name = "NR_NIVEL")]
        public int NumeroNivel { get; set; }

        [Column(Name = "NR_DEPARTAMENTO_AGCO")]
        public Int32? NumeroDepartamentoAgco { get; set; }

        /// <summary>
        /// NumeroNatureza is a single Char column; a new object holds '\0' until set.
        /// </summary>
        [Column(Name = "NR_NATUREZA")]
        public Char NumeroNatureza { get; set; }

        /// <summary>
        /// Ativo and ContaImposto are plain bool columns and start false on a new object.
        /// </summary>
        [Column(Name = "X_ATIVO")]
        public Boolean Ativo { get; set; }

        [Column(Name = "X_CONTA_IMPOSTO")]
        public Boolean ContaImposto { get; set; }

        #endregion
    }
}
