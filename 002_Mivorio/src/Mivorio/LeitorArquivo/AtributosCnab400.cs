using System;
using System.Globalization;

namespace Mivorio.LeitorArquivo.Atributos
{
    /// <summary>
    /// A date as DDMMAA, the six-digit form of the CNAB 400 layouts; all zeros or blank means no
    /// date (null, or the default date in a DateTime property).
    /// </summary>
    public class DadoDataAbreviada : Dado
    {
        public override object Ler(string linha)
        {
            var texto = Recortar(linha).Trim();
            if (texto.Trim('0').Length == 0)
                return null;
            return DateTime.ParseExact(texto, "ddMMyy", CultureInfo.InvariantCulture);
        }
    }
}
