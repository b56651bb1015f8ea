/*
 * Converts between decimal and invariant-culture text for database use. Parsing falls back to
 * zero, and formatting uses a dot separator with no trailing zeros.
 */
using System.Globalization;

namespace Mivorio.Empresarial.Utilitarios.Extensions
{
    public static class DecimalExtensions
    {
        public static decimal FormatarDecimal(this string valor)
        => decimal.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out var dec)
        ? dec
        : decimal.Zero;

        /// <summary>
        /// The pattern drops trailing zeros: 12.50m becomes "12.5" and 3.000m becomes "3".
        /// </summary>
        public static string FormatarValorBanco(this decimal valor)
        => valor.ToString("0.################", CultureInfo.InvariantCulture);

        public static string FormatarValorBanco(this decimal? valor, string valorPadrao = "0")
        => (valor is null) ? valorPadrao : valor.Value.FormatarValorBanco();
    }
}
