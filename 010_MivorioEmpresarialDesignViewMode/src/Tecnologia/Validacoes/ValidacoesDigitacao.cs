using System.Linq;

namespace Mivorio.Empresarial.Design.Tecnologia.Validacoes
{
    /// <summary>
    /// Checks typed text before a field takes it: the views pass the field's text with the new input
    /// appended and discard the input when the result is not valid.
    /// </summary>
    public static class ValidacoesDigitacao
    {
        /// <summary>
        /// Digits only.
        /// </summary>
        public static bool ValidarDigitacaoCampoInteiro(string texto)
        {
            return !string.IsNullOrEmpty(texto) && texto.All(char.IsDigit);
        }

        /// <summary>
        /// Digits with at most one decimal comma (pt-BR), as typed so far: "12," is accepted.
        /// </summary>
        public static bool ValidarDigitacaoCampoValorDecimal(string texto)
        {
            return !string.IsNullOrEmpty(texto) && texto.All(c => char.IsDigit(c) || c == ',') && texto.Count(c => c == ',') <= 1;
        }
    }
}
