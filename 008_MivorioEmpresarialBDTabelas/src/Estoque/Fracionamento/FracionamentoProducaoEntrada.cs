/*
 * Maps TBL_FRACIONAMENTO_PRODUCAO_ENTRADA rows, each an item line with material, quantity and cost
 * for a FracionamentoProducao header. The primary key is the pair CD_FRACIONAMENTO and CD_ITEM,
 * and CD_ID is a separate identity column.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Fracionamento
{
    [Table(Name = "TBL_FRACIONAMENTO_PRODUCAO_ENTRADA")]
    public class FracionamentoProducaoEntrada : TabelaBase
    {
        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        /// <summary>
        /// Forms the composite primary key with CodigoItem, so each item number appears once per
        /// fractioning.
        /// </summary>
        [Column(Name = "CD_FRACIONAMENTO", IsPrimaryKey = true)]
        public int CodigoFracionamento { get; set; }

        /// <summary>
        /// Identity but not part of the primary key, so LinqToDB treats it as generated, while
        /// updates and deletes match on the composite key.
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Only the entry side has this optional item reference; the exit table has no matching
        /// column.
        /// </summary>
        [Column(Name = "CD_ITEM_SAIDA")]
        public int? CodigoItemSaida { get; set; }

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
        /// Total and unit cost are stored independently. For example, quantity 4 at a unit cost of
        /// 2.50 totals 10.00 only if the caller sets both values that way.
        /// </summary>
        [Column(Name = "VL_CUSTO_TOTAL")]
        public decimal ValorCustoTotal { get; set; }

        [Column(Name = "VL_CUSTO_UNITARIO")]
        public decimal ValorCustoUnitario { get; set; }
    }
}
