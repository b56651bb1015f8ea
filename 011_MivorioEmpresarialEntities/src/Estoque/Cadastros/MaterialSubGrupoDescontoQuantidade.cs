/*
 * Maps TBL_MATERIAIS_SUBGRUPO_DESCONTO_QUANTIDADE through LINQ to SQL attributes. Each row, keyed
 * by CD_ID, ties a discount percentage to a subgroup together with a start quantity and an end
 * quantity.
 */
using System.Data.Linq.Mapping;
using System;

namespace Mivorio.Empresarial.Entities.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAIS_SUBGRUPO_DESCONTO_QUANTIDADE")]
    public class MaterialSubGrupoDescontoQuantidade
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name ="CD_SUBGRUPO")]
        public int CodigoSubGrupo { get; set; }

        [Column(Name ="CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name ="CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name ="DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name ="DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// NumeroQuantidadeInicial reads the column NR_QUANTIDADE. The mapping does not require it
        /// to be below NumeroQuantidadeFinal, and it does not stop ranges within one subgroup from
        /// overlapping.
        /// </summary>
        [Column(Name ="NR_QUANTIDADE")]
        public decimal NumeroQuantidadeInicial { get; set; }

        [Column(Name ="NR_QUANTIDADE_FINAL")]
        public decimal NumeroQuantidadeFinal { get; set; }

        [Column(Name ="PR_DESCONTO")]
        public decimal Desconto { get; set; }
    }
}
