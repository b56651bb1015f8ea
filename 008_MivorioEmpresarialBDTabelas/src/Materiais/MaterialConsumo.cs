/*
 * Maps TBL_ORDEM_PRODUCAO_CONSUMO through LinqToDB. Each row records a material consumed for a
 * produced item, with the apontada quantity, its total cost and the NR_QUANTIDADE_FT quantity. The
 * row also holds an optional storehouse and lot, the unit description and audit users and dates.
 * The class does not inherit TabelaBase.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    /// <summary>
    /// Ordem Produção Consumo
    /// </summary>
    [Table(Name = "TBL_ORDEM_PRODUCAO_CONSUMO")]
    public class MaterialConsumo
    {
        /// <summary>
        /// CD_ENTRADA and CD_ID form the key, so an entry code may have several consumption rows.
        /// </summary>
        [Column(Name ="CD_ENTRADA", IsPrimaryKey = true, PrimaryKeyOrder = 0)]
        public int CodigoLancamento { get; set; }
        /// <summary>
        /// PrimaryKeyOrder 1 places CD_ID second in the composite key, after CD_ENTRADA at order 0.
        /// </summary>
        [Column(Name ="CD_ID", IsPrimaryKey = true, PrimaryKeyOrder = 1)]
        public int Codigo { get; set; }
        [Column(Name ="CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name ="CD_ITEM")]
        public int CodigoItem { get; set; }
        /// <summary>
        /// CD_ITEM_PRODUZIDO is a column separate from CD_ITEM, and both are non-nullable ints.
        /// </summary>
        [Column(Name ="CD_ITEM_PRODUZIDO")]
        public int CodigoItemProduzido { get; set; }
        [Column(Name ="NR_QUANTIDADE_APONTADA")]
        public decimal NumeroQuantidadeApontada { get; set; }
        [Column(Name ="DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }
        [Column(Name ="CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name ="CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name ="DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name ="DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// Storehouse and lot are nullable, so a consumption row can exist without either one.
        /// </summary>
        [Column(Name ="CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }
        [Column(Name ="CD_LOTE")]
        public int? CodigoLote { get; set; }
        /// <summary>
        /// The total cost is stored as its own column; nothing in this class derives it from
        /// NR_QUANTIDADE_APONTADA.
        /// </summary>
        [Column(Name ="VL_CUSTO_TOTAL_QUANTIDADE_APONTADA")]
        public decimal ValorTotalQuantidadeApontada { get; set; }
        [Column(Name ="DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }
        /// <summary>
        /// This decimal is held beside NR_QUANTIDADE_APONTADA as a separate value, and no rule in
        /// this class keeps the two equal.
        /// </summary>
        [Column(Name ="NR_QUANTIDADE_FT")]
        public decimal NumeroQuantidadeFichaTecnica { get; set; }
    }
}
