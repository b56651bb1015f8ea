/*
 * Stock quantity for one material and lot, with optional entry and expiry dates.
 */
using System;

namespace Mivorio.Empresarial.Entities.Materiais
{
    public class TotalEstoqueKardexLote
    {
        public int CodigoMaterial { get; set; }
        public int CodigoLote { get; set; }
        public decimal Quantidade { get; set; }
        /// <summary>
        /// Both dates are nullable, so either one may be missing for a lot.
        /// </summary>
        public DateTime? DataEntrada { get; set; }
        public DateTime? DataVencimento { get; set; }
    }
}
