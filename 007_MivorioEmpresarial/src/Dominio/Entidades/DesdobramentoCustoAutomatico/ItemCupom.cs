/*
 * Binds one coupon item's result columns: cost center, optional managerial account, item total and
 * a promotion flag. It has Column attributes but no Table attribute, so it names no table.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.DesdobramentoCustoAutomatico
{
    public sealed class ItemCupom
    {
        #region Propriedades

        [Column(Name="CD_CENTRO_CUSTO")]
        public long cdCentroCusto { get; set; }

        [Column(Name="CD_CONTA_GERENCIAL")]
        public long? cdContaGerencial { get; set; }

        /// <summary>
        /// Stored as double, so totals share binary rounding.
        /// </summary>
        [Column(Name="VL_TOTAL_ITEM")]
        public double vlTotalItem { get; set; }

        [Column(Name="X_PROMOCAO")]
        public bool xPromocao { get; set; }

        #endregion Propriedades
    }
}
