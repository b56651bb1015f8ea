/*
 * Lays out a 240-column J detail line on top of the shared first 14 columns, carrying the barcode,
 * payee, due date and amounts of one payment. Every field it adds is settable except the two
 * trailing fillers, whose single space is padded out to 6 and 10 columns. Amounts and dates are
 * strings, so the caller supplies their digits already formatted.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.SegementoJJ52
{
    public class SegmentoJ : SegmentoDetalhes
    {

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string TipoMovimento { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string CodigoInstrucaoMovimento { get; set; }

        /// <summary>
        /// Covers columns 18 to 61, which is 44 positions, zero-filled on the left when the code is
        /// shorter.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 62, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string CodigoBarras { get; set; }

        /// <summary>
        /// Payee name pads with spaces on the right, like the name fields in J52.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 92, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string NomeCedente { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 92, PosicaoFinal = 100, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string DataVencimento { get; set; }

        /// <summary>
        /// Each money field spans 15 columns and is left-padded with zeros. For example, a value of
        /// "12345" fills as ten zeros followed by 12345.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 115, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorTitulo { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 115, PosicaoFinal = 130, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorDescontoAbatimento { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 130, PosicaoFinal = 145, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorMoraMulta { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 145, PosicaoFinal = 153, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 153, PosicaoFinal = 168, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorPagamento { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 168, PosicaoFinal = 183, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string QuantidadeMoeda { get; set; }

        [ValorNumerico(Indice = 17, PosicaoInicial = 183, PosicaoFinal = 203, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public int ReferenciaSacado { get; set; }

        /// <summary>
        /// NossoNumero defaults to one space so that, if left unset, columns 203–222 come out as
        /// spaces rather than depending on a null.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 203, PosicaoFinal = 223, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string NossoNumero { get; set; } = new string(' ', 1);

        [ValorNumerico(Indice = 19, PosicaoInicial = 223, PosicaoFinal = 225, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int CodigoMoeda { get; set; }

        /// <summary>
        /// The two fillers are read-only. This one is a lone space padded to 6 columns, and
        /// CodigoOcorrencia pads one to 10, which ends the line at column 240.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 225, PosicaoFinal = 231, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string UsoExclusivoFebraban { get; } = new string(' ', 1);

        [ValorTexto(Indice = 21, PosicaoInicial = 231, PosicaoFinal = 241, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string CodigoOcorrencia { get; } = new string(' ', 1);
    }
}
