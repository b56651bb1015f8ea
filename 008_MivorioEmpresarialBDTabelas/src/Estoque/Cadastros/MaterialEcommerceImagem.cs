/*
 * Maps TBL_MATERIAIS_ECOMMERCE_IMAGEM rows for LinqToDB. Each row holds one image URL for a
 * material, with a main-image flag and update and integration timestamps.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAIS_ECOMMERCE_IMAGEM")]
    public class MaterialEcommerceImagem
    {
        /// <summary>
        /// Left out of UPDATE statements so the key is not rewritten, but it is written on insert
        /// and has to be set by the caller.
        /// </summary>
        [Column(Name = "CD_IMAGEM", IsPrimaryKey = true, SkipOnUpdate = true)]
        public int CodigoImagem { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "X_PRINCIPAL")]
        public bool Principal { get; set; }

        [Column(Name = "DS_URL_IMAGEM")]
        public string DescricaoUrlImagem { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Nullable, unlike DataAtualizacao, so a row can lack this date.
        /// </summary>
        [Column(Name = "DT_INTEGRACAO_MERCOS_MOBILE")]
        public DateTime? DataIntegracaoMercosMobile { get; set; }
    }
}
