/*
 * Maps rows of TBL_FINANCEIRO_SITUACAO_TITULO to SituacaoTituloDuplicar through LINQ to SQL
 * attributes, with one auto-property per column and no logic. No member is marked IsPrimaryKey, so
 * LINQ to SQL lets this class read the table but raises an error on insert, update or delete. The
 * class enforces no link between its fields, so any consistency among them rests on the data and
 * on whatever code sets these properties.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.DuplicarRegistro.SituacaoTitulo">situacaoTitulo</see>.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "TBL_FINANCEIRO_SITUACAO_TITULO")]
    public sealed class SituacaoTituloDuplicar
    {

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_SITUACAO_TITULO")]
        public int cdSituacaoTitulo { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        /// <summary>
        /// The four codes from here down are nullable. Each may be null independently of the others
        /// and of the flags and amounts below.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CENTRO_CUSTO_TAXA")]
        public int? cdCentroCustoTaxa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CONTA_CONTABIL_TAXA")]
        public int? cdContaContabilTaxa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CONTA_CORRENTE_TRANSFERENCIA")]
        public int? cdContaCorrenteTransferencia { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_HISTORICO_TAXA")]
        public int? cdHistoricoTaxa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_HISTORICO_TRANSFERENCIA")]
        public int? cdHistoricoTransferencia { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_SITUACAO_TITULO")]
        public string dsSituacaoTitulo { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_TIPO_SITUACAO")]
        public int nrTipoSituacao { get; set; }

        /// <summary>
        /// nrTipoTaxa and vlTaxa are non-nullable, so they always load a value, 0 included, even
        /// when the _TAXA codes above are null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_TIPO_TAXA")]
        public int nrTipoTaxa { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "VL_TAXA")]
        public decimal vlTaxa { get; set; }

        /// <summary>
        /// A true value here does not require cdContaCorrenteTransferencia or
        /// cdHistoricoTransferencia to be set; both can still be null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERAR_TRANSFERENCIA")]
        public bool xGerarTransferencia { get; set; }

    }
}
