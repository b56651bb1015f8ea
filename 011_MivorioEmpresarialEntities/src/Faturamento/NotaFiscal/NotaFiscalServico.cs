/*
 * Maps rows of the TBL_NOTAS_FATURAMENTO_SERVICOS table to objects through LINQ to SQL attributes,
 * with one property per column, and marks the class as an IEntidadeBase.
 */
using System;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaFiscal
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "TBL_NOTAS_FATURAMENTO_SERVICOS")]
    public class NotaFiscalServico : IEntidadeBase
    {
        /// <summary>
        /// This property reads and writes the CD_LANCAMENTO column, so code filtering on that
        /// column must go through CodigoOrcamento.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_LANCAMENTO")]
        public int CodigoOrcamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_SERVICO")]
        public int CodigoServico { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_SERVICO")]
        public string DescricaoServico { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Nullable so that a NULL in CD_CME loads as null instead of failing to convert to int.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CME")]
        public int? CodigoCme { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
