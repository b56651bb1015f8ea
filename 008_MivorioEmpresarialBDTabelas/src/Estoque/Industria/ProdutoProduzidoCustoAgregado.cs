/*
 * Maps rows of TBL_PRODUTO_PRODUZIDO_CUSTOS_AGREGADOS, each tying a production order, a produced
 * product and a cost code to a percentage and a value.
 */
using LinqToDB.Mapping;
using System.ComponentModel.DataAnnotations;
using Mivorio.Empresarial.BD;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Industria
{
    [Table(Name = "TBL_PRODUTO_PRODUZIDO_CUSTOS_AGREGADOS")]
    public class ProdutoProduzidoCustoAgregado
    {
        /// <summary>
        /// Left out of inserts; the database fills CD_ID, which entity updates and deletes then use
        /// as the key.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ORDEM_PRODUCAO")]
        public int CodigoOrdemProducao { get; set; }

        [Column(Name = "CD_PRODUTO_PRODUZIDO")]
        public int CodigoProdutoProduzido { get; set; }

        [Column(Name = "CD_CUSTO_AGREGADO")]
        public int CodigoCustoAgregado { get; set; }

        [Column(Name = "PR_CUSTO")]
        public decimal PercentualCusto { get; set; }

        [Column(Name = "VL_CUSTO")]
        public decimal ValorCusto { get; set; }
    }
}
