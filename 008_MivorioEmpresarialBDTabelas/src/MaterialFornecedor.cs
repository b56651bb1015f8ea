/*
 * Maps TBL_MATERIAIS_FORNECEDOR rows for LinqToDB, linking a material and item to a supplier
 * together with that supplier's own code and product name. It holds data only.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_MATERIAIS_FORNECEDOR")]
    public class MaterialFornecedor : TabelaBase
    {
        /// <summary>
        /// As an identity column, CD_ID is generated by the database and left out of inserts and
        /// updates. LinqToDB's identity-returning insert can be used to obtain the new value.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoFornecedor { get; set; }

        [Column(Name = "CD_MATERIAL_FORNECEDOR")]
        public string CodigoMaterialFornecedor { get; set; }

        [Column(Name = "CD_UNIDADE_CONVERSAO")]
        public int? CodigoUnidadeConversao { get; set; }

        [Column(Name = "CD_CME")]
        public int? CodigoCme { get; set; }

        [Column(Name = "DS_NOME_PRODUTO_FORNECEDOR")]
        public string DescricaoNomeProdutoFornecedor { get; set; }

        [Column(Name = "X_UTILIZA_CODIGO_PRODUTO")]
        public bool UtilizaCodigoProduto { get; set; }

    }
}
