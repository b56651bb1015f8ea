/*
 * Maps TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO through LinqToDB and inherits TabelaBase. Each row
 * holds one produced item under an entry code, with its requested and produced quantities and its
 * total and unit consumption costs. It also carries item height and width, an optional lot and
 * storehouse, and a note.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    /// <summary>
    /// Ordem Produção Produto Produzido
    /// </summary>
    [Table(Name = "TBL_ORDEM_PRODUCAO_PRODUTO_PRODUZIDO")]
    public class OrdemProducaoProdutoProduzido : TabelaBase
    {
        [Column(Name = "CD_ENTRADA")]
        public int CodigoEntrada { get; set; }
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        /// <summary>
        /// Lot and storehouse, CD_ALMOXARIFADO below, are nullable, so a produced item can be
        /// stored without either one.
        /// </summary>
        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }
        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }
        [Column(Name = "NR_QUANTIDADE_PRODUZIDA")]
        public decimal QuantidadeProduzida { get; set; }
        /// <summary>
        /// The total and unit consumption costs are stored separately; nothing in this class
        /// derives one from the other or from the produced quantity.
        /// </summary>
        [Column(Name = "VL_TOTAL_CUSTO_CONSUMO")]
        public decimal TotalCustoConsumo { get; set; }
        /// <summary>
        /// CD_ID alone is the key and has no IsIdentity, so CD_ENTRADA is not part of it, unlike
        /// the composite key of MaterialConsumo.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey =  true)]
        public int Codigo { get; set; }
        [Column(Name = "VL_UNITARIO_CUSTO_CONSUMO")]
        public decimal ValorUnitarioCustoConsumo { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "NR_QUANTIDADE_SOLICITADA")]
        public decimal QuantidadeSolicitada { get; set; }
        [Column(Name = "NR_ALTURA_ITEM")]
        public decimal AlturaItem { get; set; }
        [Column(Name = "NR_LARGURA_ITEM")]
        public decimal LarguraItem { get; set; }
        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }
    }
}
