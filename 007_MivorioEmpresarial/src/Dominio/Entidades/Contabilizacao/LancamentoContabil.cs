/*
 * Maps each row of TBL_CONTABIL_LANCAMENTOS_CTB to a LancamentoContabil through LINQ to SQL
 * attributes, with one auto-property per column and no logic of its own. The property types decide
 * which columns may be NULL. A NULL in a column bound to int, DateTime, decimal or bool stops the
 * row from loading.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.Contabilizacao
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.LancamentoContabil.LancamentoContabil">lancamentoContabil</see>.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "TBL_CONTABIL_LANCAMENTOS_CTB")]
    public sealed class LancamentoContabil
    {

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_LANCAMENTO")]
        public int cdLancamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_ORIGEM")]
        public int cdOrigem { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_PARCELA")]
        public int nrParcela { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_ITEM_PARCELA")]
        public int cdItemParcela { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CONTA_DEBITO")]
        public int? cdContaDebito { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CONTA_CREDITO")]
        public int? cdContaCredito { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_HISTORICO")]
        public int? cdHistorico { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_LANCAMENTO")]
        public DateTime dtLancamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_COMPLEMENTO")]
        public string dsComplemento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_REFERENTE")]
        public string dsReferente { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_DOCUMENTO")]
        public string nrDocumento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "VL_LANCAMENTO")]
        public decimal vlLancamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIO")]
        public int? cdUsuario { get; set; }

        /// <summary>
        /// Unlike cdUsuario, this one is not nullable, so a NULL in this column stops loading and
        /// an unset value is written as 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        /// <summary>
        /// The only member marked as primary key, so LINQ to SQL identifies rows by it alone and
        /// uses it to target updates and deletes. It is not database-generated, so each new object
        /// needs a unique value set before insert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_ID", IsPrimaryKey = true)]
        public int cdId { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_ENTIDADE")]
        public int? cdEntidade { get; set; }

        /// <summary>
        /// Holds three states: true, false, or null for a NULL column. A test such as
        /// xContabilizacaoManual == true yields false when the value is null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_CONTABILIZACAO_MANUAL")]
        public Nullable<Boolean> xContabilizacaoManual { get; set; }
    }
}
