/*
 * Maps TBL_DCE_ITENS rows to DceItens for LinqToDB, one row per item with its material, quantity,
 * unit and total values. CD_LANCAMENTO is the same column name that Dce uses as its key, but no
 * association between the two classes is declared.
 */
using System;
using LinqToDB;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.DCe
{
    [Table(Name = "TBL_DCE_ITENS")]
    public class DceItens
    {
        #region CAMPOS 
        /// <summary>
        /// CodigoLancamento and CodigoItem together form the key, so key-based updates and deletes
        /// need both set.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int CodigoLancamento { get; set; }
        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }
        /// <summary>
        /// Stored as given; nothing in the class derives it from Quantidade and ValorUnitario.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime? DataAtualizacao { get; set; }
        #endregion
    }
}
