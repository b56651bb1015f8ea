using System.Globalization;
using System.Linq;

namespace nMivorio.Utils
{
    /// <summary>
    /// Conversões de texto usadas na leitura de arquivos e documentos: os valores vêm no formato
    /// brasileiro (vírgula decimal).
    /// </summary>
    public static class Conversoes
    {
        private static readonly CultureInfo CulturaBrasil = CultureInfo.GetCultureInfo("pt-BR");

        public static decimal ToDecimal(this string valor) => decimal.Parse(valor, NumberStyles.Number, CulturaBrasil);

        public static double ToDouble(this string valor) => double.Parse(valor, NumberStyles.Number, CulturaBrasil);

        public static int GetInteger(this string valor) => int.Parse(valor, NumberStyles.Integer, CulturaBrasil);

        /// <summary>
        /// Mantém só letras e dígitos, por exemplo "123.456.789-09" vira "12345678909".
        /// </summary>
        public static string RemoverCaracteresEspeciais(this string valor) => new string(valor.Where(char.IsLetterOrDigit).ToArray());
    }
}
