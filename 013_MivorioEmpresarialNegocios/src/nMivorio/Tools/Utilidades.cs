using System;
using System.Globalization;
using System.Linq;

namespace nMivorio.Tools
{
    /// <summary>
    /// The bank slip's typed line (47 digits) and barcode (44 digits) of the FEBRABAN standard:
    /// checking the line, turning it into the barcode and reading the barcode's fields.
    /// Barcode: bank 1-3, currency 4, check digit 5, due-date factor 6-9, value 10-19, free field 20-44.
    /// </summary>
    public static class Utilidades
    {
        /// <summary>
        /// True when the line has 47 digits and the check digits of its three fields (modulo 10)
        /// and of the barcode it gives (modulo 11) all match.
        /// </summary>
        public static bool ValidarLinhaDigitavel(string linhaDigitavel)
        {
            if (linhaDigitavel == null || linhaDigitavel.Length != 47 || !linhaDigitavel.All(char.IsDigit))
                return false;

            if (CalcularModulo10(linhaDigitavel.Substring(0, 9)) != linhaDigitavel[9] - '0'
                || CalcularModulo10(linhaDigitavel.Substring(10, 10)) != linhaDigitavel[20] - '0'
                || CalcularModulo10(linhaDigitavel.Substring(21, 10)) != linhaDigitavel[31] - '0')
                return false;

            var codigoBarras = ConverterCodigoDeBarras(linhaDigitavel);
            return CalcularModulo11(codigoBarras.Remove(4, 1)) == codigoBarras[4] - '0';
        }

        /// <summary>
        /// The 44-digit barcode of a 47-digit typed line.
        /// </summary>
        public static string ConverterCodigoDeBarras(string linhaDigitavel)
        {
            return linhaDigitavel.Substring(0, 4)
                + linhaDigitavel.Substring(32, 15)
                + linhaDigitavel.Substring(4, 5)
                + linhaDigitavel.Substring(10, 10)
                + linhaDigitavel.Substring(21, 10);
        }

        public static string ExtrairBancoFavorecido(string codigoBarras) => codigoBarras.Substring(0, 3);

        public static string ExtrairMoeda(string codigoBarras) => codigoBarras.Substring(3, 1);

        public static string ExtrairDigitoVerificador(string codigoBarras) => codigoBarras.Substring(4, 1);

        public static string ExtrairFatorDeVencimento(string codigoBarras) => codigoBarras.Substring(5, 4);

        /// <summary>The value in cents, as the ten digits of the barcode.</summary>
        public static string ExtrairValor(string codigoBarras) => codigoBarras.Substring(9, 10);

        public static string ExtrairCampoLivre(string codigoBarras) => codigoBarras.Substring(19, 25);

        /// <summary>The number the text holds; text that is not a number gives 0.</summary>
        public static double ConverterDouble(string valor)
        {
            return double.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out var numero) ? numero : 0;
        }

        private static int CalcularModulo10(string numero)
        {
            var soma = 0;
            var peso = 2;
            for (var i = numero.Length - 1; i >= 0; i--)
            {
                var produto = (numero[i] - '0') * peso;
                soma += produto / 10 + produto % 10;
                peso = peso == 2 ? 1 : 2;
            }
            return (10 - soma % 10) % 10;
        }

        private static int CalcularModulo11(string numero)
        {
            var soma = 0;
            var peso = 2;
            for (var i = numero.Length - 1; i >= 0; i--)
            {
                soma += (numero[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            var digito = 11 - soma % 11;
            return digito == 0 || digito == 10 || digito == 11 ? 1 : digito;
        }
    }
}
