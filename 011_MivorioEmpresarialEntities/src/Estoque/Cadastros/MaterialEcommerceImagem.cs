/*
 * Maps TBL_MATERIAIS_ECOMMERCE_IMAGEM through LINQ to SQL attributes. Each row, keyed by
 * CD_IMAGEM, links an image URL and a type number to a material through CodigoMaterial and has a
 * Principal flag.
 */
using System.Data.Linq.Mapping;
using System;

namespace Mivorio.Empresarial.Entities.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAIS_ECOMMERCE_IMAGEM")]
    public class MaterialEcommerceImagem
    {
        [Column(Name = "CD_IMAGEM", IsPrimaryKey = true)]
        public int CodigoImagem { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Nullable, so an image row can exist without an e-commerce image code.
        /// </summary>
        [Column(Name = "CD_IMAGEM_ECOMMERCE")]
        public int? CodigoImagemEcommerce { get; set; }

        [Column(Name = "X_PRINCIPAL")]
        public bool Principal { get; set; }

        [Column(Name = "DS_URL_IMAGEM")]
        public string DescricaoUrlImagem { get; set; }

        [Column(Name = "NR_TIPO_IMAGEM")]
        public int NumeroTipoImagem { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Unlike DataAtualizacao, this integration date is nullable, so a row may have none.
        /// </summary>
        [Column(Name = "DT_INTEGRACAO_MERCOS_MOBILE")]
        public DateTime? DataIntegracaoMercosMobile { get; set; }
    }
}
