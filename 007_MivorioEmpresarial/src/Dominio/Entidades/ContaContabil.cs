/*
 * Maps rows of TBL_CONTABIL_PLANO_CONTAS to objects through LINQ to SQL attributes, with each
 * property bound to the column named in its Column attribute. No member is marked as a version
 * column, so under the default UpdateCheck every mapped column is compared with its loaded value
 * when an update is submitted.
 */
using System;
using Mivorio.Empresarial.Dominio.Atributos;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_CONTABIL_PLANO_CONTAS")]
    public class ContaContabil
    {
        /// <summary>
        /// This is the row identity used for change tracking. IsDbGenerated is not set, so an
        /// insert sends the property's own value, which is 0 on a new object.
        /// </summary>
        [Column(Name = "CD_CONTA", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int cdConta { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [Column(Name = "CD_USUARIO")]		
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]		
        public int cdUsuarioat { get; set; }

        [Column(Name = "DS_CONTA")]		
        [SearchColumn(Name = "Descrição", Width = 90)]
        [Filter(Name = "Descrição")]
        public string dsConta { get; set; }

        [Column(Name = "DS_CLASSIFICACAO")]		
        public string dsClassificacao { get; set; }

        [Column(Name = "DS_ABREVIACAO")]		
        public string dsAbreviacao { get; set; }

        [Column(Name = "DT_CADASTRO")]		
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]		
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "NR_NIVEL")]		
        public int nrNivel { get; set; }

        [Column(Name = "NR_CPFCNPJ")]		
        public string nrCpfcnpj { get; set; }

        [Column(Name = "NR_NATUREZA")]		
        public string nrNatureza { get; set; }

        [Column(Name = "X_TIPO")]		
        public bool xTipo { get; set; }

        [Column(Name = "X_ATIVO")]		
        public bool xAtivo { get; set; }

        /// <summary>
        /// The three int? members load a NULL column as null. The non-nullable ints make LINQ to
        /// SQL throw during materialization if their column holds NULL.
        /// </summary>
        [Column(Name = "X_ATRIBUTO")]		
        public int? xAtributo { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int? cdEntidade { get; set; }

        [Column(Name = "CD_CONTA_VINCULADA")]
        public int? cdContaVinculada { get; set; }
    }
}
