/*
 * Maps rows of TBL_CUSTOS_CENTRO_CUSTOS to CentroCustoDuplicar through LINQ to SQL attributes,
 * with one auto-property per column and no logic. No member carries IsPrimaryKey, and LINQ to SQL
 * only allows reads of an entity without a key, so an insert, update or delete through this
 * mapping raises an error.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.DuplicarRegistro.CentroCusto">centroCusto</see>.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "TBL_CUSTOS_CENTRO_CUSTOS")]
    public sealed class CentroCustoDuplicar
    {

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CENTRO_CUSTO")]
        public int cdCentroCusto { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_CENTRO_CUSTO")]
        public string dsCentroCusto { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_CLASSIFICACAO")]
        public string dsClassificacao { get; set; }

        /// <summary>
        /// Both dates are non-nullable DateTime. A NULL in either column stops the row from
        /// loading, and a new object left unset carries DateTime.MinValue into the insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        /// <summary>
        /// xTipo and xAtivo are plain bool, so a NULL in those columns also stops loading.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_TIPO")]
        public bool xTipo { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ATIVO")]
        public bool xAtivo { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_DESPESA_DRE")]
        public int nrDespesaDre { get; set; }
    }
}
