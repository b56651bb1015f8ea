/*
 * Maps TBL_MATERIAIS_NCM rows through LINQ to SQL attributes. Each row is an NCM entry with its
 * chapter, description, taxable unit and conversion factor, two rate numbers, two flags, and user
 * and date stamps. No column is marked IsPrimaryKey.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAIS_NCM")]
    public class MaterialNcm
    {
        [Column(Name = "CD_CAPITULO")]
        public int CodigoCapitulo { get; set; }

        /// <summary>
        /// Codigo reads CD_NCM as an int and NumeroNcm reads NR_NCM as a string, so an entry has
        /// two code fields of different types that this type does not tie together.
        /// </summary>
        [Column(Name = "CD_NCM")]
        public int Codigo { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        [Column(Name = "DS_ALIQUOTA")]
        public string DescricaoAliquota { get; set; }

        [Column(Name = "DS_NCM")]
        public string DescricaoNcm { get; set; }

        [Column(Name = "DS_UNIDADE_TRIBUTAVEL")]
        public string DescricaoUnidadeTributavel { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Both rate columns map to int and cannot hold fractions. DescricaoAliquota is a separate
        /// free-text string.
        /// </summary>
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF")]
        public int AliquotaTributosNf { get; set; }

        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_IMPORTACAO")]
        public int AliquotaTributosNfImportacao { get; set; }

        [Column(Name = "NR_NCM")]
        public string NumeroNcm { get; set; }

        [Column(Name = "VL_FATOR_CONVERSAO_UNIDADE_TRIBUTAVEL")]
        public decimal ValorFatorConversaoUnidadeTributavel { get; set; }

        [Column(Name = "X_NBS")]
        public bool Nbs { get; set; }

        [Column(Name = "X_SELO_IPI")]
        public bool SeloIpi { get; set; }
    }
}
