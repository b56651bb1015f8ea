/*
 * Maps TBL_CATEGORIA_MATERIAL rows for LinqToDB. CodigoCategoriaPai lets categories form a tree,
 * and the remaining columns carry the e-commerce link fields.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_CATEGORIA_MATERIAL")]
    public class Categoria : TabelaBase
    {
        /// <summary>
        /// Skipped on insert, so the database has to supply the key value.
        /// </summary>
        [Column(Name = "CD_CATEGORIA", IsPrimaryKey = true, SkipOnInsert = true)]
        public int CodigoCategoria { get; set; }

        [Column(Name = "DS_CATEGORIA")]
        public string DescricaoCategoria { get; set; }

        /// <summary>
        /// Nullable, so a category can have no parent.
        /// </summary>
        [Column(Name = "CD_CATEGORIA_PAI")]
        public int? CodigoCategoriaPai { get; set; }

        [Column(Name = "DS_URL_ECOMMERCE")]
        public string DescricaoUrlEcommerce { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool Ativo { get; set; }

        [Column(Name = "X_INTEGRAR_ECOMMERCE")]
        public bool IntegrarEcommerce { get; set; }

        [Column(Name = "CD_CATEGORIA_ECOMMERCE")]
        public int? CodigoCategoriaEcommerce { get; set; }
    }
}
