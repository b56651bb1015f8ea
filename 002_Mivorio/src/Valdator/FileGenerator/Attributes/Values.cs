using Mivorio.GeradorArquivoTexto;
using Valdator.FileGenerator.Enums;

namespace Valdator.FileGenerator.Attributes
{
    /// <summary>
    /// The Valor attributes under their English names, with the fields given in order:
    /// index, start position, end position (exclusive), padding side and pad character.
    /// </summary>
    public class StringValue : ValorTexto
    {
        public StringValue(int indice, int posicaoInicial, int posicaoFinal, PaddingOrientation ladoPad, char caracterPad)
        {
            Indice = indice; PosicaoInicial = posicaoInicial; PosicaoFinal = posicaoFinal; LadoPad = (LadoPad)ladoPad; CaracterPad = caracterPad;
        }
    }

    public class NumericValue : ValorNumerico
    {
        public NumericValue(int indice, int posicaoInicial, int posicaoFinal, PaddingOrientation ladoPad, char caracterPad)
        {
            Indice = indice; PosicaoInicial = posicaoInicial; PosicaoFinal = posicaoFinal; LadoPad = (LadoPad)ladoPad; CaracterPad = caracterPad;
        }
    }

    /// <summary>
    /// The two flags remove the decimal and the thousands separators, so the layouts' values
    /// come out with implied decimals (2.00 with precision 2 as "200").
    /// </summary>
    public class DecimalValue : ValorDecimal
    {
        public DecimalValue(int indice, int posicaoInicial, int posicaoFinal, PaddingOrientation ladoPad, char caracterPad,
            int precisao, bool removerCaracterDecimal, bool removerCaracterCentena, char caracterDecimal)
        {
            Indice = indice; PosicaoInicial = posicaoInicial; PosicaoFinal = posicaoFinal; LadoPad = (LadoPad)ladoPad; CaracterPad = caracterPad;
            Precisao = precisao; UsarCaraterDecimal = !removerCaracterDecimal; UsarCaracterCentena = !removerCaracterCentena; CaracterDecimal = caracterDecimal;
        }
    }

    /// <summary>
    /// Dates are written in the given format and padded with spaces.
    /// </summary>
    public class DateTimeValue : ValorData
    {
        public DateTimeValue(int indice, int posicaoInicial, int posicaoFinal, PaddingOrientation ladoPad, string formatoData)
        {
            Indice = indice; PosicaoInicial = posicaoInicial; PosicaoFinal = posicaoFinal; LadoPad = (LadoPad)ladoPad; FormatoData = formatoData;
        }
    }
}
