/*
 * Maps a row that links a production order, a produced product and an added-cost code to a
 * percentage and an amount, through LINQ to SQL.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_PRODUTO_PRODUZIDO_CUSTOS_AGREGADOS")]
    public class ProdutoProduzidoCustosAgregados
    {
        /// <summary>
        /// The key is not database-generated, so inserts send this value. prCusto and vlCusto are
        /// stored separately, and neither is derived from the other here.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey=true)]
        public int cdId { get; set; }
        [Column(Name = "CD_ORDEM_PRODUCAO")]
        public int cdOrdemProducao { get; set; }
        [Column(Name = "CD_PRODUTO_PRODUZIDO")]
        public int cdProdutoProduzido { get; set; }
        [Column(Name = "CD_CUSTO_AGREGADO")]
        public int cdCustoAgregado { get; set; }
        [Column(Name = "PR_CUSTO")]
        public decimal prCusto { get; set; }
        [Column(Name = "VL_CUSTO")]
        public decimal vlCusto { get; set; }

    }
}
