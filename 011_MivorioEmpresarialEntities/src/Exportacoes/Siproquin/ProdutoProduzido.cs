/*
 * Maps rows of TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO through LINQ to SQL attributes. Codigo is the
 * key taken from CD_ENTRADA, and the remaining attributed properties are material, item, type
 * codes and audit columns.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin
{
    [Table(Name = "TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO")]
    public class ProdutoProduzido : IEntidadeBase
    {
        /// <summary>
        /// Not marked IsDbGenerated, so LINQ to SQL sends whatever value Codigo holds on insert.
        /// </summary>
        [Column(Name = "CD_ENTRADA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "TIPO_PRODUZIDO")]
        public int TipoProduzido { get; set; }

        [Column(Name = "TIPO_CONSUMIDO")]
        public int TipoConsumido { get; set; }

        /// <summary>
        /// Has no Column attribute, so LINQ to SQL neither reads nor writes it. It only holds what
        /// code assigns in memory.
        /// </summary>
        public int Transformacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
