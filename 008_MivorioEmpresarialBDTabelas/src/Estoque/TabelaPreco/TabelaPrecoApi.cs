/*
 * Maps TBL_TABELA_PRECOS_API for LinqToDB. Each row pairs a local CD_TABELA_PRECO for a company
 * and branch with a long API identifier, an exclusion flag and an integration date.
 */
using System;

using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco
{
    [Table(Name = "TBL_TABELA_PRECOS_API")]
    public class TabelaPrecoApi
    {
        #region Propriedades
        /// <summary>
        /// The int key is left out of inserts by SkipOnInsert, so the database assigns it.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public int CodigoTabelaPreco { get; set; }

        /// <summary>
        /// The API identifier is a long, while the local CD_TABELA_PRECO it sits beside is an int.
        /// </summary>
        [Column(Name = "CD_TABELA_PRECO_API")]
        public long CodigoTabelaPrecoApi { get; set; }

        [Column(Name = "X_EXCLUIDO")]
        public bool Excluido { get; set; }

        [Column(Name = "DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }
        #endregion
    }
}
