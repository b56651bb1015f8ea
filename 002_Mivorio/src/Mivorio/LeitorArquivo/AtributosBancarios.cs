using System;
using System.Globalization;

namespace Mivorio.LeitorArquivo.Atributos
{
    /// <summary>
    /// A whole number too long for DadoNumerico (a bank's "nosso número" has up to 20 digits).
    /// </summary>
    public class DadoNumericoLongo : Dado
    {
        public override object Ler(string linha)
        {
            return long.Parse(Recortar(linha), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// An amount written as digits only, its last CasasDecimais digits being the cents (the bank
    /// layouts' "13 + 2 decimais"); blank reads as zero.
    /// </summary>
    public class DadoValor : Dado
    {
        public int CasasDecimais { get; set; } = 2;

        public override object Ler(string linha)
        {
            var texto = Recortar(linha).Trim();
            return texto.Length == 0 ? 0M : decimal.Parse(texto, CultureInfo.InvariantCulture) / (decimal)Math.Pow(10, CasasDecimais);
        }
    }

    /// <summary>
    /// A date as DDMMAAAA; all zeros or blank means no date (null, or the default date in a
    /// DateTime property).
    /// </summary>
    public class DadoData : Dado
    {
        public override object Ler(string linha)
        {
            var texto = Recortar(linha).Trim();
            if (texto.Trim('0').Length == 0)
                return null;
            return DateTime.ParseExact(texto, "ddMMyyyy", CultureInfo.InvariantCulture);
        }
    }
}
