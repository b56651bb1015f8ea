/*
 * Maps each row of TBL_CONFIGURACOES_COMPRAS_PERMISSAO_GRUPOS, which records a group code and name
 * and an item code against a purchasing settings code, for one company and branch.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    /// <summary>
    /// da permissoes de grupo de configuracoes de compras
    /// </summary>
    [TableAttribute(Name = "TBL_CONFIGURACOES_COMPRAS_PERMISSAO_GRUPOS")]
    public class ConfiguracaoCompraPermissaoGrupo : TabelaBase
    {
        /// <summary>
        /// The database supplies this key, because SkipOnInsert omits the column from INSERT.
        /// </summary>
        [ColumnAttribute(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public Int32 Codigo { get; set; }

        [ColumnAttribute(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        [ColumnAttribute(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

        /// <summary>
        /// This is a plain integer column with no association attribute, so any link to a settings
        /// row has to be joined explicitly in queries.
        /// </summary>
        [ColumnAttribute(Name = "CD_COMPRAS_CONFIGURACAO")]
        public Int32 CodigoComprasConfiguracao { get; set; }

        [ColumnAttribute(Name = "DS_GRUPO")]
        public String DescricaoGrupo { get; set; }

        [ColumnAttribute(Name = "CD_GRUPO")]
        public Int32 CodigoGrupo { get; set; }

        [ColumnAttribute(Name = "CD_ITEM")]
        public Int32 CodigoItem { get; set; }
    }
}
