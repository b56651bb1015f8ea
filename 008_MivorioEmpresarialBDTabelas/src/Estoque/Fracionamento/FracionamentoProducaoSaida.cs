/*
 * Maps TBL_FRACIONAMENTO_PRODUCAO_SAIDA item lines for a FracionamentoProducao header. The shape
 * matches the entry table except that it has no CD_ITEM_SAIDA column.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Fracionamento
{
    [Table(Name = "TBL_FRACIONAMENTO_PRODUCAO_SAIDA")]
    public class FracionamentoProducaoSaida : TabelaBase
    {
        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        /// <summary>
        /// Forms the composite primary key with CodigoItem, so item 1 of fractioning 5 and item 1
        /// of fractioning 6 are distinct rows.
        /// </summary>
        [Column(Name = "CD_FRACIONAMENTO", IsPrimaryKey = true)]
        public int CodigoFracionamento { get; set; }

        /// <summary>
        /// Identity outside the primary key, so the database generates it, but it is not used to
        /// locate rows on update or delete.
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Nullable, so a line need not name a lot.
        /// </summary>
        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; } = string.Empty;

        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; } = string.Empty;

        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        /// <summary>
        /// Total and unit cost are separate columns with no computed link between them in this
        /// class.
        /// </summary>
        [Column(Name = "VL_CUSTO_TOTAL")]
        public decimal ValorCustoTotal { get; set; }

        [Column(Name = "VL_CUSTO_UNITARIO")]
        public decimal ValorCustoUnitario { get; set; }
    }
}
