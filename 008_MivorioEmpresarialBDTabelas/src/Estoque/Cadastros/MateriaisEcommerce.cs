/*
 * Maps TBL_MATERIAIS_ECOMMERCE to a linq2db entity holding a material's e-commerce listing data:
 * links, dimensions, weight, price, flags and user and date stamps. CD_CODIGO is both primary key
 * and identity, so the database assigns it on insert and linq2db matches rows by it on update.
 * Every column marked CanBeNull = false is a plain value type, so a property left unset is written
 * as 0, false or DateTime.MinValue rather than null. The nullable columns are the strings and the
 * int? and long? codes.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    /// <summary>
    /// <para>Representa a tabela TBL_MATERIAIS_ECOMMERCE</para>
    /// </summary>
    [Table(Name = "TBL_MATERIAIS_ECOMMERCE")]
    public class MateriaisEcommerce
    {

        /// <summary>
        /// <para>Indica que o campo CD_CODIGO é Identity.</para>
        /// <para>Indica que o campo CD_CODIGO é PrimaryKey.</para>
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoCodigo { get; set; }

        [Column(Name = "CD_MATERIAL", CanBeNull = false)]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Declared long? while the other codes are int, so this external id can exceed the int
        /// range, for example 3000000000.
        /// </summary>
        [Column(Name = "CD_MATERIAL_ECOMMERCE", CanBeNull = true)]
        public long? CodigoMaterialEcommerce { get; set; }

        [Column(Name = "DS_URL_ECOMMERCE", CanBeNull = true)]
        public string DescricaoUrlEcommerce { get; set; }

        [Column(Name = "DS_URL_YOUTUBE", CanBeNull = true)]
        public string DescricaoUrlYoutube { get; set; }

        [Column(Name = "DS_CAMINHO_ECOMMERCE", CanBeNull = true)]
        public string DescricaoCaminhoEcommerce { get; set; }

        /// <summary>
        /// The four flags in this group are required booleans; an instance that never sets them
        /// writes false.
        /// </summary>
        [Column(Name = "X_BLOQUEADO", CanBeNull = false)]
        public bool BoolBloqueado { get; set; }

        [Column(Name = "X_DESTAQUE", CanBeNull = false)]
        public bool BoolDestaque { get; set; }

        /// <summary>
        /// Height, width and depth are whole numbers, while VL_PESO below is decimal and keeps
        /// fractions.
        /// </summary>
        [Column(Name = "NR_ALTURA", CanBeNull = false)]
        public int NumeroAltura { get; set; }

        [Column(Name = "NR_LARGURA", CanBeNull = false)]
        public int NumeroLargura { get; set; }

        [Column(Name = "NR_PROFUNDIDADE", CanBeNull = false)]
        public int NumeroProfundidade { get; set; }

        [Column(Name = "DS_MPN", CanBeNull = true)]
        public string DescricaoMpn { get; set; }

        [Column(Name = "DS_SKU", CanBeNull = true)]
        public string DescricaoSku { get; set; }

        [Column(Name = "VL_PESO", CanBeNull = false)]
        public decimal ValorPeso { get; set; }

        [Column(Name = "X_REMOVIDO", CanBeNull = false)]
        public bool BoolRemovido { get; set; }

        [Column(Name = "X_USADO", CanBeNull = false)]
        public bool BoolUsado { get; set; }

        [Column(Name = "X_INTEGRAR_ECOMMERCE", CanBeNull = false)]
        public bool BoolIntegrarEcommerce { get; set; }

        /// <summary>
        /// Required price, so an unset value is stored as 0 rather than left empty;
        /// CD_PRECO_ECOMMERCE after it is nullable.
        /// </summary>
        [Column(Name = "VL_PRECO", CanBeNull = false)]
        public decimal ValorPreco { get; set; }

        [Column(Name = "CD_PRECO_ECOMMERCE", CanBeNull = true)]
        public int? CodigoPrecoEcommerce { get; set; }

        /// <summary>
        /// Both dates are required and nothing in this class fills them, so an instance inserted
        /// without setting them stores the default DateTime.
        /// </summary>
        [Column(Name = "DT_CADASTRO", CanBeNull = false)]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO", CanBeNull = false)]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Both user codes are required ints, so an unset one is written as 0.
        /// </summary>
        [Column(Name = "CD_USUARIO", CanBeNull = false)]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT", CanBeNull = false)]
        public int CodigoUsuarioAt { get; set; }

        [Column(Name = "CD_ESTOQUE_ECOMMERCE", CanBeNull = true)]
        public int? CodigoEstoqueEcommerce { get; set; }

        [Column(Name = "DS_DESCRICAO_ECOMMERCE", CanBeNull = true)]
        public string DescricaoDescricaoEcommerce { get; set; }

        [Column(Name = "CD_TABELA_PRECO", CanBeNull = true)]
        public int? CodigoTabelaPreco { get; set; }

    }
}
