/*
 * Holds one branch's flex settings: the branch and its flex branch code, reserved-balance flag,
 * period start fields, generation and usage methods, manager and seller variation percents, and
 * the largest negative value.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.Flex
{
    public class FilialFlex
    {
        #region Propriedades

        public int CodigoFilial { get; set; }

        public int CodigoFilialFlex { get; set; }

        public bool ConsiderarSaldoReservado { get; set; }

        /// <summary>
        /// Both period start fields are nullable; this class does not decide which one applies.
        /// </summary>
        public int? DiaInicialPeriodo { get; set; }
        public DayOfWeek? DiaSemanaPeriodo { get; set; }

        public Enumerador.MetodoGeracaoPeriodo MetodoGeracaoPeriodo { get; set; }

        public Enumerador.MetodoUtilizacaoFlex MetodoUtilizacaoFlex { get; set; }

        public decimal PercentualVariacaoGerente { get; set; }

        public decimal PercentualVariacaoVendedor { get; set; }

        /// <summary>
        /// Nullable, so a branch can have no interval kind set.
        /// </summary>
        public Enumerador.TipoIntervaloPeriodo? TipoIntervaloPeriodo { get; set; }

        public decimal ValorMaximoNegativo { get; set; }

        #endregion Propriedades
    }
}
