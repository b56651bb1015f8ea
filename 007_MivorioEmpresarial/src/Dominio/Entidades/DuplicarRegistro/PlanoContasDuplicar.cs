/*
 * Maps rows of TBL_CONTABIL_PLANO_CONTAS to PlanoContasDuplicar through LINQ to SQL attributes,
 * with one auto-property per column and no logic. No member is marked IsPrimaryKey, so LINQ to SQL
 * lets this class read the table but raises an error on insert, update or delete.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.DuplicarRegistro.PlanoContas">planoContas</see>.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "TBL_CONTABIL_PLANO_CONTAS")]
    public sealed class PlanoContasDuplicar
    {
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CONTA")]
        public int cdConta { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_CONTA")]
        public string dsConta { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_CLASSIFICACAO")]
        public string dsClassificacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_ABREVIACAO")]
        public string dsAbreviacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_NIVEL")]
        public int nrNivel { get; set; }

        /// <summary>
        /// NR_CPFCNPJ and NR_NATUREZA map to string despite the NR prefix. Their text passes
        /// through unchanged, leading zeros included, and null stands for a NULL column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_CPFCNPJ")]
        public string nrCpfcnpj { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_NATUREZA")]
        public string nrNatureza { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_TIPO")]
        public bool xTipo { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ATIVO")]
        public bool xAtivo { get; set; }

        /// <summary>
        /// Unlike the bool X_ columns, X_ATRIBUTO maps to a nullable int, so it carries a number or
        /// null rather than a true/false flag.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ATRIBUTO")]
        public int? xAtributo { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_ENTIDADE")]
        public int? cdEntidade { get; set; }

        /// <summary>
        /// Nullable, so a NULL in this column loads as null instead of failing the row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CONTA_VINCULADA")]
        public int? cdContaVinculada { get; set; }
    }
}
