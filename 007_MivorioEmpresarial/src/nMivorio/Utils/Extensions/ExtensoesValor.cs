using System.Globalization;

namespace nMivorio.Utils.Extensions
{
    public static class ExtensoesValor
    {
        /// <summary>
        /// Valor com ponto decimal e o número de casas pedido, como o SQL o lê: 12,5 com 4 casas
        /// vira "12.5000".
        /// </summary>
        public static string ToMoedaUniversal(this decimal valor, int casasDecimais) => valor.ToString("F" + casasDecimais, CultureInfo.InvariantCulture);
    }
}
