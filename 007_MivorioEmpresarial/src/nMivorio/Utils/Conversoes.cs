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
        /// Mantém só letras sem acento, dígitos e espaços, por exemplo "123.456.789-09" vira "12345678909"
        /// e "NÚMERO DE INSCRIÇÃO" vira "NUMERO DE INSCRICAO".
        /// </summary>
        public static string RemoverCaracteresEspeciais(this string valor) => new string(valor.Normalize(System.Text.NormalizationForm.FormD).Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
    }
}
