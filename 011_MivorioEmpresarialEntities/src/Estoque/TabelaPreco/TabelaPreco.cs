/*
 * Maps TBL_TABELA_PRECOS through LINQ to SQL attributes as a price table with its description.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque.TabelaPreco
{
    [Table(Name = "TBL_TABELA_PRECOS")]
    public class TabelaPreco
    {
        /// <summary>
        /// Three columns are marked IsPrimaryKey, so Codigo, CodigoEmpresa and CodigoFilial
        /// together identify a row, and the same Codigo can appear under another company or branch.
        /// </summary>
        [Column(Name = "CD_TABELA_PRECO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA", IsPrimaryKey = true)]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL", IsPrimaryKey = true)]
        public int CodigoFilial { get; set; }

        [Column(Name = "DS_TABELA_PRECO")]
        public String DescricaoTabelaPreco { get; set; }

    }
}
